namespace XDesignerDom {
    // the vertical styles follow the horizontal ones in the same order
    public enum AlignActionStyle {
        AlignToGrid, AlignGridSize, AlignSize, MoveFront, MoveBack,
        AlignLeft, AlignHorCenter, AlignRight, AlignWidth, AlignHorOrderDis, AlignHorBigDis, AlignHorSmallDis, AlignHorZeroDis, AlignHorBoundsCenter,
        AlignTop, AlignVerCenter, AlignBottom, AlignHeight, AlignVerOrderDis, AlignVerBigDis, AlignVerSmallDis, AlignVerZeroDis, AlignVerBoundsCenter
    }
}
