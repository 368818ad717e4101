namespace XDesignerDom {
    // ChangeMode 0 added, 1 properties changed, 2 removed
    public delegate void OnChangeDelegate(DesignDocument document, DesignElement element, int ChangeMode);
}
