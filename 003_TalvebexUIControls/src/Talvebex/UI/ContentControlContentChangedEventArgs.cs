using System;
using System.Windows;
using System.Windows.Controls;


namespace Talvebex.UI
{
    /// <summary>
    /// Provides data for the MyContentControl.ContentChanged event.
    /// </summary>
    public class ContentControlContentChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the content before and after a swap; either value may be null, as the constructor
        /// does not check them.
        /// </summary>
        private FrameworkElement _oldContent;

        private FrameworkElement _newContent;

        /// <summary>
        /// The protected constructor and setters let subclasses fill in the contents after
        /// creation.
        /// </summary>
        protected ContentControlContentChangedEventArgs()
        {

        }

        /// <summary>
        /// The new content comes first in the argument list, which is the opposite of the property
        /// order.
        /// </summary>
        public ContentControlContentChangedEventArgs(FrameworkElement newEl, FrameworkElement oldEl)
        {
            this.NewContent = newEl;
            this.OldContent = oldEl;
        }

        /// <summary>
        /// Gets or sets the old content for a content control.
        /// </summary>
        public virtual FrameworkElement OldContent
        {
            get { return _oldContent; }
            protected set { _oldContent = value; }
        }
        /// <summary>
        /// Gets or sets the new or current content for a content control.
        /// </summary>
        public virtual FrameworkElement NewContent
        {
            get { return _newContent; }
            protected set { _newContent = value; }
        }
    }
}
