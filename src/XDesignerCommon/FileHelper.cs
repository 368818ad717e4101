/*
 * Static helpers that read and write whole text files with Encoding.Default, and return a file's
 * extension in upper case.
 */
using System.IO;
using System.Text;

namespace XDesignerCommon {
    public class FileHelper {
        public static string LoadAnsiFile(string strFileName) {
            // A missing file yields an empty string instead of an exception.
            return File.Exists(strFileName) ? File.ReadAllText(strFileName, Encoding.Default) : "";
        }
        public static void SaveAnsiFile(string strFileName, string strText) {
            File.WriteAllText(strFileName, strText, Encoding.Default);
        }
        // upper case extension without the dot
        public static string GetExtension(string strFileName) {
            // For example "form.xml" gives "XML", and a name with no extension gives an empty
            // string.
            return Path.GetExtension(strFileName).TrimStart('.').ToUpper();
        }
    }
}
