/*
 * Gives an element bounds, an ID and a text, and turns them into absolute bounds, a tree label and
 * left/top/width/height properties. Setting Bounds reports the move to the owner document, while
 * Width and Height change the field without reporting. ResetID reruns InitDesignProperty over the
 * element and its nested rectangle elements.
 */
using System.Drawing;
using XDesignerProperty;

namespace XDesignerDom {
    // an element with bounds, relative to its parent's client area
    public class DesignRectangleElement : DesignElement {
        protected string strID = "";
        protected string strText = "";
        protected Rectangle myBounds = new Rectangle(0, 0, 80, 24);
        public Rectangle Bounds {
            get { return myBounds; }
            set { myBounds = value; if (myOwnerDocument != null) myOwnerDocument.ElementLocationChange(this); }
        }
        public string ID { get { return strID; } }
        public int Width { get { return myBounds.Width; } set { myBounds.Width = value; } }
        public int Height { get { return myBounds.Height; } set { myBounds.Height = value; } }
        public virtual bool InvisibleAtRuntime { get { return false; } }
        public override Rectangle AbsBounds {
            get {
                Rectangle r = myBounds;
                // Bounds (10,10) in a parent whose ClientOrigin is (100,50) give (110,60).
                if (myParent != null) r.Offset(myParent.ClientOrigin);
                return r;
            }
        }
        public override string LabelText {
            get {
                // Uses the tag name when the ID is empty, and appends any text in parentheses: ID
                // btn1 with text OK gives btn1 (OK).
                string strName = strID.Length > 0 ? strID : TagName;
                return strText.Length > 0 ? strName + " (" + strText + ")" : strName;
            }
        }
        /// <summary>
        /// Starts from the current bounds so absent keys keep their values, and assigns through
        /// Bounds once so the document hears a single location change.
        /// </summary>
        protected void ReadBounds(IPropertyPackage Loader) {
            Rectangle r = myBounds;
            if (Loader.HasModified("left")) r.X = Loader.GetInteger("left", 0);
            if (Loader.HasModified("top")) r.Y = Loader.GetInteger("top", 0);
            if (Loader.HasModified("width")) r.Width = Loader.GetInteger("width", 0);
            if (Loader.HasModified("height")) r.Height = Loader.GetInteger("height", 0);
            Bounds = r;
        }
        protected void WriteBounds(IPropertyPackage Saver) {
            // With int.MinValue as the default, a package that drops values equal to their default
            // still keeps any ordinary coordinate.
            Saver.SetInteger("left", myBounds.Left, int.MinValue);
            Saver.SetInteger("top", myBounds.Top, int.MinValue);
            Saver.SetInteger("width", myBounds.Width, int.MinValue);
            Saver.SetInteger("height", myBounds.Height, int.MinValue);
        }
        /// <summary>
        /// Repaints the element, then calls the owner document's RaiseChange with the argument 1
        /// when there is a document.
        /// </summary>
        protected void UIPropertyChange() {
            Invalidate();
            if (myOwnerDocument != null) myOwnerDocument.RaiseChange(this, 1);
        }
        // a new id for a pasted copy, its text kept
        internal void ResetID() {
            // strText is saved and put back because InitDesignProperty may overwrite it.
            string strOldText = strText;
            InitDesignProperty();
            strText = strOldText;
            // Recurses only through children that are rectangle elements, each keeping its own
            // text.
            if (this is DesignElementContainer)
                foreach (DesignElement child in ((DesignElementContainer)this).Items)
                    if (child is DesignRectangleElement) ((DesignRectangleElement)child).ResetID();
        }
    }
}
