/*
 * Builds a fixed-size about dialog in code, with an icon, a bold name label and a description
 * label at absolute positions. It also has an OK button that closes the dialog with
 * DialogResult.OK and is the accept button for Enter. The caller fills the dialog through
 * write-only properties, and AppName sets both the name label and the window title.
 */
using System.Drawing;
using System.Windows.Forms;

namespace XDesigner {
    // the program's name, icon and about text
    public class dlgAbout : Form {
        protected PictureBox picIcon = new PictureBox { Location = new Point(16, 16), Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.StretchImage };
        protected Label lblName = new Label { Location = new Point(64, 16), Size = new Size(300, 24) };
        protected Label lblDesc = new Label { Location = new Point(64, 48), Size = new Size(300, 100) };
        public dlgAbout() {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 190);
            lblName.Font = new Font(DefaultFont, FontStyle.Bold);
            Button ok = new Button { Text = AppResource.Instance.GetStringRes("ok"), Location = new Point(290, 155), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { picIcon, lblName, lblDesc, ok });
            AcceptButton = ok;
        }
        public string AppName { set { lblName.Text = value; Text = value; } }
        /// <summary>
        /// A null icon leaves the picture box empty.
        /// </summary>
        public Icon AppIcon { set { if (value != null) picIcon.Image = value.ToBitmap(); } }
        public string Desc { set { lblDesc.Text = value; } }
    }
}
