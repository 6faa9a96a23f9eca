/*
 * A bar item that raises Click when FireClick is called; its static constructor registers the
 * creator that builds its UI.
 */
using System;

namespace Talvebex.UI.Controls
{
    public class BarButtonItem : AbsBarItem
    {

        public BarButtonItem()
            : base()
        {
        }

        static BarButtonItem()
        {
            // Registers under the full type name, once, the first time the type is used.
            BarItemUICreatorHelper.RegisterBarItemUICreator(typeof(BarButtonItem).ToString(), BarButtonItemUICreator.Instance);
        }

        public event EventHandler Click;

        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null) Click(this, e);
        }

        internal void FireClick(EventArgs e)
        {
            OnClick(e);
        }
    }
}
