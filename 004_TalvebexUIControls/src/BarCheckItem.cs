/*
 * Bar item type whose static constructor registers a shared UI creator under the full type name,
 * the first time the type is used.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Talvebex.UI.Controls;

namespace Talvebex.UI.Controls
{
    public class BarCheckItem: AbsBarItem
    {
        public BarCheckItem()
            : base()
        { }

        static BarCheckItem()
        {
            BarItemUICreatorHelper.RegisterBarItemUICreator(typeof(BarCheckItem).ToString(), BarCheckItemUICreator.Instance);
        }
    }
}
