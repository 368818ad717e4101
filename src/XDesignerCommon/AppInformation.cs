/*
 * Keeps a product name and description in one shared static instance, and writes them as two lines
 * of text to a file under the local application data folder.
 */
using System;
using System.IO;

namespace XDesignerCommon {
    // the program's name and description, kept in the user's application data folder
    public class AppInformation {
        public static AppInformation Local { get; } = new AppInformation();
        public string ProductName { get; set; }
        public string Description { get; set; }
        public void Save() {
            // A null ProductName falls back to the folder name XDesigner. The file then starts
            // with an empty first line.
            string strDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ProductName ?? "XDesigner");
            Directory.CreateDirectory(strDir);
            File.WriteAllText(Path.Combine(strDir, "appinfo.txt"), ProductName + "\r\n" + Description);
        }
    }
}
