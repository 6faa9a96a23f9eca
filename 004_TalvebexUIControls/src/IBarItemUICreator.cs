/*
 * A factory contract that turns bar item data into a UIElement-backed visual.
 */
using System.Windows;

namespace Talvebex.UI.Controls {
    public interface IBarItemUI {
        UIElement ToElement();
    }

    public interface IBarItemUICreator {
        IBarItemUI CreateBarItemUI( IBarItem data );
    }
}
