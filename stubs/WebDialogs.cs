// Stand-in for the embedded-web welcome and action dialogs: no web engine is here, so each is a
// plain window of the size the real page would get, owned by the main window.
using System.Drawing;
using System.Windows.Forms;

internal static partial class NativeMethods
{
    static void ShowPlainDialog(string title, string text, int width, int height)
    {
        using (Form dialog = new Form()) {
            dialog.Text = title;
            dialog.ClientSize = new Size(width, height);
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.MinimizeBox = false;
            dialog.MaximizeBox = false;
            Button close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            dialog.CancelButton = close;
            dialog.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            dialog.Controls.Add(close);
            dialog.ShowDialog(Control.FromHandle(MainWindow));
        }
    }

    internal static void ShowWelcomeDialog(Rensario.eWelcomeInitPage page)
    {
        ShowPlainDialog("Welcome", "Welcome page: " + page, Module1.GetPageWidthForInit(page), Module1.GetPageHeightForInit(page));
    }

    internal static void ActionDialog()
    {
        ShowPlainDialog("Action", "Action page", Module1.GetFixedPageWidth(Rensario.eWelcomeInitPage.First), Module1.GetFixedPageHeight(Rensario.eWelcomeInitPage.First));
    }
}
