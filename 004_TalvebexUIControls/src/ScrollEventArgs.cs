/*
 * Carries the direction and new share of a scroll. DefaultScrollBarUI raises it with
 * VerticalScroll, and with a share of 0 when everything fits.
 */
using System;

namespace Talvebex.UI.Controls
{
    public class ScrollEventArgs : EventArgs
    {
        protected ScrollEventArgs()
        { }

        public ScrollEventArgs(ScrollOrientation orientation, Double newScrollPercent)
        {
            this.ScrollOrientation = orientation;
            this.NewScrollPercent = newScrollPercent;
        }

        public virtual ScrollOrientation ScrollOrientation { get; protected set; }

        public virtual Double NewScrollPercent { get; protected set; }
    }
}
