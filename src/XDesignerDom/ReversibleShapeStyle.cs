namespace XDesignerDom {
    // the rubber shape drawn while creating an element
    public enum ReversibleShapeStyle { Rectangle, Line }
}
