/*
 * Registers its UI creator under its full type name in the static constructor, which has run
 * before any instance can reach DefaultPaneBar.
 */
using System.Windows;

namespace Talvebex.UI.Controls
{
    public class DefaultPaneBarItem : AbsPaneBarItem
    {
        static DefaultPaneBarItem()
        {
            PaneBarItemUICreatorHelper.RegisterPaneBarItemUICreator(typeof(DefaultPaneBarItem).ToString(),
                DefaultPaneBarItemUICreator.Instance);
        }

        public DefaultPaneBarItem()
            : base()
        { }
    }
}
