/*
 * Carries the element a content control now shows and the one it showed before. The public
 * constructor takes the new one first, then the old one.
 */
using System;
using System.Windows;

namespace Talvebex.UI
{
    public class ContentControlContentChangedEventArgs : EventArgs
    {
        protected ContentControlContentChangedEventArgs()
        { }

        public ContentControlContentChangedEventArgs(FrameworkElement newEl, FrameworkElement oldEl)
        {
            this.NewContent = newEl;
            this.OldContent = oldEl;
        }

        public virtual FrameworkElement OldContent { get; protected set; }

        public virtual FrameworkElement NewContent { get; protected set; }
    }
}
