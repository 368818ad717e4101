/*
 * Builds an image list from resources embedded in this assembly. Each entry is looked up by
 * RootPath followed by the given name, and the collection constructor loads all the names at once
 * through AddRange.
 */
using System.Collections;
using System.Collections.Generic;
using XDesignerGUI;
using System.Reflection;

namespace XDesigner {
    public class XDesignerImageList : XDesignerGUI.XImageList {
        public static string RootPath = "XDesigner.image."; //ResourceDir 设计器中图标资源路径
        public XDesignerImageList() { }
        public XDesignerImageList(ICollection vNames) => AddRange(vNames);
        /// <summary>
        /// Joins RootPath and vName (for example "save.png" becomes "XDesigner.image.save.png"),
        /// opens that manifest resource stream and passes it to the two-argument Add.
        /// </summary>
        public override int Add(string vName) => Add(vName, GetType().Assembly.GetManifestResourceStream(RootPath + vName));
        public void AddRange(ICollection vNames) {
            foreach (string vName in vNames)
                Add(vName, GetType().Assembly.GetManifestResourceStream(RootPath + vName));
        }
    }
}
