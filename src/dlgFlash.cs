/*
 * Shows a borderless splash window with the product name and a status line at the bottom. The last
 * constructed instance is kept in a static field, so SetStatus can reach it without a reference,
 * and the field is cleared when that form closes.
 */
using System.Drawing;
using System.Windows.Forms;
using XDesignerCommon;

namespace XDesigner {
    // the splash: the program's name and a status line
    public class dlgFlash : Form {
        static dlgFlash myInstance;
        protected Label lblStatus = new Label { Dock = DockStyle.Bottom, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
        public dlgFlash() {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(380, 150);
            BackColor = StringConvertHelper.ToColorValueAbs("#A9D2FE");
            Controls.Add(new Label { Text = Application.ProductName, Font = new Font(DefaultFont.FontFamily, 22, FontStyle.Bold), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Controls.Add(lblStatus);
            myInstance = this;
            FormClosed += (s, e) => myInstance = null;
        }
        // shows the text while the splash is open
        public static void SetStatus(string strText) {
            if (myInstance == null) return;
            myInstance.lblStatus.Text = strText;
            // Refresh paints each control at once, so the new text appears without waiting for the
            // message loop.
            foreach (Control c in myInstance.Controls) c.Refresh();
        }
    }
}
