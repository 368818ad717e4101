/*
 * Wraps the script's Visual Basic source in a generated module, compiles it in memory with Roslyn
 * and keeps the loaded ScriptModule type for reflection. GetScriptMethods and Execute read that
 * type, so they return nothing until Compile succeeds. Execute copies WindowObject into the
 * module's shared window field before each call, so scripts see the current object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;

namespace XDesignerScript {
    // compiles the script's Visual Basic methods into a module whose field "window" holds WindowObject
    public class VBAEngineBase {
        protected Type myModule;
        protected static int intCompileCount;
        public string SystemName { get; set; } = "XDesigner";
        public object WindowObject { get; set; }
        public bool IsCompiled { get { return myModule != null; } }

        // false for an empty script; compile errors are thrown with the compiler's messages
        public bool Compile(string strSource) {
            // Cleared first so that an empty script or a failed compile leaves IsCompiled false
            // instead of keeping the previous module.
            myModule = null;
            if (strSource == null || strSource.Trim().Length == 0) return false;
            Type windowType = WindowObject == null ? typeof(object) : WindowObject.GetType();
            string strCode = "Imports System\r\nImports System.Windows.Forms\r\nPublic Module ScriptModule\r\nPublic window As "
                + windowType.FullName.Replace('+', '.') + "\r\n#ExternalSource(\"script\", 1)\r\n" + strSource + "\r\n#End ExternalSource\r\nEnd Module\r\n";
            // Distinct drops repeated assembly paths, e.g. when the window type's assembly is
            // already in the list.
            List<MetadataReference> refs = new[] { typeof(object), typeof(Uri), typeof(System.Windows.Forms.Form), typeof(System.Drawing.Color), typeof(System.Xml.XmlDocument), windowType }
                .Select(t => t.Assembly.Location).Distinct().Select(f => (MetadataReference)MetadataReference.CreateFromFile(f)).ToList();
            // The static counter gives each compilation a new assembly name, e.g. XDesignerScript1
            // and then XDesignerScript2.
            VisualBasicCompilation compilation = VisualBasicCompilation.Create(SystemName + "Script" + (++intCompileCount),
                new[] { VisualBasicSyntaxTree.ParseText(strCode) }, refs,
                new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary, embedVbCoreRuntime: true));
            using (MemoryStream ms = new MemoryStream()) {
                var result = compilation.Emit(ms);
                if (!result.Success)
                    throw new Exception(string.Join("\r\n", result.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error)));
                myModule = Assembly.Load(ms.ToArray()).GetType("ScriptModule");
            }
            return true;
        }
        public MemberInfo[] GetScriptMethods() {
            return myModule == null ? new MemberInfo[0] : myModule.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
        }
        // runs a method of the script by name; nothing when it is absent or nothing is compiled
        public object Execute(string strName, object Arg1, object Arg2) {
            MethodInfo method = myModule == null ? null : myModule.GetMethod(strName, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (method == null) return null;
            myModule.GetField("window").SetValue(null, WindowObject);
            // Take cuts the two arguments down to the parameter count, so a method with no
            // parameters gets an empty array and one with a single parameter gets only Arg1.
            return method.Invoke(null, new[] { Arg1, Arg2 }.Take(method.GetParameters().Length).ToArray());
        }
    }
}
