/*
 * Parses an XML design file and hands its root element to the document.
 */
using System.Xml;

namespace XDesignerDom {
    // opens a design file into the document
    public class DesignDocumentReader {
        public DesignDocument Document { get; set; }
        public string SaveFileName { get; protected set; }
        public string GetFileFilter() { return "XML文件|*.xml|所有文件|*.*"; }
        public void Load(string strFileName) {
            XmlDocument doc = new XmlDocument();
            doc.Load(strFileName);
            Document.FromXML(doc.DocumentElement);
            // The name is stored only after parsing and loading return, so a failed load keeps the
            // previous one.
            SaveFileName = strFileName;
        }
    }
}
