/*
 * Container element that keeps an ordered child list, whose order is both draw order and hit-test
 * priority, plus margins that mark a client area inside its bounds. It paints its own fill, grid
 * dots and clipped children, writes children as nested XML, and lays them out through a manager.
 * It also aligns, sizes, spaces and reorders the selected children that belong to it. The
 * alignment, ordering and selection methods read the owner document's selection, so they need the
 * document set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Xml;

namespace XDesignerDom {
    // an element holding other elements inside its client area
    public class DesignElementContainer : DesignRectangleElement {
        protected DesignElementList myItems = new DesignElementList();
        /// <summary>
        /// Margins are measured inward from the bounds. For example, a 300-pixel-wide window with
        /// 4-pixel side margins has a ClientWidth of 292.
        /// </summary>
        protected int intLeftMargin, intTopMargin, intRightMargin, intBottomMargin;
        protected DesignBorder myBorder = new DesignBorder();
        protected DesignGrid myGrid;
        public DesignBorder Border { get { return myBorder; } }
        public DesignElementList Items { get { return myItems; } }
        public int ClientLeft { get { return intLeftMargin; } }
        public int ClientTop { get { return intTopMargin; } }
        public int ClientWidth { get { return myBounds.Width - intLeftMargin - intRightMargin; } }
        public int ClientHeight { get { return myBounds.Height - intTopMargin - intBottomMargin; } }
        public Point ClientOrigin { get { Rectangle r = AbsBounds; return new Point(r.X + intLeftMargin, r.Y + intTopMargin); } }
        public virtual bool NeedDragBar { get { return false; } }
        /// <summary>
        /// A new manager is built on each call. ExecuteLayout sets its parent and document before
        /// Layout runs.
        /// </summary>
        protected virtual DesignLayoutManager LayoutManager { get { return new DesignLayoutManager(); } }

        public void AddElement(DesignElement element) {
            // The child takes the container's current document reference at the time it is added.
            element.Parent = this;
            element.OwnerDocument = myOwnerDocument;
            myItems.Add(element);
        }
        public int GetElementsCount(Type t) {
            int intCount = 0;
            foreach (DesignElement element in myItems) {
                // Only the exact type counts, not subclasses. Nested containers are counted
                // through recursion.
                if (element.GetType() == t) intCount++;
                if (element is DesignElementContainer) intCount += ((DesignElementContainer)element).GetElementsCount(t);
            }
            return intCount;
        }
        // the deepest element under the point, topmost first
        public DesignElement GetElementAt(Point p) {
            // The list is searched from the end because later children are drawn on top. The first
            // hit wins, then the search goes into it. A container hit with no child under the
            // point is returned itself.
            for (int i = myItems.Count - 1; i >= 0; i--) {
                DesignElement element = myItems[i];
                if (!element.HitTest(p)) continue;
                DesignElementContainer c = element as DesignElementContainer;
                return c == null ? element : c.GetElementAt(p) ?? element;
            }
            return null;
        }
        /// <summary>
        /// Only direct children leave the selection. Deeper descendants stay selected.
        /// </summary>
        public void ClearSelection() { myOwnerDocument.SelectedItems.RemoveAll(e => e.Parent == this); }
        public void ExecuteLayout() {
            DesignLayoutManager manager = LayoutManager;
            manager.myParent = this;
            manager.myOwnerDocument = myOwnerDocument;
            manager.Layout();
        }
        public override bool ToXML(XmlElement RootElement) {
            // Own attributes come first. Then each child becomes a nested XML element named by its
            // TagName, in draw order.
            base.ToXML(RootElement);
            foreach (DesignElement element in myItems) {
                XmlElement child = RootElement.OwnerDocument.CreateElement(element.TagName);
                RootElement.AppendChild(child);
                element.ToXML(child);
            }
            return true;
        }

        protected override void CustomDraw(DesignPaintEventArgs e) {
            // The fill, grid and children come first, so the frame is drawn over any child that
            // reaches the edge.
            using (SolidBrush b = new SolidBrush(myBorder.BackColor)) e.FillDrawRects(b);
            DrawGrid(e);
            DrawChildren(e);
            if (myBorder.BorderWidth > 0)
                using (Pen p = new Pen(Color.Gray, myBorder.BorderWidth)) e.Graphics.DrawRectangle(p, e.ViewBounds);
        }
        protected Rectangle ClientBounds { get { return new Rectangle(ClientOrigin, new Size(ClientWidth, ClientHeight)); } }
        protected void DrawGrid(DesignPaintEventArgs e) {
            // Dots appear only in design mode, and only for containers that have a grid and a
            // document.
            if (myGrid == null || myOwnerDocument == null || !myOwnerDocument.DesignMode) return;
            Rectangle r = ClientBounds;
            // One dot per grid step from the client origin. For example, a span of 8 over 292
            // pixels gives 37 columns, at 0 through 288.
            using (SolidBrush b = new SolidBrush(myGrid.Color))
                for (int x = r.Left; x < r.Right; x += myGrid.GridSpan)
                    for (int y = r.Top; y < r.Bottom; y += myGrid.GridSpan)
                        e.Graphics.FillRectangle(b, x, y, 1, 1);
        }
        protected void DrawChildren(DesignPaintEventArgs e) {
            // Saving and restoring the state keeps children inside the client area while leaving
            // the caller's clip intact for the frame drawn afterwards.
            GraphicsState state = e.Graphics.Save();
            e.Graphics.SetClip(ClientBounds, CombineMode.Intersect);
            foreach (DesignElement element in myItems) element.DrawTo(e.Graphics);
            e.Graphics.Restore(state);
        }

        // the selected children, the first selected the reference
        public bool AlignElements(AlignActionStyle style) {
            // Only selected direct children with rectangular bounds take part, in selection order.
            // The first of them is the reference for left, centre, right and size.
            List<DesignRectangleElement> list = myOwnerDocument.SelectedItems.Where(e => e.Parent == this).OfType<DesignRectangleElement>().ToList();
            if (list.Count == 0) return false;
            if (style == AlignActionStyle.MoveFront || style == AlignActionStyle.MoveBack) {
                // MoveFront puts the group at the end of the list, drawn last and hit first.
                // MoveBack puts it at the start. The group keeps its selection order.
                foreach (DesignElement element in list) myItems.Remove(element);
                myItems.InsertRange(style == AlignActionStyle.MoveFront ? myItems.Count : 0, list);
                return true;
            }
            int intGrid = myGrid == null ? 0 : myGrid.GridSpan;
            Rectangle[] rs = list.Select(e => e.Bounds).ToArray();
            Rectangle r0 = rs[0];
            if (style == AlignActionStyle.AlignToGrid || style == AlignActionStyle.AlignGridSize) {
                // Without a grid, snapping has nothing to do and reports failure.
                if (intGrid == 0) return false;
                for (int i = 0; i < rs.Length; i++) {
                    // Positions never go below 0, and sizes never below one grid step.
                    if (style == AlignActionStyle.AlignToGrid) rs[i].Location = new Point(Snap(rs[i].X, intGrid, 0), Snap(rs[i].Y, intGrid, 0));
                    else rs[i].Size = new Size(Snap(rs[i].Width, intGrid, intGrid), Snap(rs[i].Height, intGrid, intGrid));
                }
            } else if (style == AlignActionStyle.AlignSize) {
                for (int i = 0; i < rs.Length; i++) rs[i].Size = r0.Size;
            } else {
                // The vertical styles sit at the same offsets from AlignTop as the horizontal ones
                // from AlignLeft. For example, AlignBottom − AlignTop = 2, the same operation as
                // AlignRight.
                bool bolVer = style >= AlignActionStyle.AlignTop;
                int intOp = style - (bolVer ? AlignActionStyle.AlignTop : AlignActionStyle.AlignLeft);
                // Swapping X with Y and width with height lets the horizontal code do vertical
                // work. A second swap restores the axes.
                if (bolVer) { rs = rs.Select(Transpose).ToArray(); r0 = Transpose(r0); }
                // The step is at least 1, so the spacing styles still move elements when there is
                // no grid.
                if (!AlignHorizontal(rs, r0, intOp, bolVer ? ClientHeight : ClientWidth, Math.Max(intGrid, 1))) return false;
                if (bolVer) rs = rs.Select(Transpose).ToArray();
            }
            // The new rectangles are written back only after every operation has succeeded, so a
            // failed call changes nothing.
            for (int i = 0; i < rs.Length; i++) list[i].Bounds = rs[i];
            if (myOwnerDocument != null) myOwnerDocument.RaiseChange(list[0], 1);
            return true;
        }
        /// <summary>
        /// Math.Round rounds halves to even. With a grid of 8, X = 12 gives 1.5, which becomes 2,
        /// or 16. X = 20 gives 2.5, which also becomes 2, or 16. A width of 3 gives 0, raised to 8.
        /// </summary>
        static int Snap(int v, int intGrid, int intMin) { return Math.Max(intMin, (int)Math.Round((double)v / intGrid) * intGrid); }
        static Rectangle Transpose(Rectangle r) { return new Rectangle(r.Y, r.X, r.Height, r.Width); }
        // intOp in the order of AlignLeft .. AlignHorBoundsCenter
        static bool AlignHorizontal(Rectangle[] rs, Rectangle r0, int intOp, int intClientWidth, int intStep) {
            if (intOp == 8) {
                int intLeft = rs.Min(r => r.Left), intWidth = rs.Max(r => r.Right) - intLeft;
                // Centres the whole group in the client width. For example, a client width of 292
                // and a group from 10 to 110 gives dx = (292 − 100) / 2 − 10 = 86.
                int dx = (intClientWidth - intWidth) / 2 - intLeft;
                for (int i = 0; i < rs.Length; i++) rs[i].X += dx;
                return true;
            }
            if (intOp < 4) {
                for (int i = 0; i < rs.Length; i++) {
                    // Operations 0 to 3 set left, centre, right or width against the reference
                    // rectangle. For example, centring a 40-wide element on a reference at X =
                    // 100, 60 wide, gives X = 110.
                    if (intOp == 0) rs[i].X = r0.X;
                    else if (intOp == 1) rs[i].X = r0.X + (r0.Width - rs[i].Width) / 2;
                    else if (intOp == 2) rs[i].X = r0.Right - rs[i].Width;
                    else rs[i].Width = r0.Width;
                }
                return true;
            }
            // Spacing needs at least two elements, so a single one reports failure.
            if (rs.Length < 2) return false;
            int[] order = Enumerable.Range(0, rs.Length).OrderBy(i => rs[i].X).ToArray();
            // The free space is the span from the leftmost start to the right edge of the element
            // that starts last, minus every width.
            int intTotal = rs[order[rs.Length - 1]].Right - rs[order[0]].Left - rs.Sum(r => r.Width);
            // Original X values are copied because rs is moved inside the loop, while each gap is
            // measured from the starting layout.
            int[] xs = rs.Select(r => r.X).ToArray();
            // The leftmost element stays in place, and each next one is placed after the right
            // edge of the one before it.
            int x = rs[order[0]].Right;
            for (int k = 1; k < order.Length; k++) {
                int intGap = xs[order[k]] - xs[order[k - 1]] - rs[order[k - 1]].Width;
                // An even split drops the remainder. For example, 10 free pixels among three
                // elements gives gaps of 5 and 5. A free space of 11 also gives 5 and 5.
                if (intOp == 4) intGap = intTotal / (rs.Length - 1);
                else if (intOp == 5) intGap += intStep;
                else if (intOp == 6) intGap = Math.Max(0, intGap - intStep);
                else if (intOp == 7) intGap = 0;
                rs[order[k]].X = x + intGap;
                x = rs[order[k]].Right;
            }
            return true;
        }
        // orders the children by position, rows first
        public void SortPostion(int intRowWeight) {
            // The key is Top × intRowWeight + Left, so rows come first only when the weight
            // exceeds any Left. For example, with a weight of 1000, top 10 and left 50 gives
            // 10050, ahead of top 12 and left 0 at 12000. Non-rectangular elements go last, and
            // the stable sort keeps ties in their old order.
            List<DesignElement> list = myItems.OrderBy(e => e is DesignRectangleElement
                ? (long)((DesignRectangleElement)e).Bounds.Top * intRowWeight + ((DesignRectangleElement)e).Bounds.Left : long.MaxValue).ToList();
            myItems.Clear();
            myItems.AddRange(list);
        }
    }
}
