/*
 * Keeps an observable list of bar items and, in a Popup, a MenuUI panel holding their visuals.
 * Each change to Items first makes sure MenuUI and Popup exist. It then updates m_itemUIs and the
 * panel together, so each slot lines up with its item by index. Visuals come from the creator
 * found for the item's type name, and items with none keep a null slot. A left-button release
 * inside the menu hides it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Specialized;

namespace Talvebex.UI.Controls
{
    public class Menu
    {
        #region field

        protected Panel m_container;
        protected MenuUI m_ownerMenuUI = null;
        protected Popup m_popup = null;
        protected ObservableCollection<IBarItem> m_items = null;
        /// <summary>
        /// The visual of each entry of Items, at the same index; null where the item has none.
        /// </summary>
        protected List<UIElement> m_itemUIs = new List<UIElement>();

        #endregion

        /// <summary>
        /// The container receives the Popup the first time the menu is needed.
        /// </summary>
        public Menu(Panel container) 
        {
            m_container = container;
            m_items = new ObservableCollection<IBarItem>();

            m_items.CollectionChanged += (sender, e) =>
            {
                // Items can change before Show, so the visual host is built here too.
                EnsureMenuUI();

                IBarItemUICreator itemUICreator;
                IBarItemUI itemUI;
                IList newItems = e.NewItems;
                int newIndex = e.NewStartingIndex;
                switch (e.Action)
                {
                    // Replace and Reset (from Clear) change Items in place, so every visual is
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
                        // After clearing, all current items are rebuilt from index 0 by falling
                        // into the Add case.
                        newItems = m_items;
                        newIndex = 0;
                        goto case NotifyCollectionChangedAction.Add;
                    case NotifyCollectionChangedAction.Add:
                        if (newItems != null && newItems.Count > 0)
                        {
                            foreach (IBarItem newItem in newItems)
                            {
                                UIElement element = null;
                                itemUICreator = BarItemUICreatorHelper.GetBarItemUICreator(newItem.GetType().ToString());
                                if (itemUICreator != null)
                                {
                                    itemUI = itemUICreator.CreateBarItemUI(newItem);
                                    if (itemUI != null)
                                    {
                                        element = itemUI.ToElement();
                                        // Items with no visual take no place in the panel, so the
                                        // visual goes after those of the items before it.
                                        m_ownerMenuUI.InsertBarItemUI(m_itemUIs.Take(newIndex).Count(ui => ui != null), element);
                                    }
                                }
                                // A null slot is stored too, so indexes stay aligned with Items;
                                // the increment keeps a multi-item add in order.
                                m_itemUIs.Insert(newIndex++, element);
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        if (e.OldItems != null && e.OldItems.Count > 0)
                        {
                            foreach (IBarItem oldItem in e.OldItems)
                            {
                                // The removed item's own visual goes, if it has one.
                                UIElement oldUI = m_itemUIs[e.OldStartingIndex];
                                // For several removed items the same index is used each time,
                                // because each removal shifts the next one into that slot.
                                m_itemUIs.RemoveAt(e.OldStartingIndex);
                                m_ownerMenuUI.RemoveBarItemUI(oldUI);
                                if (oldUI is IDisposable) (oldUI as IDisposable).Dispose();
                            }
                        }
                        break;
                }
            };
        }

        #region property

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
        #endregion

        #region method

        public virtual void Show()
        {
            EnsureMenuUI();
            // Only opens a closed popup; position is set separately through SetPosition.
            if (!m_popup.IsOpen)
                m_popup.IsOpen = true;

        }

        public virtual void SetPosition(double left, double top)
        {
            EnsureMenuUI();
            // Position is applied as MenuUI's top-left margin inside the popup, not as the popup's
            // offsets.
            m_ownerMenuUI.Margin = new Thickness(left, top, 0, 0);
        }

        public virtual void Hide()
        {
            if (m_popup != null && m_popup.IsOpen)
                m_popup.IsOpen = false;
        }

        protected virtual void EnsureMenuUI()
        {
            if (m_ownerMenuUI == null)
            {
                m_ownerMenuUI = new MenuUI();
                m_popup = new Popup();
                m_popup.Child = m_ownerMenuUI;
                // A left-button release on an item bubbles up to here unless something marks it
                // handled, so clicking an item also closes the menu.
                m_ownerMenuUI.MouseLeftButtonUp += (sender, e) =>
                {
                    Hide();
                };
                // Added only once, since this branch runs only while MenuUI is still null.
                Container.Children.Add(m_popup);
            }
        }
        #endregion
    }
}
