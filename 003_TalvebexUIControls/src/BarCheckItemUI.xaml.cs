/*
 * Shows a BarCheckItem as a check box whose content is the item's caption, copied once at
 * construction; the control is its own element.
 */
using System.Windows;
using System.Windows.Controls;

namespace Talvebex.UI.Controls
{
    public partial class BarCheckItemUI : UserControl, IBarItemUI
    {
        protected BarCheckItemUI()
        {
            InitializeComponent();
        }

        public BarCheckItemUI(BarCheckItem data)
            : this()
        {
            chk.Content = data.Caption;
        }

        public UIElement ToElement()
        {
            return this;
        }
    }
}
