/*
 * Draws a link as a two-pixel blue line from the center of one element to the center of another,
 * with a dot at the second end. Loading stores only the saved id paths in strRef1 and strRef2.
 * Resolve then looks them up from a root container and calls RefreshBounds. Drawing, AbsBounds and
 * HitTest all use the cached end points. Those points keep their old values until both elements
 * are found.
 */
using System;
using System.Drawing;
using XDesignerProperty;

namespace XDesignerDom {
    // a line joining two elements; saved as the id paths of its ends
    public class DesignLinkElement : DesignElement {
        protected string strRef1, strRef2;
        protected Point myStart, myEnd;
        public DesignElement Element1 { get; set; }
        public DesignElement Element2 { get; set; }
        /// <summary>
        /// The end points are cached here, so drawing and hit testing see an element's move only
        /// after this runs again.
        /// </summary>
        public void RefreshBounds() {
            if (Element1 == null || Element2 == null) return;
            myStart = Center(Element1.AbsBounds);
            myEnd = Center(Element2.AbsBounds);
        }
        static Point Center(Rectangle r) { return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2); }
        public override Rectangle AbsBounds {
            // The +1 gives a horizontal or vertical line some area: (10,5)-(10,40) spans X 10 to
            // 11.
            get { return Rectangle.FromLTRB(Math.Min(myStart.X, myEnd.X), Math.Min(myStart.Y, myEnd.Y), Math.Max(myStart.X, myEnd.X) + 1, Math.Max(myStart.Y, myEnd.Y) + 1); }
        }
        // near the line
        public override bool HitTest(Point p) {
            // Projects p onto the segment, with t clamped to 0..1 so a point beyond an end
            // measures to that end; a zero-length segment uses its start. 16 is 4 squared, a
            // 4-pixel tolerance: start (0,0), end (10,0), p (5,3) gives t 0.5 and distance squared
            // 9, a hit.
            double dx = myEnd.X - myStart.X, dy = myEnd.Y - myStart.Y, len = dx * dx + dy * dy;
            double t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - myStart.X) * dx + (p.Y - myStart.Y) * dy) / len));
            double ex = myStart.X + t * dx - p.X, ey = myStart.Y + t * dy - p.Y;
            return ex * ex + ey * ey <= 16;
        }
        /// <summary>
        /// The 8-pixel dot is centered on the second end, marking Element2's side.
        /// </summary>
        protected override void CustomDraw(DesignPaintEventArgs e) {
            using (Pen p = new Pen(Color.Blue, 2)) e.Graphics.DrawLine(p, myStart, myEnd);
            e.Graphics.FillEllipse(Brushes.Blue, myEnd.X - 4, myEnd.Y - 4, 8, 8);
        }
        public override string LabelText { get { return TagName + ": " + Path(Element1) + " -> " + Path(Element2); } }
        /// <summary>
        /// Only the two paths are saved, so a reloaded link has no elements until Resolve runs.
        /// </summary>
        public override bool SaveProperties(IPropertyPackage Saver) {
            Saver.SetString("element1", Path(Element1));
            Saver.SetString("element2", Path(Element2));
            return true;
        }
        public override bool LoadProperties(IPropertyPackage Loader) {
            // Only keys the loader marks modified are taken; Element1 and Element2 stay as they
            // are until Resolve.
            if (Loader.HasModified("element1")) strRef1 = Loader.GetString("element1");
            if (Loader.HasModified("element2")) strRef2 = Loader.GetString("element2");
            return true;
        }
        internal void Resolve(DesignElementContainer root) {
            Element1 = Find(root, strRef1);
            Element2 = Find(root, strRef2);
            RefreshBounds();
        }
        /// <summary>
        /// Joins the IDs with slashes from the element up to its topmost ancestor, leaving that
        /// ancestor out: b inside a inside the root gives a/b. It stops at the first element that
        /// is not a rectangle element, and a null element gives an empty string.
        /// </summary>
        static string Path(DesignElement element) {
            string strPath = null;
            for (; element is DesignRectangleElement && element.Parent != null; element = element.Parent)
                strPath = ((DesignRectangleElement)element).ID + (strPath == null ? "" : "/" + strPath);
            return strPath ?? "";
        }
        /// <summary>
        /// Walks down from root one ID per segment, taking the first rectangle child with that ID.
        /// Once a segment is missing or a non-container is reached, the result stays null.
        /// </summary>
        static DesignElement Find(DesignElementContainer root, string strPath) {
            DesignElement element = root;
            foreach (string strID in (strPath ?? "").Split('/')) {
                DesignElementContainer c = element as DesignElementContainer;
                element = c == null ? null : c.Items.Find(e => e is DesignRectangleElement && ((DesignRectangleElement)e).ID == strID);
            }
            return element;
        }
    }
}
