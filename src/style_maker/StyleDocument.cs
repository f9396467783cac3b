/*
 * Holds one style as a State: its parameters, stroke width and sets of stroke slots. Undo and redo
 * are stacks of whole State snapshots that Undo and Redo swap between. Save and Load convert the
 * state to and from an XML StyleFile that stores strokes as PNG bytes. MakeTemplate and
 * CutTemplate turn the sets into a gridded image and back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace style_maker {
  /// <summary>
  /// The object behind a DocumentManager*: one style, its undo history, title, file name and dirty
  /// state. Every change goes through Change, which keeps the state before it for Undo.
  /// </summary>
  public class StyleDocument {
    /// <summary>
    /// A complete style snapshot. A null in a set is an empty slot, and a tag missing from
    /// parameters falls back to the schema default.
    /// </summary>
    public class State {
      public Dictionary<String, Object> parameters = new Dictionary<String, Object>();
      public Int32 strokeWidth = 16;
      public List<List<Bitmap>> sets = new List<List<Bitmap>>();

      // Stroke images are never changed in place, so the copy shares them.
      public State Clone() {
        // MemberwiseClone carries strokeWidth over. The dictionary and each set list are then
        // copied, so later edits to the live state leave the snapshot unchanged.
        State copy = (State)MemberwiseClone();
        copy.parameters = new Dictionary<String, Object>(parameters);
        copy.sets = sets.Select(set => new List<Bitmap>(set)).ToList();
        return copy;
      }
    }

    protected State m_state = new State();
    protected Stack<State> m_undo = new Stack<State>();
    protected Stack<State> m_redo = new Stack<State>();
    protected Action m_changed;

    public Boolean Dirty;
    public String Title = "Untitled";
    public String FileName = "";
    public HashSet<Int32> Collections = new HashSet<Int32>();

    public StyleDocument(Action changed) {
      m_changed = changed;
      // A new document starts with one set of four empty slots. StrokesPerSet reads set 0, so at
      // least one set must exist.
      m_state.sets.Add(new List<Bitmap>(new Bitmap[4]));
    }

    public State Current { get { return m_state; } }

    public Boolean CanUndo { get { return m_undo.Count > 0; } }
    public Boolean CanRedo { get { return m_redo.Count > 0; } }

    public void Change(Action<State> edit) {
      m_undo.Push(m_state.Clone());
      m_redo.Clear();
      edit(m_state);
      Dirty = true;
      m_changed();
    }

    public void Undo() {
      Step(m_undo, m_redo);
    }

    public void Redo() {
      Step(m_redo, m_undo);
    }

    /// <summary>
    /// Pushes the live state onto the other stack and makes the top of from live; an empty stack
    /// does nothing. Dirty becomes true even when stepping back to the last saved state.
    /// </summary>
    protected void Step(Stack<State> from, Stack<State> to) {
      if(from.Count > 0) {
        to.Push(m_state);
        m_state = from.Pop();
        Dirty = true;
        m_changed();
      }
    }

    public Object GetParameter(String tag) {
      Object value;
      if(m_state.parameters.TryGetValue(tag, out value))
        return value;
      // A tag that was never set takes the schema's default; a tag not in the schema makes First
      // throw.
      return UIManager.BindingSchema.table.First(entry => entry.tag == tag).defaultValue;
    }

    public void SetParameter(String tag, Object value) {
      // Equal values record nothing, so setting a parameter to its current or default value adds
      // no undo step.
      if(!Object.Equals(GetParameter(tag), value))
        Change(state => state.parameters[tag] = value);
    }

    public Int32 StrokesPerSet { get { return m_state.sets[0].Count; } }

    public void SetStrokesPerSet(Int32 count) {
      Change(state => {
        foreach(List<Bitmap> set in state.sets) {
          // Shortens or pads every set to count slots; dropped strokes survive only in the undo
          // snapshot.
          if(set.Count > count)
            set.RemoveRange(count, set.Count - count);
          while(set.Count < count)
            set.Add(null);
        }
      });
    }

    /// <summary>
    /// Fills the empty slots in order with the images, adding sets when the slots run out.
    /// </summary>
    public void AddStrokes(IEnumerable<Bitmap> images) {
      Change(state => {
        // Each call scans from set 0 slot 0, and each later image resumes where the previous one
        // landed. Example: with four slots and set 0 filled at slots 0 and 2, three images land at
        // set 0 slot 1, set 0 slot 3, then set 1 slot 0. Set 1 is appended if it does not exist.
        Int32 set = 0, slot = 0, perSet = StrokesPerSet;
        foreach(Bitmap image in images) {
          for(; ; ++slot) {
            if(slot == perSet) {
              slot = 0;
              ++set;
            }
            if(set == state.sets.Count)
              state.sets.Add(new List<Bitmap>(new Bitmap[perSet]));
            if(state.sets[set][slot] == null)
              break;
          }
          state.sets[set][slot] = image;
        }
      });
    }

    public void SetWidth(Int32 width, Boolean scale) {
      Change(state => {
        // With scale, each stroke's height becomes the new width and its length keeps the same
        // ratio, in whole pixels and at least 1. Going from 16 to 32, a 100 by 16 stroke becomes
        // 200 by 32. Without scale only the stored width changes.
        if(scale) {
          foreach(List<Bitmap> set in state.sets) {
            for(Int32 i = 0; i < set.Count; ++i) {
              if(set[i] != null)
                set[i] = new Bitmap(set[i], Math.Max(1, set[i].Width * width / state.strokeWidth), width);
            }
          }
        }
        state.strokeWidth = width;
      });
    }

    #region Style file
    /// <summary>
    /// The XML shape of a style file read and written by XmlSerializer. A stroke is PNG bytes, and
    /// an empty slot is a nil Stroke element.
    /// </summary>
    public class StyleFile {
      public class Parameter {
        [XmlAttribute] public String Tag;
        [XmlAttribute] public String Value;
      }

      public class StrokeSet {
        [XmlElement("Stroke", IsNullable = true)] public List<Byte[]> Strokes = new List<Byte[]>();
      }

      public List<Parameter> Parameters = new List<Parameter>();
      public Int32 StrokeWidth;
      public List<StrokeSet> Sets = new List<StrokeSet>();
    }

    public void Save(String path) {
      StyleFile file = new StyleFile();
      file.StrokeWidth = m_state.strokeWidth;
      // Only explicitly set parameters are written, each as an invariant string from its value's
      // type converter.
      foreach(KeyValuePair<String, Object> parameter in m_state.parameters)
        file.Parameters.Add(new StyleFile.Parameter { Tag = parameter.Key, Value = TypeDescriptor.GetConverter(parameter.Value).ConvertToInvariantString(parameter.Value) });
      foreach(List<Bitmap> set in m_state.sets) {
        StyleFile.StrokeSet fileSet = new StyleFile.StrokeSet();
        foreach(Bitmap stroke in set)
          fileSet.Strokes.Add(ToPng(stroke));
        file.Sets.Add(fileSet);
      }
      using(FileStream stream = File.Create(path))
        new XmlSerializer(typeof(StyleFile)).Serialize(stream, file);
      SetFileName(path);
      m_changed();
    }

    /// <summary>
    /// Reads a style file into this (new) document; throws when the file is missing or is not a
    /// style file.
    /// </summary>
    public void Load(String path) {
      StyleFile file;
      using(FileStream stream = File.OpenRead(path))
        file = (StyleFile)new XmlSerializer(typeof(StyleFile)).Deserialize(stream);
      // Rejected because StrokesPerSet reads set 0 and SetWidth divides by the stored width.
      if(file.Sets.Count == 0 || file.StrokeWidth <= 0)
        throw new InvalidDataException(path);
      // Load writes the state directly rather than through Change, so it adds no undo step and
      // does not call the change callback.
      m_state.strokeWidth = file.StrokeWidth;
      foreach(StyleFile.Parameter parameter in file.Parameters) {
        // Each value is parsed with the converter for the schema entry's type. A tag missing from
        // the schema makes First throw, so that file does not load.
        UIManager.BindingSchema entry = UIManager.BindingSchema.table.First(e => e.tag == parameter.Tag);
        m_state.parameters[entry.tag] = TypeDescriptor.GetConverter(entry.type).ConvertFromInvariantString(parameter.Value);
      }
      m_state.sets = file.Sets.Select(set => set.Strokes.Select(FromPng).ToList()).ToList();
      SetFileName(path);
    }

    /// <summary>
    /// Stores the absolute path, takes the title from the file name without its extension, and
    /// marks the document clean; for example, styles/a.style gives the title a.
    /// </summary>
    protected void SetFileName(String path) {
      FileName = Path.GetFullPath(path);
      Title = Path.GetFileNameWithoutExtension(path);
      Dirty = false;
    }

    static Byte[] ToPng(Bitmap image) {
      if(image == null)
        return null;
      using(MemoryStream stream = new MemoryStream()) {
        image.Save(stream, ImageFormat.Png);
        return stream.ToArray();
      }
    }

    static Bitmap FromPng(Byte[] png) {
      // The stream stays open because a GDI+ Bitmap read from a stream needs it for the bitmap's
      // lifetime. Null bytes give an empty slot.
      return (png == null) ? null : new Bitmap(new MemoryStream(png));
    }
    #endregion

    #region Template
    public const Int32 TemplateFrame = 1;

    /// <summary>
    /// One row per set, one cell per slot; a cell is strokeLength by the stroke width, framed by a
    /// thin light line, with a filled slot drawn inside the frame.
    /// </summary>
    public Bitmap MakeTemplate(Int32 strokeLength) {
      Int32 height = m_state.strokeWidth;
      // Example: four slots, stroke length 128, width 16 and two sets give a 512 by 32 image of
      // 128 by 16 cells. A filled slot is stretched into the inner 126 by 14 area.
      Bitmap template = new Bitmap(strokeLength * StrokesPerSet, height * m_state.sets.Count);
      using(Graphics g = Graphics.FromImage(template)) {
        g.Clear(Color.White);
        for(Int32 s = 0; s < m_state.sets.Count; ++s) {
          for(Int32 i = 0; i < StrokesPerSet; ++i) {
            Rectangle cell = new Rectangle(i * strokeLength, s * height, strokeLength, height);
            if(m_state.sets[s][i] != null)
              g.DrawImage(m_state.sets[s][i], InsideFrame(cell));
            g.DrawRectangle(Pens.LightGray, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
          }
        }
      }
      return template;
    }

    /// <summary>
    /// Cuts a template into this document's sets x slots cells; a cell that holds nothing but its
    /// frame gives null.
    /// </summary>
    public List<List<Bitmap>> CutTemplate(Bitmap template) {
      Int32 sets = m_state.sets.Count, perSet = StrokesPerSet;
      // Cell size comes from integer division by the document's current set and slot counts, so
      // cuts line up only when the template has that layout. Pixels left over past an even
      // division are ignored.
      Int32 width = template.Width / perSet, height = template.Height / sets;
      List<List<Bitmap>> cells = new List<List<Bitmap>>();
      for(Int32 s = 0; s < sets; ++s) {
        cells.Add(new List<Bitmap>());
        for(Int32 i = 0; i < perSet; ++i) {
          Rectangle inside = InsideFrame(new Rectangle(i * width, s * height, width, height));
          cells[s].Add(IsBlank(template, inside) ? null : template.Clone(inside, PixelFormat.Format32bppArgb));
        }
      }
      return cells;
    }

    static Rectangle InsideFrame(Rectangle cell) {
      cell.Inflate(-TemplateFrame, -TemplateFrame);
      return cell;
    }

    static Boolean IsBlank(Bitmap image, Rectangle area) {
      for(Int32 y = area.Top; y < area.Bottom; ++y) {
        for(Int32 x = area.Left; x < area.Right; ++x) {
          Color c = image.GetPixel(x, y);
          // A pixel counts as ink only if it is not transparent and some channel is below 250, so
          // white and near-white pixels read as empty. The frame lies outside the tested area.
          if(c.A > 0 && (c.R < 250 || c.G < 250 || c.B < 250))
            return false;
        }
      }
      return true;
    }
    #endregion
  }
}
