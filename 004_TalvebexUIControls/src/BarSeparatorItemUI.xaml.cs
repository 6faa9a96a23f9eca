/*
 * Separator view for a bar item that follows only the item's Visible flag and ignores its Caption
 * and Enabled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Talvebex.UI.Controls;

namespace Talvebex.UI.Controls
{
    public partial class BarSeparatorItemUI : UserControl , IBarItemUI
    {
        protected BarSeparatorItemUI()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        public BarSeparatorItemUI(BarButtonItem data)
            : this()
        {
            // Each MetadataChanged re-reads Visible, so the separator shows or collapses after the
            // item's Refresh. The lines below apply the state the item has now.
            data.MetadataChanged += () =>
                {
                    if (data.Visible)
                        Visibility = Visibility.Visible;
                    else
                        Visibility = Visibility.Collapsed;
                };
            if (data.Visible)
                Visibility = Visibility.Visible;
            else
                Visibility = Visibility.Collapsed;
        }

        #region IBarItemUI 成员

        public UIElement ToElement()
        {
            return this;
        }

        #endregion
    }
}
