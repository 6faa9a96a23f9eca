using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Talvebex.UI.Controls;

namespace Talvebex.UI.Controls
{
    public partial class BarButtonItemUI : UserControl, IDisposable, IBarItemUI
    {
        protected BarButtonItemUI()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        /// <summary>
        /// Subscribes before OwnerBarItem is assigned; the handler reads OwnerBarItem, so it must
        /// not be raised until the assignment below has run. Dispose takes it off again.
        /// </summary>
        public BarButtonItemUI(BarButtonItem item)
            : this()
        {
            item.MetadataChanged += RefreshUI;
            OwnerBarItem = item;
            RefreshUI();

            LayoutRoot.MouseEnter += (sender, e) =>
            {
                if(OwnerBarItem.Enabled)
                    VisualStateManager.GoToState(this, "Over", true);
            };
            LayoutRoot.MouseLeave += (sender, e) =>
            {
                if (OwnerBarItem.Enabled)
                    VisualStateManager.GoToState(this, "Normal", true);
            };
            // Captured per instance so a release only counts as a click when the press began on
            // this button.
            bool isMouseDown = false;
            LayoutRoot.MouseLeftButtonDown += (sender, e) =>
            {
                isMouseDown = true;
            };
            // A release outside the button never arrives here, so leaving it ends the press.
            LayoutRoot.MouseLeave += (sender, e) =>
            {
                isMouseDown = false;
            };
            LayoutRoot.MouseLeftButtonUp += (sender, e) =>
            {
                // A release that follows a press started elsewhere is ignored, so dragging onto
                // the button does not click.
                if (isMouseDown)
                {
                    isMouseDown = false;
                    if (OwnerBarItem.Enabled)
                    {
                        // Returns to Normal before raising the click so the visual state is
                        // settled even if a handler changes Enabled.
                        VisualStateManager.GoToState(this, "Normal", true);
                        OwnerBarItem.FireClick(e);
                    }
                }
            };
        }

        /// <summary>
        /// Collapsed items skip the caption and state update; a disabled item is moved to Disabled,
        /// and an enabled one back to Normal.
        /// </summary>
        protected virtual void RefreshUI()
        {
            if (OwnerBarItem.Visible)
            {
                Visibility = Visibility.Visible;
                txtName.Text = OwnerBarItem.Caption;
                if (!OwnerBarItem.Enabled)
                    VisualStateManager.GoToState(this, "Disabled", true);
                else
                    VisualStateManager.GoToState(this, "Normal", true);
            }
            else
                Visibility = Visibility.Collapsed;
        }

        #region IBarItemUI 成员

        public BarButtonItem OwnerBarItem
        { get; set; }

        #endregion

        #region IDisposable 成员

        /// <summary>
        /// Takes the MetadataChanged handler off the item and clears the reference.
        /// </summary>
        public void Dispose()
        {
            if (OwnerBarItem != null)
            {
                OwnerBarItem.MetadataChanged -= RefreshUI;
                OwnerBarItem = null;
            }
        }

        #endregion

        #region IBarItemUI 成员

        public UIElement ToElement()
        {
            return this;
        }

        #endregion
    }
}
