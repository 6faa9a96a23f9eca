/*
 * Content control that raises ContentChanged with the new and old content whenever Content is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talvebex.UI.Controls
{
    public class MyContentControl: ContentControl
    {
        public event EventHandler<ContentControlContentChangedEventArgs> ContentChanged;

        /// <summary>
        /// Hides the base property rather than overriding it, so the event fires only when Content
        /// is set through a MyContentControl reference. It fires before the assignment, so handlers
        /// still see the old content in place. Values that are not FrameworkElements reach the
        /// event as null.
        /// </summary>
        public new object Content
        {
            get
            {
                return base.Content;
            }
            set
            {
                FrameworkElement oldElement = null;
                if (base.Content != null && base.Content is FrameworkElement)
                    oldElement = base.Content as FrameworkElement;
                FrameworkElement newElement = null; 
                if (value != null && value is FrameworkElement)
                    newElement = value as FrameworkElement;
                this.OnContentChanged(new ContentControlContentChangedEventArgs(newElement, oldElement));
                base.Content = value;
            }
        }

        protected virtual void OnContentChanged(ContentControlContentChangedEventArgs e)
        {
            if (ContentChanged != null)
                ContentChanged(this, e);
        }
    }
}
