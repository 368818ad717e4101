/*
 * Shows an error in a modal dialog through one shared Instance. Callers set SourceException,
 * UserMessage and the optional member and system names, then call ShowErrorDialog. The title
 * suffix and the button text come from AppResource string resources.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using XDesigner;

namespace XDesignerGUI {
    // the error dialog: the user message and the exception text
    public class SystemDebug {
        public static SystemDebug Instance { get; } = new SystemDebug();
        public Exception SourceException { get; set; }
        public string UserMessage { get; set; }
        public string ExceptionMemberName { get; set; }
        public string SystemName { get; set; }
        public void ShowErrorDialog() {
            using (Form dlg = new Form { Text = SystemName + " " + AppResource.Instance.GetStringRes("errortitle"), Size = new Size(560, 380), StartPosition = FormStartPosition.CenterScreen }) {
                // The member name appears in parentheses only when set; the exception's ToString,
                // with its stack trace, follows after a blank line.
                dlg.Controls.Add(new TextBox {
                    Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill,
                    Text = UserMessage + (ExceptionMemberName == null ? "" : " (" + ExceptionMemberName + ")") + "\r\n\r\n" + SourceException
                });
                Button ok = new Button { Text = AppResource.Instance.GetStringRes("ok"), Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                dlg.Controls.Add(ok);
                // Enter closes the dialog as OK.
                dlg.AcceptButton = ok;
                dlg.ShowDialog();
            }
        }
    }
}
