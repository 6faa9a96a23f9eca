/*
 * Contracts for a collapsible pane bar. The bar exposes a read-only item list, adds an item and
 * returns its visual, and removes items. Each item has a caption, visibility, expandability,
 * collapse and expand calls, before-collapse and before-expand events, and its current visual.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Talvebex.UI;

namespace Talvebex.UI.Controls {
    public interface IPaneBar {
        System.Collections.ObjectModel.ReadOnlyCollection<IPaneBarItem> Items { get; }
        IPaneBarItemUI AddPaneBarItem( IPaneBarItem item );
        void RemoveBarItem( IPaneBarItem item );

        FrameworkElement ToElement();
    }

    public interface IPaneBarItem {
        event EventHandler BeforeCollapse;
        event EventHandler BeforeExpand;
        event EventHandler VisibleChanged;
        event EventHandler CaptionChanged;

        void Collapse();
        void Expand();

        bool IsExpandable { get; set; }
        bool Visible { get; set; }
        string Caption { get; set; }
        IPaneBarItemUI CurrentUI { get; set; }
    }
}
