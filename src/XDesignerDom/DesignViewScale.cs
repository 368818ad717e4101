/*
 * Keeps a zoom per axis. Rates compound: Zoom(2) then Zoom(1.5) gives 3, and ClearZoom restores 1.
 */
namespace XDesignerDom {
    public class DesignViewScale {
        public float XZoom { get; private set; } = 1;
        public float YZoom { get; private set; } = 1;
        public void Zoom(float fRate) { XZoom *= fRate; YZoom *= fRate; }
        public void ClearZoom() { XZoom = 1; YZoom = 1; }
    }
}
