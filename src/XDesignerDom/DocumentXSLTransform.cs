/*
 * Builds an XmlDocument whose root is named by an element's tag and filled by its ToXML. It then
 * writes that XML indented or runs it through an XSLT, leaving the text in Result. Transform does
 * nothing until LoadXSLTDocument succeeds. Exceptions from loading or from Transform are caught
 * and their message kept in ErrorMessage.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace XDesignerDom {
    // the document's XML, or an element transformed by an XSLT template
    public class DocumentXSLTransform {
        protected XslCompiledTransform myTransform;
        public DesignDocument Document { get; set; }
        public string Result { get; protected set; }
        public string ErrorMessage { get; protected set; }

        public bool LoadXSLTDocument(string strFileName) {
            try {
                myTransform = new XslCompiledTransform();
                myTransform.Load(strFileName);
                return true;
            } catch (Exception ex) {
                // Clearing the field makes Transform return false instead of using a transform
                // whose load failed.
                myTransform = null;
                ErrorMessage = ex.Message;
                return false;
            }
        }
        internal static XmlDocument CreateXML(DesignElement element) {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement(element.TagName));
            element.ToXML(doc.DocumentElement);
            return doc;
        }
        // null: the whole document's XML, indented
        public bool LoadAndTransform(XslCompiledTransform transform) {
            // The XML is always built from Document; the argument only chooses between plain
            // indented output and an XSLT.
            XmlDocument doc = CreateXML(Document);
            StringWriter writer = new StringWriter();
            if (transform == null) {
                using (XmlTextWriter xw = new XmlTextWriter(writer) { Formatting = Formatting.Indented }) doc.Save(xw);
            } else transform.Transform(doc, null, writer);
            Result = writer.ToString();
            return true;
        }
        public bool Transform(DesignElement element) {
            if (myTransform == null) return false;
            try {
                // The flag is set on the owner document before CreateXML, so it is already true
                // while ToXML writes.
                element.OwnerDocument.ForXSLTFlag = true;
                StringWriter writer = new StringWriter();
                myTransform.Transform(CreateXML(element), null, writer);
                Result = writer.ToString();
                return true;
            } catch (Exception ex) {
                ErrorMessage = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Writes Result as UTF-8, replacing any existing file.
        /// </summary>
        public void SaveResult(string strFileName) { File.WriteAllText(strFileName, Result, Encoding.UTF8); }
    }
}
