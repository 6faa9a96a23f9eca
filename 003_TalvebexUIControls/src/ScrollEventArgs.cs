/*
 * Carries the direction and new percent of a scroll; the protected parameterless constructor lets
 * subclasses fill the protected setters themselves.
 */
using System;

namespace Talvebex.UI.Controls
{
    public class ScrollEventArgs : EventArgs
    {
        public ScrollEventArgs(ScrollOrientation orientation, double newScrollPercent):base()
        {
            this.ScrollOrientation = orientation;
            this.NewScrollPercent = newScrollPercent;
        }

        protected ScrollEventArgs()
        {
        }

        public virtual ScrollOrientation ScrollOrientation { get; protected set; }
        public virtual double NewScrollPercent { get; protected set; }
    }
}
