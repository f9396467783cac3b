/*
 * Paints a document's stroke sets as a scrollable grid of cells, with the strokes-per-set count in
 * a spin box above. The owner rebuilds the grid by calling BeginUpdateStrokeSets, then
 * AddStrokeSet once per set, then EndUpdateStrokeSets. A mouse-down records the set and slot under
 * the pointer, and the context menu acts on that hit through the application interface.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace StyleBuilderUI {
  /// <summary>
  /// The design tab: one row per stroke set, one cell per stroke slot, the strokes-per-set count
  /// above them, and a context menu to add or delete a set and erase a stroke.
  /// </summary>
  public class StyleDesignPane : UserControl {
    /// <summary>
    /// Cell size, label column width and spacing in pixels, shared by painting, hit testing and the
    /// scroll size.
    /// </summary>
    public const Int32 CellLength = 96, CellHeight = 24, LabelWidth = 56, Gap = 6;

    protected ApplicationController m_appController;
    /// <summary>
    /// One bitmap array per set, one entry per slot; null marks an empty slot.
    /// </summary>
    protected List<Bitmap[]> m_sets = new List<Bitmap[]>();
    /// <summary>
    /// True between Begin and End, so the count change made during a rebuild is not sent back to
    /// the application.
    /// </summary>
    protected Boolean m_updating;
    protected NumericUpDown m_strokesPerSet;
    protected Panel m_canvas;
    protected MenuItem m_addSet, m_deleteSet, m_eraseStroke;
    /// <summary>
    /// Set and slot under the last mouse-down, where -1 means none. A hit on a row but outside
    /// every cell leaves only the slot at -1.
    /// </summary>
    protected Int32 m_hitSet = -1, m_hitStroke = -1;

    public StyleDesignPane() {
      Panel top = new Panel { Dock = DockStyle.Top, Height = 30 };
      top.Controls.Add(new Label { Text = "Strokes per set:", Location = new Point(Gap, 8), AutoSize = true });
      m_strokesPerSet = new NumericUpDown { Location = new Point(110, 4), Width = 60, Minimum = 1, Maximum = 64 };
      m_strokesPerSet.ValueChanged += new EventHandler(OnStrokesPerSetChanged);
      top.Controls.Add(m_strokesPerSet);

      m_canvas = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.Window };
      m_canvas.Paint += new PaintEventHandler(OnPaintSets);
      m_canvas.MouseDown += new MouseEventHandler(OnCanvasMouseDown);

      // Inserts after the set under the pointer, or at the end when no set was hit.
      m_addSet = new MenuItem("Add stroke set", (s, e) => m_appController.AppInterface.AddStrokeSetToDocument((m_hitSet < 0) ? m_sets.Count : m_hitSet + 1));
      m_deleteSet = new MenuItem("Delete stroke set", (s, e) => m_appController.AppInterface.DeleteSet(m_hitSet));
      m_eraseStroke = new MenuItem("Erase stroke", (s, e) => m_appController.AppInterface.EraseStroke(m_hitSet, m_hitStroke));
      m_canvas.ContextMenu = new ContextMenu(new[] { m_addSet, m_deleteSet, m_eraseStroke });
      m_canvas.ContextMenu.Popup += new EventHandler(OnMenuPopup);

      Controls.Add(m_canvas);
      Controls.Add(top);
    }

    public void SetAppController(ApplicationController appController) {
      m_appController = appController;
    }

    public void BeginUpdateStrokeSets() {
      m_updating = true;
      m_sets.Clear();
    }

    public void AddStrokeSet(Bitmap[] strokes) {
      m_sets.Add(strokes);
    }

    public void EndUpdateStrokeSets() {
      Int32 perSet = (m_sets.Count > 0) ? m_sets[0].Length : 0;
      // Uses set 0's length clamped to the spin box's 1 to 64, so an empty pane shows 1.
      m_strokesPerSet.Value = Math.Max(m_strokesPerSet.Minimum, Math.Min(m_strokesPerSet.Maximum, perSet));
      // Example: four slots and three sets give 56 + 4 × 102 = 464 by 6 + 3 × 30 = 96 pixels.
      m_canvas.AutoScrollMinSize = new Size(LabelWidth + perSet * (CellLength + Gap), Gap + m_sets.Count * (CellHeight + Gap));
      m_canvas.Invalidate();
      m_updating = false;
    }

    public Int32 StrokeSetCount {
      get { return m_sets.Count; }
    }

    /// <summary>
    /// AutoScrollPosition turns negative once scrolled, so cells move with the scroll. Unscrolled,
    /// set 1 slot 2 starts at (260, 36).
    /// </summary>
    protected Rectangle CellBounds(Int32 set, Int32 stroke) {
      return new Rectangle(m_canvas.AutoScrollPosition.X + LabelWidth + stroke * (CellLength + Gap), m_canvas.AutoScrollPosition.Y + Gap + set * (CellHeight + Gap), CellLength, CellHeight);
    }

    protected void OnPaintSets(Object sender, PaintEventArgs e) {
      for(Int32 set = 0; set < m_sets.Count; ++set) {
        Rectangle first = CellBounds(set, 0);
        e.Graphics.DrawString("Set " + (set + 1), Font, SystemBrushes.ControlText, first.X - LabelWidth + Gap, first.Y + 4);
        for(Int32 stroke = 0; stroke < m_sets[set].Length; ++stroke) {
          Rectangle cell = CellBounds(set, stroke);
          if(m_sets[set][stroke] != null)
            e.Graphics.DrawImage(m_sets[set][stroke], cell);
          else
            e.Graphics.FillRectangle(SystemBrushes.Control, cell);
          e.Graphics.DrawRectangle(SystemPens.ControlDark, cell);
        }
      }
    }

    protected void OnCanvasMouseDown(Object sender, MouseEventArgs e) {
      m_hitSet = m_hitStroke = -1;
      for(Int32 set = 0; set < m_sets.Count; ++set) {
        for(Int32 stroke = 0; stroke < m_sets[set].Length; ++stroke) {
          Rectangle cell = CellBounds(set, stroke);
          // Matching the row alone records the set, so a click in the label area still targets
          // that set for Add and Delete.
          if(e.Y >= cell.Top && e.Y < cell.Bottom) {
            m_hitSet = set;
            if(e.X >= cell.Left && e.X < cell.Right)
              m_hitStroke = stroke;
          }
        }
      }
    }

    protected void OnMenuPopup(Object sender, EventArgs e) {
      m_deleteSet.Enabled = m_hitSet >= 0 && m_appController.AppInterface.CanDeleteSet(m_hitSet);
      m_eraseStroke.Enabled = m_hitStroke >= 0 && m_appController.AppInterface.CanEraseStroke(m_hitSet, m_hitStroke);
    }

    protected void OnStrokesPerSetChanged(Object sender, EventArgs e) {
      // Skipped during a rebuild, before a controller is set, and when the box already matches the
      // application's count.
      if(!m_updating && m_appController != null && m_strokesPerSet.Value != m_appController.AppInterface.GetNumberOfStrokesPerSet())
        m_appController.AppInterface.ChangeNumberOfStrokesPerSet((UInt32)m_strokesPerSet.Value);
    }
  }
}
