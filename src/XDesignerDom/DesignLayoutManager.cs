namespace XDesignerDom {
    // lays out a container's elements; the base lays out the nested containers
    public class DesignLayoutManager {
        protected internal DesignElementContainer myParent;
        protected internal DesignDocument myOwnerDocument;
        public virtual void Layout() {
            foreach (DesignElement element in myParent.Items)
                if (element is DesignElementContainer) ((DesignElementContainer)element).ExecuteLayout();
            myParent.Invalidate();
        }
    }
}
