/*
 * Asks the user for a folder through the designer's shell folder browser, which is limited to
 * file-system folders, starts at My Computer and has a text box for typing a path. Where that
 * browser throws NotImplementedException, a standard FolderBrowserDialog is shown instead and its
 * choice is kept. DirectoryPath then returns that kept choice ahead of the shell browser's.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace StyleMaker {
  public class FolderBrowser : FolderNameEditor {
    private FolderNameEditor.FolderBrowser dialog;
    private string fallbackPath;

    public FolderBrowser() : base() {
      dialog = new FolderNameEditor.FolderBrowser();
    } 

    public DialogResult BrowseDialog(string title) {
      dialog.Description = title; 
      dialog.StartLocation = FolderNameEditor.FolderBrowserFolder.MyComputer;
      dialog.Style = FolderNameEditor.FolderBrowserStyles.RestrictToFilesystem | FolderNameEditor.FolderBrowserStyles.ShowTextBox;
      try {
        return dialog.ShowDialog();
      } catch (System.NotImplementedException) {
        // Mono has no shell folder browser; its FolderBrowserDialog picks the folder instead.
        using (FolderBrowserDialog fallback = new FolderBrowserDialog { Description = title }) {
          DialogResult result = fallback.ShowDialog();
          fallbackPath = fallback.SelectedPath;
          return result;
        }
      }
    }

    public string DirectoryPath {
      get { return fallbackPath ?? dialog.DirectoryPath; }
    } 
  }
}
