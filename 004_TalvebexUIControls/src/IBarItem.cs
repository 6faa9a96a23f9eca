/*
 * The contract for bar item data: caption, enabled and visible state, a refresh call, and a change
 * event.
 */
using System.Windows;
using System.Windows.Controls;

namespace Talvebex.UI.Controls {
    public interface IBarItem {
        event NoArgsEventHandler MetadataChanged;
        void Refresh();

        bool Enabled { get; set; }
        bool Visible { get; set; }
        string Caption { get; set; }
    }
}
