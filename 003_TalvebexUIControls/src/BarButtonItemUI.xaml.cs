/*
 * Shows one BarButtonItem as a caption whose visibility and visual state follow the item. The
 * constructor hooks RefreshUI to the item's MetadataChanged and wires mouse handlers on
 * LayoutRoot. A click counts only when the left button goes down and comes up on LayoutRoot
 * without the pointer leaving in between. Only then, if the item is enabled, is FireClick called.
 * Dispose unhooks the item and drops the reference.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Talvebex.UI.Controls
{
    public partial class BarButtonItemUI : UserControl, IDisposable, IBarItemUI
    {
        /// <summary>
        /// Only loads the XAML; the public constructor chains here so LayoutRoot and txtName exist
        /// before they are used.
        /// </summary>
        protected BarButtonItemUI()
        {
            InitializeComponent();
        }

        public BarButtonItemUI(BarButtonItem item)
            : this()
        {
            // Dispose takes this handler off the item again.
            item.MetadataChanged += RefreshUI;
            this.OwnerBarItem = item;
            // Runs once so caption, visibility and state match the item before any MetadataChanged
            // is raised.
            RefreshUI();
            LayoutRoot.MouseEnter += (sender, e) =>
            {
                if (OwnerBarItem.Enabled)
                    VisualStateManager.GoToState(this, "Over", true);
            };
            LayoutRoot.MouseLeave += (sender, e) => { if (OwnerBarItem.Enabled)    VisualStateManager.GoToState(this, "Normal", true); };
            // Shared by the down, leave and up handlers below. A press whose pointer leaves
            // LayoutRoot is dropped, so pressing, leaving and releasing back inside does not
            // click.
            bool isMouseDown = false;
            LayoutRoot.MouseLeftButtonDown += (sender, e) => { isMouseDown = true; };
            LayoutRoot.MouseLeave += (sender, e) => { isMouseDown = false; };
            LayoutRoot.MouseLeftButtonUp += (sender, e) =>
            {
                if (isMouseDown)
                {
                    isMouseDown = false;
                    if (this.OwnerBarItem.Enabled)
                    {
                        // The state goes back to Normal before the click is raised, so the click
                        // handler runs with the button already shown as released.
                        VisualStateManager.GoToState(this, "Normal", true);
                        OwnerBarItem.FireClick(e);
                    }
                }
            };
        }

        /// <summary>
        /// A hidden item only collapses the control. Caption and state are written again the next
        /// time it is refreshed while visible.
        /// </summary>
        protected virtual void RefreshUI()
        {
            if (OwnerBarItem.Visible)
            {
                this.Visibility = Visibility.Visible;
                txtName.Text = OwnerBarItem.Caption;
                if (!OwnerBarItem.Enabled)
                   VisualStateManager.GoToState(this, "Disabled", true);
                else
                   VisualStateManager.GoToState(this, "Normal", true);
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
            // The item no longer refreshes this visual; the mouse handlers would still read a null
            // OwnerBarItem.
            if (OwnerBarItem != null)
            {
                OwnerBarItem.MetadataChanged -= RefreshUI;
                OwnerBarItem = null;
            }
        }

        public UIElement ToElement()
        {
            return this;
        }

        #endregion
    }
}
