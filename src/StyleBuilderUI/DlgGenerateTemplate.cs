/*
 * Shows the document's template image at the chosen stroke length and saves that same image as a
 * PNG. The preview is rebuilt from the application each time the length changes. The info line
 * reads the set count back from the image's height.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace StyleBuilderUI {
  /// <summary>
  /// File > Generate template: shows the grid for the current style and writes it as a PNG.
  /// </summary>
  public class DlgGenerateTemplate : Form {
    public const Int32 DefaultStrokeLength = 128;

    protected ApplicationController m_appController;
    protected NumericUpDown m_strokeLength;
    protected PictureBox m_preview;

    public DlgGenerateTemplate(ApplicationController appController) {
      m_appController = appController;
      Text = "Generate Template";
      ClientSize = new Size(480, 320);
      StartPosition = FormStartPosition.CenterParent;
      MinimizeBox = false;

      Label info = new Label { Location = new Point(8, 8), AutoSize = true };
      Label lengthLabel = new Label { Text = "Stroke length:", Location = new Point(8, 36), AutoSize = true };
      // Stroke length runs from 8 to 2048 pixels and starts at 128.
      m_strokeLength = new NumericUpDown { Location = new Point(110, 32), Minimum = 8, Maximum = 2048, Value = DefaultStrokeLength };
      m_strokeLength.ValueChanged += (s, e) => UpdatePreview();
      m_preview = new PictureBox { Location = new Point(8, 64), Size = new Size(464, 212), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
      Button save = new Button { Text = "Save...", Location = new Point(316, 286) };
      save.Click += new EventHandler(OnSave);
      Button cancel = new Button { Text = "Cancel", Location = new Point(397, 286), DialogResult = DialogResult.Cancel };
      CancelButton = cancel;
      Controls.AddRange(new Control[] { info, lengthLabel, m_strokeLength, m_preview, save, cancel });
      // The first preview must exist before the info line, because that line divides the image
      // height by the stroke width. For example, a template 32 pixels high with width 16 reports 2
      // sets.
      UpdatePreview();
      Int32 width = appController.AppInterface.GetDocumentStrokeWidth();
      info.Text = String.Format("{0} stroke sets, {1} strokes per set, stroke width {2}", m_preview.Image.Height / width, appController.AppInterface.GetNumberOfStrokesPerSet(), width);
    }

    protected void UpdatePreview() {
      // The old image is disposed only after the PictureBox holds the new one.
      Image old = m_preview.Image;
      m_preview.Image = m_appController.AppInterface.MakeTemplate((Int32)m_strokeLength.Value);
      if(old != null)
        old.Dispose();
    }

    protected void OnSave(Object sender, EventArgs e) {
      using(SaveFileDialog dialog = new SaveFileDialog { Filter = "PNG images (*.png)|*.png", DefaultExt = "png" }) {
        if(dialog.ShowDialog(this) == DialogResult.OK) {
          try {
            // The file written is the image on screen, so it matches the current length.
            m_preview.Image.Save(dialog.FileName, ImageFormat.Png);
            // Setting DialogResult closes the modal dialog. After a failed write the dialog stays
            // open.
            DialogResult = DialogResult.OK;
          } catch(Exception) {
            MessageBox.Show(this, "The template could not be written to " + dialog.FileName + ".", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
      }
    }
  }
}
