using System;
using System.Windows.Forms;

using style_maker;

namespace StyleBuilderUI {
  /// <summary>
  /// Hands the application to the panes and dialogs, and runs the save steps they share.
  /// </summary>
  public class ApplicationController {
    public const String StyleFileFilter = "Style files (*.style)|*.style|All files (*.*)|*.*";

    protected IStyleMakerApp m_app;

    public ApplicationController(IStyleMakerApp app) {
      m_app = app;
    }

    public IStyleMakerApp AppInterface {
      get { return m_app; }
    }

    /// <summary>
    /// Yes saves and goes on only when the save succeeded, No goes on, Cancel stops.
    /// </summary>
    public Boolean AskUserAndSaveChanges() {
      switch(MessageBox.Show("Save the changes to " + m_app.GetDocumentTitle() + "?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question)) {
        case DialogResult.Yes: return DoSave();
        case DialogResult.No: return true;
        default: return false;
      }
    }

    /// <summary>
    /// Saves to the document's file, or asks for one when it has none; true when it was written.
    /// </summary>
    public Boolean DoSave() {
      String filename = m_app.GetDocumentFilename();
      return (filename.Length == 0) ? DoSaveAs() : SaveTo(filename);
    }

    public Boolean DoSaveAs() {
      using(SaveFileDialog dialog = new SaveFileDialog()) {
        dialog.Filter = StyleFileFilter;
        dialog.DefaultExt = "style";
        dialog.FileName = m_app.GetDocumentTitle();
        return dialog.ShowDialog() == DialogResult.OK && SaveTo(dialog.FileName);
      }
    }

    protected Boolean SaveTo(String filename) {
      if(m_app.SaveStyleFile(filename))
        return true;
      MessageBox.Show("The style could not be written to " + filename + ".", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      return false;
    }
  }
}
