namespace Talvebex.UI.Controls
{
    /// <summary>
    /// Direction reported in ScrollEventArgs; the vertical bar always reports VerticalScroll.
    /// </summary>
    public enum ScrollOrientation
    {
        /// <summary>
        /// 横向滚动
        /// </summary>
        HorizontalScroll,
        /// <summary>
        /// 纵向滚动
        /// </summary>
        VerticalScroll
    }
}
