/*
 * Shows a design document inside a scrolling panel and converts between view pixels and document
 * units through the document's zoom and a 10-pixel margin. Mouse handling is a small state machine
 * kept in intDragMode. A press chooses panning, drawing a new element or link, resizing by a
 * handle, moving the selection, or nothing; moves update the bounds live; release creates the
 * element or link, or lays out the parent and reports the change. A double click opens a text box
 * over an element to edit its text or caption, which EndLabelEdit commits.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using XDesignerDom;
using XDesignerProperty;

namespace XDesignerGUI {
    // the design panel: paints the document at its view scale and edits it with the mouse
    public class DesignEditControl : UserControl {
        const int intMargin = 10;
        protected DesignDocument myDocument;
        /// <summary>
        /// Values: 0 idle, 1 drawing a create rectangle, 2 drawing a create line, 3 moving, 4
        /// resizing, 5 panning.
        /// </summary>
        protected int intDragMode;
        /// <summary>
        /// Index into HandlePoints: 0 is the top left corner, then clockwise to 7 at the middle of
        /// the left side.
        /// </summary>
        protected int intHandle;
        /// <summary>
        /// The press and last pointer positions are in document units; myPanScroll is the press
        /// point in content pixels.
        /// </summary>
        protected Point myDownPoint, myLastPoint, myPanScroll;
        protected TextBox myLabelEditor;
        protected DesignRectangleElement myLabelElement;
        protected string strLabelKey;
        public DesignEditControl() {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }
        public DocumentScaleViewer ScaleViewer { get; set; }
        public DesignDocument Document {
            get { return myDocument; }
            // The document is bound back to this view before FixBounds, so FixBounds can read the
            // client size and refresh scrolling.
            set { myDocument = value; myDocument.myView = this; myDocument.FixBounds(true); }
        }
        float XZoom { get { return myDocument.ViewScale.XZoom; } }
        float YZoom { get { return myDocument.ViewScale.YZoom; } }
        public Point ToDocument(Point p) {
            // Removes the scroll offset, which AutoScrollPosition reports as negative, and the
            // margin, then divides by the zoom and floors, so points in the margin map to negative
            // units. At zoom 2 and scrolled down by 40, pixel (110, 60) maps to (50, 45).
            return new Point((int)Math.Floor((p.X - AutoScrollPosition.X - intMargin) / XZoom), (int)Math.Floor((p.Y - AutoScrollPosition.Y - intMargin) / YZoom));
        }
        Rectangle ToView(Rectangle r) {
            return new Rectangle((int)(r.X * XZoom) + AutoScrollPosition.X + intMargin, (int)(r.Y * YZoom) + AutoScrollPosition.Y + intMargin, (int)(r.Width * XZoom), (int)(r.Height * YZoom));
        }
        public void RefreshScroll() {
            // The scroll area is the zoomed document plus the margin on both sides; a 420 by 300
            // document at zoom 1.5 needs 650 by 470 pixels.
            AutoScrollMinSize = new Size((int)(myDocument.Width * XZoom) + intMargin * 2, (int)(myDocument.Height * YZoom) + intMargin * 2);
        }
        public void ScrollToView(Rectangle r) {
            // Scrolls only when the rectangle is not fully visible, then brings its zoomed top
            // left to the view's top left; setting AutoScrollPosition takes positive values.
            if (!ClientRectangle.Contains(ToView(r))) AutoScrollPosition = new Point((int)(r.X * XZoom), (int)(r.Y * YZoom));
        }
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            // Passing false skips a repaint here, because the ResizeRedraw style already repaints
            // on resize.
            if (myDocument != null) myDocument.FixBounds(false);
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (myDocument == null) return;
            Graphics g = e.Graphics;
            // The margin and scroll are applied before the zoom, so the document draws in its own
            // units.
            g.TranslateTransform(AutoScrollPosition.X + intMargin, AutoScrollPosition.Y + intMargin);
            g.ScaleTransform(XZoom, YZoom);
            myDocument.DrawTo(g);
            if (!myDocument.DesignMode) return;
            foreach (DesignElement element in myDocument.SelectedItems) {
                if (element == myDocument) continue;
                // Handles and the drag bar are sized in screen pixels by dividing by the zoom; 5
                // pixels at zoom 2 is 2.5 units.
                float s = 5 / XZoom;
                foreach (Point p in HandlePoints(element.AbsBounds))
                    g.FillRectangle(element == myDocument.CurrentObject ? Brushes.Black : Brushes.White, p.X - s / 2, p.Y - s / 2, s, s);
                // Containers that ask for a drag bar get a small dark block just above their top
                // left corner.
                if (element is DesignElementContainer && ((DesignElementContainer)element).NeedDragBar)
                    g.FillRectangle(Brushes.DarkBlue, element.AbsBounds.X, element.AbsBounds.Y - 8 / YZoom, 12 / XZoom, 6 / YZoom);
            }
            using (Pen p = new Pen(Color.Red) { DashStyle = DashStyle.Dash }) {
                // The rubber shape follows the create style chosen at mouse down.
                if (intDragMode == 1) g.DrawRectangle(p, Normalize(myDownPoint, myLastPoint));
                else if (intDragMode == 2) g.DrawLine(p, myDownPoint, myLastPoint);
            }
        }
        // corners and sides clockwise from the top left
        static Point[] HandlePoints(Rectangle r) {
            int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
            return new[] { new Point(r.Left, r.Top), new Point(cx, r.Top), new Point(r.Right, r.Top), new Point(r.Right, cy),
                new Point(r.Right, r.Bottom), new Point(cx, r.Bottom), new Point(r.Left, r.Bottom), new Point(r.Left, cy) };
        }
        static Rectangle Normalize(Point a, Point b) { return Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y)); }
        DesignElement HitElement(Point p) { return myDocument.GetElementAt(p) ?? myDocument; }
        /// <summary>
        /// Walks up from the hit element until it finds a container; the document is a container,
        /// so the walk ends there at the latest.
        /// </summary>
        DesignElementContainer ContainerAt(Point p) {
            DesignElement element = HitElement(p);
            while (!(element is DesignElementContainer)) element = element.Parent;
            return (DesignElementContainer)element;
        }
        // the selected elements that move: those whose ancestors are not selected too
        DesignRectangleElement[] MovingElements() {
            // Skips elements whose ancestor is also selected, so a selected child moves only with
            // its container.
            return myDocument.SelectedItems.OfType<DesignRectangleElement>()
                .Where(e => e != myDocument && !myDocument.SelectedItems.Any(o => o != e && o.EqualsOrContains(e))).ToArray();
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            // Commits any open label editor before the press is handled.
            Focus();
            EndLabelEdit();
            if (myDocument == null || e.Button != MouseButtons.Left) return;
            myDownPoint = myLastPoint = ToDocument(e.Location);
            // The order decides the gesture: pan mode wins, then an active create tool, then a
            // handle of the single current element, then a hit test.
            if (myDocument.MouseDragMove) {
                intDragMode = 5;
                // Stores the press point in content pixels, so later moves can set the scroll
                // position from the pointer alone. Scrolled 100 right and pressed at x 50, moving
                // to x 30 scrolls to 120.
                myPanScroll = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
                return;
            }
            if (myDocument.CreateTag != null) {
                intDragMode = myDocument.CreateStyle == ReversibleShapeStyle.Line ? 2 : 1;
                return;
            }
            DesignRectangleElement current = myDocument.CurrentObject as DesignRectangleElement;
            if (current != null && current != myDocument && myDocument.SelectedItems.Count == 1) {
                // A handle counts as hit within 4 screen pixels of its centre in each direction.
                float s = 4 / XZoom;
                intHandle = Array.FindIndex(HandlePoints(current.AbsBounds), h => Math.Abs(h.X - myDownPoint.X) <= s && Math.Abs(h.Y - myDownPoint.Y) <= s);
                if (intHandle >= 0) { intDragMode = 4; return; }
            }
            DesignElement hit = HitElement(myDownPoint);
            // Ctrl toggles the hit element; a plain press on an element that is already selected
            // keeps the multi-selection, so the whole group can be dragged.
            if ((ModifierKeys & Keys.Control) != 0 && hit != myDocument) myDocument.AddSelection(hit);
            else if (!myDocument.SelectedItems.Contains(hit)) myDocument.SetCurrentObject(hit);
            // Only rectangle elements other than the document start a move; any other press stays
            // idle.
            intDragMode = hit is DesignRectangleElement && hit != myDocument ? 3 : 0;
        }
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            if (myDocument == null) return;
            Cursor = myDocument.MouseDragMove ? Cursors.Hand : myDocument.CreateTag != null ? Cursors.Cross : Cursors.Default;
            Point p = ToDocument(e.Location);
            // Deltas are measured from the last handled point, so each move applies only the
            // change since the previous move.
            int dx = p.X - myLastPoint.X, dy = p.Y - myLastPoint.Y;
            if (intDragMode == 5) AutoScrollPosition = new Point(myPanScroll.X - e.X, myPanScroll.Y - e.Y);
            else if (intDragMode == 3) {
                foreach (DesignRectangleElement element in MovingElements()) {
                    Rectangle r = element.Bounds;
                    r.Offset(dx, dy);
                    DesignElementContainer parent = element.Parent;
                    // Children are clamped inside their parent's client area, while top-level
                    // elements may go any distance right or down but not below zero. A 50 wide
                    // child moved to x 170 in a 200 wide client stops at 150.
                    int intMaxX = parent == myDocument ? int.MaxValue : parent.ClientWidth - r.Width;
                    int intMaxY = parent == myDocument ? int.MaxValue : parent.ClientHeight - r.Height;
                    r.Location = new Point(Math.Max(0, Math.Min(r.X, intMaxX)), Math.Max(0, Math.Min(r.Y, intMaxY)));
                    element.Bounds = r;
                }
            } else if (intDragMode == 4) {
                DesignRectangleElement element = (DesignRectangleElement)myDocument.CurrentObject;
                Rectangle r = element.Bounds;
                int l = r.Left, t = r.Top, rt = r.Right, b = r.Bottom;
                // Handles 0, 6 and 7 move the left edge, 2 to 4 the right, 0 to 2 the top and 4 to
                // 6 the bottom. Handle 4 dragged by (10, 5) widens the element by 10 and makes it
                // 5 taller.
                if (intHandle == 0 || intHandle >= 6) l += dx;
                if (intHandle >= 2 && intHandle <= 4) rt += dx;
                if (intHandle <= 2) t += dy;
                if (intHandle >= 4 && intHandle <= 6) b += dy;
                // A step that would make either side smaller than 4 is not applied, though
                // myLastPoint still advances below.
                if (rt - l >= 4 && b - t >= 4) element.Bounds = Rectangle.FromLTRB(l, t, rt, b);
            } else if (intDragMode == 0) return;
            myLastPoint = p;
            Invalidate();
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            if (myDocument == null) return;
            Point p = ToDocument(e.Location);
            // The mode is cleared before acting, so any repaint triggered by create or layout sees
            // no drag in progress.
            int intMode = intDragMode;
            intDragMode = 0;
            // The new element goes into the container under the press point, not the release
            // point.
            if (intMode == 1) myDocument.CreateElementAt(ContainerAt(myDownPoint), Normalize(myDownPoint, p));
            else if (intMode == 2) myDocument.CreateLink(HitElement(myDownPoint), HitElement(p));
            else if ((intMode == 3 || intMode == 4) && p != myDownPoint) {
                // Layout and the change report happen only when the pointer ends away from the
                // press point; the report names the current element even when several elements
                // moved.
                DesignElementContainer parent = myDocument.CurrentObject.Parent;
                if (parent != null) parent.ExecuteLayout();
                myDocument.RaiseChange(myDocument.CurrentObject, 1);
                // Passing false avoids a second refresh, because Invalidate follows.
                myDocument.FixBounds(false);
            }
            Invalidate();
        }

        // editing the text of the current element in place
        protected override void OnMouseDoubleClick(MouseEventArgs e) {
            base.OnMouseDoubleClick(e);
            if (myDocument == null) return;
            myLabelElement = myDocument.CurrentObject as DesignRectangleElement;
            if (myLabelElement == null || myLabelElement == myDocument) return;
            PropertyPackage p = new PropertyPackage { AllValues = true };
            myLabelElement.SaveProperties(p);
            // The key is text when the element saves one, otherwise caption; an element with
            // neither gets no editor.
            strLabelKey = p["text"] != null ? "text" : p["caption"] != null ? "caption" : null;
            if (strLabelKey == null) return;
            // The editor covers the element's on-screen rectangle and starts with the property's
            // text form.
            myLabelEditor = new TextBox { Text = p[strLabelKey].ValueText, Bounds = ToView(myLabelElement.AbsBounds) };
            // Enter commits the edit; a later mouse press also commits it through OnMouseDown.
            myLabelEditor.KeyDown += (s, a) => { if (a.KeyCode == Keys.Enter) EndLabelEdit(); };
            Controls.Add(myLabelEditor);
            myLabelEditor.Focus();
        }
        public void EndLabelEdit() {
            if (myLabelEditor == null) return;
            // The field is cleared first, so a second call made during the commit returns at once.
            TextBox editor = myLabelEditor;
            myLabelEditor = null;
            // The element's current values are saved, the edited key is overwritten and marked
            // modified, and the package is loaded back into the element.
            PropertyPackage p = new PropertyPackage { FromUI = true, AllValues = true };
            myLabelElement.SaveProperties(p);
            p[strLabelKey].Value = editor.Text;
            p[strLabelKey].Modified = true;
            myLabelElement.LoadProperties(p);
            Controls.Remove(editor);
            editor.Dispose();
            myDocument.RaiseChange(myLabelElement, 1);
            Invalidate();
        }
    }
}
