/*
 * Starts the main designer form for tests and reaches into it: toolbar clicks, mouse drags on the
 * design panel, answering modal dialogs, and reflection on non-public fields and methods. Start
 * must run first, because every other helper takes the form it returns or something inside it. The
 * form's files are copied into the host's startup folder, which all tests share, so the assembly
 * attribute turns off parallel test runs.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using XDesigner.WinForm;
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace XDesigner.Tests {
    // the main form started as Main starts it, and its protected parts
    static class Designer {
        // the shipped files are put beside the program's host for the time the form is open
        public static frmFormDesigner2 Start(string strScript = null) {
            // Only names starting with f and ending in .xml or .vbs are copied, overwriting any
            // already there.
            string[] files = System.IO.Directory.GetFiles(System.AppDomain.CurrentDomain.BaseDirectory, "f*.*")
                .Where(f => f.EndsWith(".xml") || f.EndsWith(".vbs")).ToArray();
            foreach (string f in files) System.IO.File.Copy(f, System.IO.Path.Combine(Application.StartupPath, System.IO.Path.GetFileName(f)), true);
            // A given script is written over formdesigner.vbs after the copy, so the form loads it
            // in place of the shipped one.
            if (strScript != null) System.IO.File.WriteAllText(System.IO.Path.Combine(Application.StartupPath, "formdesigner.vbs"), strScript);
            frmFormDesigner2 form = new frmFormDesigner2();
            // Disposing the form deletes the copied files by name.
            form.Disposed += (s, e) => { foreach (string f in files) System.IO.File.Delete(System.IO.Path.Combine(Application.StartupPath, System.IO.Path.GetFileName(f))); };
            form.Show();
            // AfterLoad and DoEvents let startup finish, so the demo document and script are ready
            // when Start returns.
            form.AfterLoad();
            Application.DoEvents();
            return form;
        }
        // a toolbar click, as the user's
        public static void Click(frmDesignerBase form, string strCommand) { form.myToolbar.Click(form.myToolbar.GetButton(strCommand)); }
        // a left drag on the design panel between two document points
        public static void Drag(frmDesignerBase form, int x1, int y1, int x2, int y2) {
            Control panel = Get<Control>(form, "ctlDesign");
            // Each document point is shifted by 10 pixels into panel coordinates, so Drag(0,0,...)
            // presses at (10,10). Down, one move and up go straight to the panel's handlers.
            Call(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x1 + 10, y1 + 10, 0));
            Call(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x2 + 10, y2 + 10, 0));
            Call(panel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x2 + 10, y2 + 10, 0));
        }
        // answers the next modal dialog that opens while action runs
        public static void AnswerDialog(System.Action action, DialogResult result, System.Action<Form> look = null) {
            // Forms already open are remembered, so only a newly shown one counts as the dialog.
            var open = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 50 };
            // The WinForms timer ticks on the UI thread inside the dialog's modal loop. Once a new
            // visible form appears, look can read or fill it before DialogResult is set, which
            // closes it.
            timer.Tick += (s, e) => {
                Form dlg = Application.OpenForms.Cast<Form>().LastOrDefault(f => !open.Contains(f) && f.Visible);
                if (dlg == null) return;
                timer.Stop();
                if (look != null) look(dlg);
                dlg.DialogResult = result;
            };
            timer.Start();
            action();
            // If no dialog opened, the timer is just stopped after the action returns.
            timer.Stop();
        }
        public static T Get<T>(object o, string strName) {
            // Walks up the base types because private fields of a base class are not found through
            // the derived type. An unknown name gives default(T).
            for (System.Type t = o.GetType(); t != null; t = t.BaseType) {
                FieldInfo f = t.GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            return default(T);
        }
        public static object Call(object o, string strName, params object[] args) {
            // DeclaredOnly finds the most derived type that declares the method, and exceptions it
            // throws arrive wrapped in TargetInvocationException.
            System.Type t = o.GetType();
            while (t.GetMethod(strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly) == null) t = t.BaseType;
            return t.GetMethod(strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly).Invoke(o, args);
        }
    }
}
