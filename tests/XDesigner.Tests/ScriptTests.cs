/*
 * Tests script support: compiling the script tab, listing its methods in the run-script menu, and
 * calling them by a vbs: command with the window object. It also covers exporting the script to
 * formdesigner.vbs and reporting compile errors, both when compiling by hand and when the saved
 * script fails at startup.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using XDesigner.WinForm;
using Xunit;

namespace XDesigner.Tests {
    public class ScriptTests {
        [Fact]
        public void ScriptMethodsCompileListRunThroughTheWindowObjectAndSave() {
            using (var form = Designer.Start()) {
                var doc = Designer.Get<WinFormDesignDocument>(form, "myDesignDocument");
                var script = Designer.Get<TextBox>(form, "txtScript");
                script.Text = "Sub Shrink()\r\n    window.Status = \"缩小\"\r\n    window.HandleCommand(\"zoomin\")\r\nEnd Sub\r\nFunction Helper() As Integer\r\n    Return 1\r\nEnd Function";
                // CompiliteScript compiles txtScript; InitScriptMenu then returns true and lists
                // the Sub and the Function in source order.
                Designer.Call(form, "CompiliteScript", false);
                Assert.True((bool)Designer.Call(form, "InitScriptMenu"));
                Assert.Equal(new[] { "Shrink", "Helper" }, Designer.Get<ContextMenu>(form, "myRunScriptMenu").MenuItems.Cast<MenuItem>().Select(m => m.Text));
                // vbs:Shrink runs the method, which sets the form's status and issues zoomin
                // through the window object.
                form.HandleCommand("vbs:Shrink");
                Assert.Equal("缩小", form.Status);
                Assert.Equal(0.75f, doc.ViewScale.XZoom);
                // An unknown method name returns null.
                Assert.Null(doc.ExecuteScriptMethod("Missing", null, null));
                Designer.Call(form, "cmdOutportScript_Click", null, null);
                Assert.Equal(script.Text, File.ReadAllText(Path.Combine(Application.StartupPath, "formdesigner.vbs")));
                script.Text = "Sub Broken()\r\n    window.Nothing()\r\nEnd Sub";
                // A failed compile throws, wrapped by the reflection call. The message carries the
                // compiler's error code and the position script(2), and the engine is left
                // uncompiled.
                var error = Assert.Throws<TargetInvocationException>(() => Designer.Call(form, "CompiliteScript", false));
                Assert.Contains("BC30456", error.InnerException.Message);
                Assert.Contains("script(2)", error.InnerException.Message);
                Assert.False(doc.VBAElement.Engine.IsCompiled);
            }
        }

        [Fact]
        public void MainFormOpensWithTheScriptUncompiledWhenTheSavedScriptDoesNotCompile() {
            frmFormDesigner2 form = null;
            string strAlert = null;
            // The broken script is saved before the form starts. The alert shown during startup is
            // answered OK, and its text is read from the dialog's private msgbox_text field.
            Designer.AnswerDialog(() => form = Designer.Start("Sub Broken()\r\n    window.NoSuchThing(1)\r\nEnd Sub"), DialogResult.OK,
                dlg => strAlert = (string)dlg.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg));
            using (form) {
                var doc = Designer.Get<WinFormDesignDocument>(form, "myDesignDocument");
                Assert.True(form.Visible);
                Assert.StartsWith("编译错误", strAlert);
                Assert.Contains("script(2)", strAlert);
                // The form stays open with the failing script kept in the script box and the
                // demo's two windows loaded.
                Assert.Contains("NoSuchThing", Designer.Get<TextBox>(form, "txtScript").Text);
                Assert.False(doc.VBAElement.Engine.IsCompiled);
                Assert.Equal(2, doc.Items.OfType<DesignWinForm>().Count());
            }
        }
    }
}
