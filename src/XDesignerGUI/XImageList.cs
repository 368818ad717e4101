/*
 * Keeps names and images in two parallel lists, so an image's index is also its name's index. Each
 * image is copied into its own Bitmap, so the source stream can be closed once Add returns.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace XDesignerGUI {
    // named images, in the order they were added
    public class XImageList {
        protected List<string> myNames = new List<string>();
        protected List<Image> myImages = new List<Image>();
        /// <summary>
        /// Uses the name as the file path.
        /// </summary>
        public virtual int Add(string strName) { return Add(strName, strName); }
        public int Add(string strName, Stream stream) {
            if (stream == null) return -1;
            using (Image img = Image.FromStream(stream)) myImages.Add(new Bitmap(img));
            myNames.Add(strName);
            return myImages.Count - 1;
        }
        public int Add(string strName, string strFileName) {
            // A missing file returns -1 without adding anything; a null stream does the same.
            if (!File.Exists(strFileName)) return -1;
            using (FileStream stream = File.OpenRead(strFileName)) return Add(strName, stream);
        }
        /// <summary>
        /// Out-of-range indexes, including -1 for an unknown name, give null.
        /// </summary>
        public Image GetImage(int intIndex) { return intIndex >= 0 && intIndex < myImages.Count ? myImages[intIndex] : null; }
        public Image GetImage(string strName) { return GetImage(myNames.IndexOf(strName)); }
        public ImageList CreateStdImageList() {
            // Fixes the list at 16 by 16 pixels and 24-bit colour, then adds every image in order.
            ImageList list = new ImageList { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth24Bit };
            foreach (Image img in myImages) list.Images.Add(img);
            return list;
        }
    }
}
