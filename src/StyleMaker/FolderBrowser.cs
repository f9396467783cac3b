using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace StyleMaker {
  public class FolderBrowser : FolderNameEditor {
    private FolderNameEditor.FolderBrowser dialog;

    public FolderBrowser() : base() {
      dialog = new FolderNameEditor.FolderBrowser();
    } 

    /// <summary>
    /// The dialog starts at My Computer and shows an edit box for the path; the style flags are
    /// reset on every call.
    /// </summary>
    public DialogResult BrowseDialog(string title) {
      dialog.Description = title; 
      dialog.StartLocation = FolderNameEditor.FolderBrowserFolder.MyComputer;
      dialog.Style = FolderNameEditor.FolderBrowserStyles.RestrictToDomain | FolderNameEditor.FolderBrowserStyles.ShowTextBox;
      return dialog.ShowDialog();
    }

    /// <summary>
    /// Holds the folder picked in the last BrowseDialog call.
    /// </summary>
    public string DirectoryPath {
      get { return dialog.DirectoryPath; }
    } 
  }
}
