/*
 * Holds a keyed registry of pane bar item UI factories, plus contracts for scroll bars, scroll
 * viewers, pane bar item visuals, tab controls, tab buttons and tab items. The registry is a
 * static dictionary created in the static constructor. Registering a key that is already present
 * keeps the first creator, and looking up an unknown key returns null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Talvebex.UI.Controls {
    public class PaneBarItemUICreatorHelper {
        private static Dictionary<string, IPaneBarItemUICreator> creators = null;
        static PaneBarItemUICreatorHelper() {
            creators = new Dictionary<string, IPaneBarItemUICreator>();
        }

        public static void RegisterPaneBarItemUICreator( string key, IPaneBarItemUICreator creator ) {
            if( !creators.ContainsKey( key ) ) creators.Add( key, creator );
        }

        public static IPaneBarItemUICreator GetPaneBarItemUICreator( string key ) {
            if( creators.ContainsKey( key ) ) return creators[ key ];
            else return null;
        }
    }

    public interface IPaneBarItemUICreator {
        IPaneBarItemUI CreateBarItemUI( IPaneBarItem data );
    }

    /// <summary>
    /// DefaultScrollViewerUI sets Maximum from content height and ViewportValue from visible
    /// height. It turns the NewScrollPercent of each Scroll event into a content offset.
    /// </summary>
    public interface IScrollBarUI {
        event EventHandler<ScrollEventArgs> Scroll;
        double LargeChange { get; set; }
        double SmallChange { get; set; }
        double ScrollPercent { get; set; }
        double ViewportValue { get; set; }
        double Maximum { get; set; }
        bool Enanbled { get; set; }

        FrameworkElement ToElement();
    }

    public enum ScrollOrientation {
        HorizontalScroll, VerticalScroll
    }

    public interface IScrollViewer {
        IScrollBarUI CurrentScrollBarUI { get; }

        MyContentControl Container { get; }

        FrameworkElement ToElement();
    }

    public interface IPaneBarItemUI {
        FrameworkElement ToElement();
        Panel GetHeaderPane();
        Panel GetBodyPane();
    }

    public interface ITabControl {
        System.Collections.ObjectModel.ReadOnlyCollection<ITabItem> Items { get; }

        void AddItem( ITabItem item );
        void RemoveItem( ITabItem item );

        int SelectedIndex { get; set; }
        ITabItem SelectedItem { get; set; }

        FrameworkElement ToElement();
    }

    /// <summary>
    /// A tab button and its tab item point to each other through OwnerTabItem and OwnerButton. The
    /// item reaches its control through OwnerTabControl.
    /// </summary>
    public interface ITabButton {
        event EventHandler Click;

        string Caption { get; set; }

        bool IsPressed { get; set; }

        ITabItem OwnerTabItem { get; set; }

        FrameworkElement ToElement();
    }
    public interface ITabItem {
         string Caption { get; set; }

         ITabControl OwnerTabControl { get; set; }

         ITabButton OwnerButton { get; set; }

         Panel Container { get; }

         bool Selected { get; set; }
    }
}
