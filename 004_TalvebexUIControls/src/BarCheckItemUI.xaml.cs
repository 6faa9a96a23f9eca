/*
 * Shows a BarCheckItem as a check box whose content is the item's caption, and hands itself out as
 * the IBarItemUI element.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Talvebex.UI.Controls
{
    public partial class BarCheckItemUI : UserControl,IBarItemUI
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
