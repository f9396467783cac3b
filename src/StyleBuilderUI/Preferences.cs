/*
 * Edits one application setting, the default preview model path, in a text box with a browse
 * button. Setup copies the value in and ReadOut writes the box back. The dialog changes nothing in
 * the application on its own, so Cancel discards the edit only if the caller calls ReadOut solely
 * after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using style_maker;

namespace StyleBuilderUI {
  /// <summary>
  /// Edit > Preferences: the model the preview loads at start.
  /// </summary>
  public class Preferences : Form {
    protected TextBox m_modelPath;

    public Preferences() {
      Text = "Preferences";
      ClientSize = new Size(460, 100);
      StartPosition = FormStartPosition.CenterParent;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = MaximizeBox = false;

      Label label = new Label { Text = "Default preview model:", Location = new Point(8, 12), AutoSize = true };
      m_modelPath = new TextBox { Location = new Point(8, 32), Width = 360 };
      Button browse = new Button { Text = "Browse...", Location = new Point(376, 30) };
      browse.Click += new EventHandler(OnBrowse);
      Button ok = new Button { Text = "OK", Location = new Point(292, 68), DialogResult = DialogResult.OK };
      Button cancel = new Button { Text = "Cancel", Location = new Point(376, 68), DialogResult = DialogResult.Cancel };
      AcceptButton = ok;
      CancelButton = cancel;
      Controls.AddRange(new Control[] { label, m_modelPath, browse, ok, cancel });
    }

    public void Setup(IStyleMakerApp app) {
      m_modelPath.Text = app.DefaultModelPath;
    }

    public void ReadOut(IStyleMakerApp app) {
      app.DefaultModelPath = m_modelPath.Text;
    }

    protected void OnBrowse(Object sender, EventArgs e) {
      // The browse dialog starts from the current path, and cancelling it leaves the text
      // unchanged.
      using(OpenFileDialog dialog = new OpenFileDialog { Filter = StyleMaker.StyleMakerForm.ModelFileFilter, FileName = m_modelPath.Text }) {
        if(dialog.ShowDialog(this) == DialogResult.OK)
          m_modelPath.Text = dialog.FileName;
      }
    }
  }
}
