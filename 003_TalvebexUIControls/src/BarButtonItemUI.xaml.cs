using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Talvebex.UI.Controls
{
    public partial class BarButtonItemUI : UserControl, IDisposable, IBarItemUI
    {
        protected BarButtonItemUI()
        {
            InitializeComponent();
        }

        public BarButtonItemUI(BarButtonItem item)
            : this()
        {
            // The handler keeps this visual referenced from the item for as long as the item
            // lives; Dispose does not unsubscribe it.
            item.MetadataChanged += () =>
            {
                RefreshUI();
            };
            this.OwnerBarItem = item;
            RefreshUI();
            LayoutRoot.MouseEnter += (sender, e) =>
            {
                if (OwnerBarItem.Enabled)
                    VisualStateManager.GoToState(this, "Over", true);
            };
            LayoutRoot.MouseLeave += (sender, e) => { if (OwnerBarItem.Enabled)    VisualStateManager.GoToState(this, "Normal", true); };
            bool isMouseDown = false;
            // Press and release must both happen on this item, so a drag that starts elsewhere and
            // ends here does not click it.
            LayoutRoot.MouseLeftButtonDown += (sender, e) => { isMouseDown = true; };
            LayoutRoot.MouseLeftButtonUp += (sender, e) =>
            {
                if (isMouseDown)
                {
                    isMouseDown = false;
                    if (this.OwnerBarItem.Enabled)
                    {
                        VisualStateManager.GoToState(this, "Normal", true);
                        OwnerBarItem.FireClick(e);
                    }
                }
            };
        }

        protected virtual void RefreshUI()
        {
            // RefreshUI never goes back to Normal, so an item that becomes Enabled again keeps the
            // Disabled look until its state changes.
            if (OwnerBarItem.Visible)
            {
                this.Visibility = Visibility.Visible;
                txtName.Text = OwnerBarItem.Caption;
                if (!OwnerBarItem.Enabled)
                   VisualStateManager.GoToState(this, "Disabled", true);
            }
            else
                this.Visibility = Visibility.Collapsed;
        }

        public BarButtonItem OwnerBarItem
        {
            get;
            set;
        }

        #region IBarItemUI 成员

        public void Dispose()
        {
            // Only the reference is cleared; after this the mouse handlers and RefreshUI would
            // read a null OwnerBarItem.
            if (OwnerBarItem != null)
                OwnerBarItem = null;
        }

        public UIElement ToElement()
        {
            return this;
        }

        #endregion
    }
}
