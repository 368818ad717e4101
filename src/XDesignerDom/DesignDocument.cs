/*
 * Holds a design document's element tree together with its selection, the pending create tool, a
 * clipboard shared by all documents, XML loading and picture export. CreateElementAt, CreateLink,
 * DeleteSelection and Paste each report through RaiseChange, which marks the document modified and
 * fires OnChange. Creation and Paste then reset the selection and call FixBounds, so the document
 * size and the view's scroll area follow the elements. The view is reached only through myView,
 * which DesignEditControl sets; while it is null, view calls are skipped. Subclasses decide which
 * tags may be created and build the elements in CreateElement.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml;
using XDesignerCommon;
using XDesignerGUI;
using XDesignerProperty;

namespace XDesignerDom {
    // the design document: its elements, selection, creation, clipboard, files and pictures
    public class DesignDocument : DesignElementContainer {
        /// <summary>
        /// Starts as the document itself; SetCurrentObject maps a null argument to the document as
        /// well.
        /// </summary>
        protected DesignElement myCurrentObject;
        /// <summary>
        /// Holds the document alone when nothing else is selected; AddSelection removes the
        /// document before adding elements, so it is not mixed with them.
        /// </summary>
        protected DesignElementList mySelection = new DesignElementList();
        protected string strTitle, strDesc;
        protected bool bolModified, bolDesignMode = true;
        /// <summary>
        /// A non-null tag means a create tool is active; it is cleared once an element is added or
        /// when EndCreateElement is called.
        /// </summary>
        protected string strCreateTag;
        /// <summary>
        /// Read only by CreateLink; when it is null, links go into the document itself.
        /// </summary>
        protected DesignElementContainer myCreateParent;
        protected ReversibleShapeStyle intCreateStyle;
        /// <summary>
        /// Static, so XML copied in one document can be pasted into another.
        /// </summary>
        protected static string strClipboard;
        /// <summary>
        /// Set by DesignEditControl.Document; while it is null, every view refresh requested by the
        /// document is skipped.
        /// </summary>
        internal DesignEditControl myView;

        public DesignDocument() {
            // The document is its own owner and its own starting current object.
            myOwnerDocument = this;
            myCurrentObject = this;
        }
        public event OnChangeDelegate OnChange;
        public event EventHandler OnCurrentChanged;
        public DesignElement CurrentObject { get { return myCurrentObject; } }
        public DesignElementList SelectedItems { get { return mySelection; } }
        public string Title { get { return strTitle; } set { strTitle = value; } }
        public string Desc { get { return strDesc; } set { strDesc = value; } }
        /// <summary>
        /// Uses the description whenever StringFormatHelper reports no content in the title.
        /// </summary>
        public string Name { get { return StringFormatHelper.HasContent(strTitle) ? strTitle : strDesc; } }
        public override string LabelText { get { return Name ?? TagName; } }
        public bool Modified { get { return bolModified; } set { bolModified = value; } }
        public bool ForXSLTFlag { get; set; }
        public bool DesignMode { get { return bolDesignMode; } set { bolDesignMode = value; } }
        public bool MouseDragMove { get; set; }
        public Color DefaultBackColor { get { return SystemColors.Window; } }
        public XImageList ImageList { get; set; }
        public DesignVBAElement VBAElement { get; } = new DesignVBAElement();
        public DesignViewScale ViewScale { get; } = new DesignViewScale();
        public string CreateTag { get { return strCreateTag; } }
        public ReversibleShapeStyle CreateStyle { get { return intCreateStyle; } }
        /// <summary>
        /// Write-only switch: setting true refreshes the bound view's scale viewer if there is one,
        /// and setting false does nothing.
        /// </summary>
        public bool PreviewInvalidate { set { if (value && myView != null && myView.ScaleViewer != null) myView.ScaleViewer.RefreshView(); } }

        public virtual void ElementLocationChange(DesignElement element) { }
        public virtual bool CanCreateElement(DesignElementContainer vParent, string vTagName) { return true; }
        public virtual DesignElement CreateElement(string vTagName) { return null; }
        public virtual int GetImageIndex(DesignElement element) { return -1; }

        public override bool SaveProperties(IPropertyPackage Saver) {
            Saver.SetString("title", strTitle);
            Saver.SetString("desc", strDesc);
            return true;
        }
        public override bool LoadProperties(IPropertyPackage Loader) {
            // Only keys the loader reports as modified are copied, so a partial package leaves the
            // other field unchanged.
            if (Loader.HasModified("title")) strTitle = Loader.GetString("title");
            if (Loader.HasModified("desc")) strDesc = Loader.GetString("desc");
            return true;
        }

        /// <summary>
        /// Sets Modified before firing OnChange, so handlers already see the document as changed.
        /// </summary>
        internal void RaiseChange(DesignElement element, int intMode) {
            bolModified = true;
            if (OnChange != null) OnChange(this, element, intMode);
        }
        public void InvalidateElement(DesignElement element) { if (myView != null) myView.Invalidate(); }
        public void UpdateView() { if (myView != null) myView.Invalidate(); }
        public void EndLabelEdit() { if (myView != null) myView.EndLabelEdit(); }

        // selection
        public void SetCurrentObject(DesignElement element) {
            // Replaces the whole selection with one element; null selects the document.
            mySelection.Clear();
            mySelection.Add(element ?? this);
            SetCurrent(element ?? this);
        }
        // Ctrl: adds or removes one element, the first selected stays current
        public void AddSelection(DesignElement element) {
            // The document is dropped first. Remove returning false means the element was not
            // selected, so it is added; otherwise the Ctrl click has deselected it.
            mySelection.Remove(this);
            if (!mySelection.Remove(element)) mySelection.Add(element);
            // Deselecting the last element falls back to the document, which keeps index 0 below
            // valid.
            if (mySelection.Count == 0) mySelection.Add(this);
            SetCurrent(mySelection[0]);
        }
        void SetCurrent(DesignElement element) {
            myCurrentObject = element;
            UpdateView();
            if (OnCurrentChanged != null) OnCurrentChanged(this, EventArgs.Empty);
        }

        // creating with the pushed tool
        public void BeginCreateElement(string vTagName) { BeginCreateElement(vTagName, null, ReversibleShapeStyle.Rectangle); }
        /// <summary>
        /// Only records the tool; nothing is created until the view calls CreateElementAt or
        /// CreateLink on mouse up.
        /// </summary>
        public void BeginCreateElement(string vTagName, DesignElementContainer vParent, ReversibleShapeStyle style) {
            strCreateTag = vTagName;
            myCreateParent = vParent;
            intCreateStyle = style;
        }
        public void EndCreateElement() { strCreateTag = null; }
        // a rectangle drawn in document coordinates; a click gives the default size
        public DesignElement CreateElementAt(DesignElementContainer vParent, Rectangle rect) {
            // Returns null without any change when no tool is active or the subclass refuses the
            // tag in this parent; anything CreateElement returns that is not a rectangle element
            // is refused too.
            if (strCreateTag == null || !CanCreateElement(vParent, strCreateTag)) return null;
            DesignRectangleElement element = CreateElement(strCreateTag) as DesignRectangleElement;
            if (element == null) return null;
            // A drag smaller than 8 in either direction counts as a click: the top left stays at
            // the pressed point and the size becomes 240 by 160 for containers, or 80 by 24 for
            // other elements.
            if (rect.Width < 8 || rect.Height < 8) rect.Size = element is DesignElementContainer ? new Size(240, 160) : new Size(80, 24);
            // Converts document coordinates to the parent's client coordinates. For example, a
            // parent with client origin (100, 50) turns a rectangle drawn at (130, 70) into bounds
            // at (30, 20).
            Point p = vParent.ClientOrigin;
            rect.Offset(-p.X, -p.Y);
            element.Bounds = rect;
            AddNewElement(vParent, element);
            return element;
        }
        public DesignLinkElement CreateLink(DesignElement element1, DesignElement element2) {
            DesignElementContainer parent = myCreateParent ?? this;
            // Refuses a missing end, a link from an element to itself, any end that is the
            // document, and tags the subclass does not allow in the parent.
            if (strCreateTag == null || element1 == null || element2 == null || element1 == element2 || element1 == this || element2 == this
                || !CanCreateElement(parent, strCreateTag)) return null;
            DesignLinkElement link = CreateElement(strCreateTag) as DesignLinkElement;
            if (link == null) return null;
            link.Element1 = element1;
            link.Element2 = element2;
            link.RefreshBounds();
            AddNewElement(parent, link);
            return link;
        }
        /// <summary>
        /// Shared tail of both create paths: attach the element, initialise its design properties,
        /// drop the tool so the next press selects again, report mode 0, select the new element and
        /// regrow the document.
        /// </summary>
        void AddNewElement(DesignElementContainer vParent, DesignElement element) {
            vParent.AddElement(element);
            element.InitDesignProperty();
            EndCreateElement();
            RaiseChange(element, 0);
            SetCurrentObject(element);
            FixBounds(true);
        }

        // editing
        public DesignElementList DeleteSelection() {
            DesignElementList list = new DesignElementList();
            // Neither the document nor already detached elements are deleted; if nothing is left,
            // the method returns null and changes nothing.
            list.AddRange(mySelection.Where(e => e != this && e.Parent != null));
            if (list.Count == 0) return null;
            // Top-level links whose end is a deleted element, or lies inside one, are deleted
            // along with it.
            foreach (DesignLinkElement link in myItems.OfType<DesignLinkElement>())
                if (!list.Contains(link) && list.Any(e => e.EqualsOrContains(link.Element1) || e.EqualsOrContains(link.Element2))) list.Add(link);
            // Walks upward from the first deleted element's parent past every parent that is
            // itself being deleted, which gives a surviving container to select afterwards.
            DesignElementContainer parent = list[0].Parent;
            while (list.Contains(parent)) parent = parent.Parent;
            // Each element is taken out of its own parent's item list and reported with mode 2.
            foreach (DesignElement element in list) {
                element.Parent.Items.Remove(element);
                RaiseChange(element, 2);
            }
            SetCurrentObject(parent);
            return list;
        }
        public void Copy() {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("clipboard"));
            // Only rectangle elements are copied, and an element inside another selected element
            // is skipped, so a selected container and its selected child give one top-level entry.
            foreach (DesignElement element in mySelection)
                if (element is DesignRectangleElement && element != this && !mySelection.Any(e => e != element && e.EqualsOrContains(element)))
                    element.ToXML((XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement(element.TagName)));
            // When nothing qualifies, the previous clipboard text is kept.
            if (doc.DocumentElement.HasChildNodes) strClipboard = doc.OuterXml;
        }
        public DesignElementList Cut() {
            Copy();
            // Copy must run first, because DeleteSelection detaches the elements.
            return DeleteSelection();
        }
        // copies into the current container, moved by 8 and with new ids
        public bool Paste() {
            if (strClipboard == null) return false;
            // Pastes into the current object when it is a container, otherwise into its parent,
            // otherwise into the document.
            DesignElementContainer target = myCurrentObject as DesignElementContainer ?? myCurrentObject.Parent ?? this;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(strClipboard);
            DesignElementList list = new DesignElementList();
            foreach (XmlElement node in doc.DocumentElement.ChildNodes) {
                // Tags the subclass refuses here, and nodes that do not yield a rectangle element,
                // are skipped while the rest are still pasted.
                if (!CanCreateElement(target, node.Name)) continue;
                DesignRectangleElement element = ReadElement(target, node) as DesignRectangleElement;
                if (element == null) continue;
                // Each element shifts by 8 from its stored bounds: a copy at (40, 30) lands at
                // (48, 38). Pasting twice puts both copies at (48, 38), because the clipboard text
                // does not change.
                element.Bounds = new Rectangle(element.Bounds.X + 8, element.Bounds.Y + 8, element.Width, element.Height);
                element.ResetID();
                list.Add(element);
                RaiseChange(element, 0);
            }
            // When nothing was pasted, the selection is left as it was.
            if (list.Count == 0) return false;
            // The pasted elements become the selection, with the first one current.
            mySelection.Clear();
            mySelection.AddRange(list);
            SetCurrent(list[0]);
            FixBounds(true);
            return true;
        }

        // files
        DesignElement ReadElement(DesignElementContainer vParent, XmlElement node) {
            // Attaches the element to its parent before loading its properties, then reads
            // container children recursively in document order. An unknown tag returns null and
            // its whole subtree is skipped.
            DesignElement element = CreateElement(node.Name);
            if (element == null) return null;
            vParent.AddElement(element);
            PropertyPackage p = new PropertyPackage { OwnerObject = element };
            p.ReadXML(node);
            element.LoadProperties(p);
            if (element is DesignElementContainer)
                foreach (XmlNode child in node.ChildNodes)
                    if (child is XmlElement) ReadElement((DesignElementContainer)element, (XmlElement)child);
            return element;
        }
        public void FromXML(XmlElement RootElement) {
            // Clear empties the items, drops the title and description and selects the document,
            // so loading starts from an empty tree.
            Clear();
            PropertyPackage p = new PropertyPackage();
            p.ReadXML(RootElement);
            // Properties of the root node go through the document's own LoadProperties.
            LoadProperties(p);
            foreach (XmlNode child in RootElement.ChildNodes)
                if (child is XmlElement) ReadElement(this, (XmlElement)child);
            // Links are resolved only after every element has been read, because a link's ends may
            // appear later in the file; only links directly in the document are resolved here.
            foreach (DesignLinkElement link in myItems.OfType<DesignLinkElement>()) link.Resolve(this);
            FixBounds(true);
        }
        public void ToXMLFile(string strFileName) {
            // Saves the XML built by DocumentXSLTransform.CreateXML.
            DocumentXSLTransform.CreateXML(this).Save(strFileName);
        }
        public DesignDocumentReader CreateReader() { return new DesignDocumentReader { Document = this }; }
        public void Clear() {
            myItems.Clear();
            strTitle = strDesc = null;
            SetCurrentObject(this);
        }
        // the document grows around its elements and fills the view
        public void FixBounds(bool bolRefresh) {
            // Width and height start at 300 and grow to 20 past the right and bottom edges of the
            // top-level elements, then to the view's client size in document units minus 20. For
            // example, an element ending at (400, 250) gives 420 by 300; an 800 by 600 view at
            // zoom 2 asks for 380 by 280, so 420 by 300 stays.
            int w = 300, h = 300;
            foreach (DesignElement element in myItems) {
                Rectangle r = element.AbsBounds;
                w = Math.Max(w, r.Right + 20);
                h = Math.Max(h, r.Bottom + 20);
            }
            if (myView != null) {
                w = Math.Max(w, (int)(myView.ClientSize.Width / ViewScale.XZoom) - 20);
                h = Math.Max(h, (int)(myView.ClientSize.Height / ViewScale.YZoom) - 20);
            }
            // The document bounds always start at the origin.
            myBounds = new Rectangle(0, 0, w, h);
            // RefreshScroll sizes the view's scroll area from these new bounds.
            if (myView != null) myView.RefreshScroll();
            if (bolRefresh) UpdateView();
        }

        // pictures, drawn without design marks
        public Bitmap CreateBMP(int intZoom, int intMargin) {
            // For example, a 300 by 200 document at zoom 2 with margin 10 gives a 620 by 420
            // bitmap; the caller owns and disposes it.
            Bitmap bmp = new Bitmap(Width * intZoom + intMargin * 2, Height * intZoom + intMargin * 2);
            using (Graphics g = Graphics.FromImage(bmp)) {
                g.Clear(Color.White);
                g.TranslateTransform(intMargin, intMargin);
                g.ScaleTransform(intZoom, intZoom);
                // Drawing goes through DrawTo only, so the selection handles the view paints on
                // top are absent.
                DrawTo(g);
            }
            return bmp;
        }
        // an EMF file holding the picture as one StretchDIBits record
        public bool CreateMetaImage(Stream stream) {
            // Uses the picture at zoom 1 with no margin; its pixels are written one ARGB int at a
            // time.
            using (Bitmap bmp = CreateBMP(1, 0)) {
                // The record size is 80 + 40 plus four bytes per pixel; a 10 by 10 picture gives
                // 400 bytes of pixels and a record of 520.
                int w = bmp.Width, h = bmp.Height, intBits = w * h * 4, intRecord = 80 + 40 + intBits;
                // The writer is flushed but not disposed, which leaves the caller's stream open.
                BinaryWriter writer = new BinaryWriter(stream);
                Action<int[]> write = values => { foreach (int v in values) writer.Write(v); };
                // The header, the record, the bitmap info and the closing record are written as
                // fixed int sequences in this order, with their sizes taken from w, h, intBits and
                // intRecord.
                write(new[] { 1, 88, 0, 0, w - 1, h - 1, 0, 0, w * 3125 / 100, h * 3125 / 100, 0x464D4520, 0x10000, 88 + intRecord + 20, 3 });
                writer.Write((short)1);
                writer.Write((short)0);
                write(new[] { 0, 0, 0, 1024, 768, 320, 240 });
                write(new[] { 81, intRecord, 0, 0, w - 1, h - 1, 0, 0, 0, 0, w, h, 80, 40, 120, intBits, 0, 0x00CC0020, w, h });
                write(new[] { 40, w, h, 0x200001, 0, intBits, 0, 0, 0, 0 });
                // Pixel rows are written from the bottom row of the bitmap up to the top, left to
                // right within each row.
                for (int y = h - 1; y >= 0; y--)
                    for (int x = 0; x < w; x++) writer.Write(bmp.GetPixel(x, y).ToArgb());
                write(new[] { 14, 20, 0, 16, 20 });
                writer.Flush();
            }
            // Returns true once writing finishes; write errors surface as exceptions.
            return true;
        }

        // scripts
        public object ExecuteScriptMethod(string strName, object Arg1, object Arg2) { return VBAElement.Engine.Execute(strName, Arg1, Arg2); }
    }
}
