/*
 * A pane bar item with no members of its own beyond a static constructor that registers
 * DefaultPaneBarItemUICreator under its full type name.
 */
namespace Talvebex.UI.Controls
{
    public class DefaultPaneBarItem : AbsPaneBarItem
    {
        public DefaultPaneBarItem()
            : base()
        {
        }

        static DefaultPaneBarItem()
        {
            PaneBarItemUICreatorHelper.RegisterPaneBarItemUICreator(typeof(DefaultPaneBarItem).ToString(), DefaultPaneBarItemUICreator.Instance);
        }
    }
}
