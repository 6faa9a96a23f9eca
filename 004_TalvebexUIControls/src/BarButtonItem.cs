/*
 * A bar item that raises a Click event. Its static constructor registers the shared
 * BarButtonItemUICreator under the type's full name, so a visual can be looked up for it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talvebex.UI.Controls {
    public class BarButtonItem : AbsBarItem {
        static BarButtonItem() {
            BarItemUICreatorHelper.RegisterBarItemUICreator(typeof(BarButtonItem).ToString(), BarButtonItemUICreator.Instance);
        }

        /// <summary>
        /// Occurs when [click].
        /// </summary>
        public event EventHandler Click;
        /// <summary>
        /// Invokes the Click event.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected virtual void OnClick(EventArgs e) {
            if (Click != null)
                Click(this, e);
        }

        /// <summary>
        /// Lets code in the same assembly raise Click through the overridable OnClick.
        /// </summary>
        internal void FireClick(EventArgs e) {
            OnClick(e);
        }
    }
}
