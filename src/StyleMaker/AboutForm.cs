/*
 * A fixed modal box showing the product name and version taken from the application's assembly
 * information.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StyleMaker
{
    /// <summary>
    /// Help > About: the program's name and version; OK closes it.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            Text = "About " + Application.ProductName;
            ClientSize = new Size(300, 110);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;

            Label label = new Label { Text = Application.ProductName + "\nVersion " + Application.ProductVersion, Location = new Point(12, 12), Size = new Size(276, 50) };
            Button ok = new Button { Text = "OK", Location = new Point(213, 76), DialogResult = DialogResult.OK };
            AcceptButton = ok;
            // OK is also the cancel button, so Escape closes the box too, with OK as its result.
            CancelButton = ok;
            Controls.Add(label);
            Controls.Add(ok);
        }
    }
}
