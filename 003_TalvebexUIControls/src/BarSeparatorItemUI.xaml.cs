/*
 * A separator view that follows its item's Visible flag, collapsing when hidden, at construction
 * and again on each MetadataChanged from the item.
 */
using System.Windows;
using System.Windows.Controls;

namespace Talvebex.UI.Controls
{
    public partial class BarSeparatorItemUI : UserControl, IBarItemUI
    {
        protected BarSeparatorItemUI()
        {
            InitializeComponent();
        }

        public BarSeparatorItemUI(BarButtonItem data)
            : this()
        {
            // The item holds this handler and through it this control, for as long as the item
            // itself is reachable.
            data.MetadataChanged += () =>
            {
                if (data.Visible) this.Visibility = Visibility.Visible;
                else this.Visibility = Visibility.Collapsed;
            };

            // Applies the current state now, because the handler above runs only on later changes.
            if (data.Visible) this.Visibility = Visibility.Visible;
            else this.Visibility = Visibility.Collapsed;
        }
        public UIElement ToElement()
        {
            return this;
        }
    }
}
