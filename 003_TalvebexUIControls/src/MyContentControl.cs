/*
 * ContentControl that republishes content changes as an event carrying the new and old content as
 * FrameworkElements; content of any other type arrives as null.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talvebex.UI.Controls
{
    public class MyContentControl:ContentControl
    {
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            if (ContentChanged != null)
                ContentChanged(this, new ContentControlContentChangedEventArgs(newContent as FrameworkElement, oldContent as FrameworkElement));
        }
        public event EventHandler<ContentControlContentChangedEventArgs> ContentChanged;
    }
}
