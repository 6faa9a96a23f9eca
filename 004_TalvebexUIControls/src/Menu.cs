/*
 * Keeps a list of bar items and shows them in a popup holding a MenuUI; the popup is added to the
 * given container the first time it is needed. Every change to Items is mirrored at once. An added
 * item is turned into an element through the creator registered for its full type name, and that
 * element is inserted at the matching place among the others. A removed item's element is taken
 * out and disposed. m_itemUIs keeps one slot per item, null when no element was made, so an index
 * into Items maps to its element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talvebex.UI.Controls
{
    public class Menu
    {
        #region members
        protected Panel m_container;
        protected MenuUI m_ownerMenuUI = null;
        protected Popup m_popup = null;
        protected ObservableCollection<IBarItem> m_items = null;
        // The visual of each entry of Items, at the same index; null where the item has none.
        protected List<UIElement> m_itemUIs = new List<UIElement>();
        #endregion

        #region methods
        public Menu(Panel container)
        {
            m_container = container;
            m_items = new ObservableCollection<IBarItem>();
            m_items.CollectionChanged += (sender, e) =>
            {
                // The popup and MenuUI are created on the first change, so items can be added
                // before Show and the code below can rely on m_ownerMenuUI being set.
                EnsureMenuUI();
                IList newItems = e.NewItems;
                int newIndex = e.NewStartingIndex;
                switch (e.Action)
                {
                    // Replace and Reset (from Clear) change Items in place, so every element is
                    // taken out and made again in the order of Items. Silverlight reports a move
                    // as a Remove and an Add.
                    case NotifyCollectionChangedAction.Replace:
                    case NotifyCollectionChangedAction.Reset:
                        foreach (UIElement oldUI in m_itemUIs)
                        {
                            m_ownerMenuUI.RemoveBarItemUI(oldUI);
                            if (oldUI is IDisposable) (oldUI as IDisposable).Dispose();
                        }
                        m_itemUIs.Clear();
                        // After Clear, Items is empty and nothing is added back; after a Replace,
                        // the whole list is rebuilt from index 0.
                        newItems = m_items;
                        newIndex = 0;
                        goto case NotifyCollectionChangedAction.Add;
                    case NotifyCollectionChangedAction.Add:
                        if (newItems != null && newItems.Count > 0)
                        {
                            foreach (IBarItem item in newItems)
                            {
                                UIElement element = null;
                                var barItemUICreator = BarItemUICreatorHelper.GetBarItemUICreator(item.GetType().ToString());
                                if (barItemUICreator != null)
                                {
                                    var barItemUI = barItemUICreator.CreateBarItemUI(item);
                                    if (barItemUI != null)
                                    {
                                        // The element goes after those of the items before it in
                                        // Items; items with no element take no place.
                                        element = barItemUI.ToElement();
                                        // Example: with slots [A, null, C], an item added at index
                                        // 3 goes in at panel index 2, the count of non-null slots
                                        // before it. newIndex then grows, so several new items
                                        // follow one another.
                                        m_ownerMenuUI.InsertBarItemUI(m_itemUIs.Take(newIndex).Count(ui => ui != null), element);
                                    }
                                }
                                // A slot is inserted even when element is null, so m_itemUIs keeps
                                // the same length as Items.
                                m_itemUIs.Insert(newIndex++, element);
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        if (e.OldItems != null && e.OldItems.Count > 0)
                        {
                            // Each old item is read at OldStartingIndex, because the slots after
                            // it shift down after every RemoveAt.
                            foreach (IBarItem item in e.OldItems)
                            {
                                // The removed item's own element goes, if it has one.
                                UIElement oldUI = m_itemUIs[e.OldStartingIndex];
                                m_itemUIs.RemoveAt(e.OldStartingIndex);
                                // RemoveBarItemUI ignores null, so an item that had no element
                                // only loses its slot.
                                m_ownerMenuUI.RemoveBarItemUI(oldUI);
                                if (oldUI is IDisposable) (oldUI as IDisposable).Dispose();
                            }
                        }
                        break;
                }
            };
        }

        public virtual MenuUI OwnerMenuUI
        {
            get { return m_ownerMenuUI; }
        }

        public virtual ObservableCollection<IBarItem> Items
        {
            get { return m_items; }
        }

        public virtual Panel Container
        {
            get { return m_container; }
        }

        public virtual void Show()
        {
            EnsureMenuUI();

            // The popup is opened only when it is closed, and Hide likewise closes only an open
            // one, so both can be called repeatedly.
            if (!m_popup.IsOpen) m_popup.IsOpen = true;
        }

        public virtual void SetPosition(Double left, Double top)
        {
            EnsureMenuUI();
            // The position is applied as the MenuUI's left and top margin inside the popup.
            m_ownerMenuUI.Margin = new Thickness(left, top, 0, 0);
        }

        public virtual void Hide()
        {
            if (m_popup != null && m_popup.IsOpen) m_popup.IsOpen = false;
        }

        protected virtual void EnsureMenuUI()
        {
            if (m_ownerMenuUI == null)
            {
                m_ownerMenuUI = new MenuUI();
                m_popup = new Popup();
                m_popup.Child = m_ownerMenuUI;
                // A left-button release that bubbles up to the MenuUI, such as a click on an
                // entry, closes the menu.
                m_ownerMenuUI.MouseLeftButtonUp += (sender, e) => { this.Hide(); };
                Container.Children.Add(m_popup);
            }
        }
        #endregion
    }
}
