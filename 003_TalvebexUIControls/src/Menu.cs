using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Specialized;

namespace Talvebex.UI.Controls
{
    /// <summary>
    /// Pop-up menu whose item visuals track Items. Each item type is mapped to a creator by its
    /// full type name.
    /// </summary>
    public class Menu
    {
        #region field

        protected Panel m_container;
        protected MenuUI m_ownerMenuUI = null;
        protected Popup m_popup = null;
        protected ObservableCollection<IBarItem> m_items = null;

        #endregion

        public Menu(Panel container) 
        {
            m_container = container;
            m_items = new ObservableCollection<IBarItem>();

            m_items.CollectionChanged += (sender, e) =>
            {
                // The visual and its Popup are created lazily, at the first item change or at Show
                // or SetPosition.
                EnsureMenuUI();

                IBarItemUICreator itemUICreator;
                IBarItemUI itemUI;
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        if (e.NewItems != null && e.NewItems.Count > 0)
                        {
                            foreach (IBarItem newItem in e.NewItems)
                            {
                                itemUICreator = BarItemUICreatorHelper.GetBarItemUICreator(newItem.GetType().ToString());
                                if (itemUICreator != null)
                                {
                                    itemUI = itemUICreator.CreateBarItemUI(newItem);
                                    if (itemUI != null)
                                    {
                                        // The insert index is read from the collection after the
                                        // change, so the visual lands at the item's new position.
                                        m_ownerMenuUI.InsertBarItemUI(m_items.IndexOf(newItem), itemUI.ToElement());
                                    }
                                }
                            }
                        }
                        break;
                    // Only Add and Remove are handled; Replace, Move and Reset leave the visuals
                    // out of step with Items.
                    case NotifyCollectionChangedAction.Remove:
                        if (e.OldItems != null && e.OldItems.Count > 0)
                        {
                            int index = 0;
                            foreach (IBarItem oldItem in e.OldItems)
                            {
                                // Relies on each removed item having had a visual; an item with no
                                // creator, or whose creator returned null, moves the indexes out
                                // of line.
                                m_ownerMenuUI.RemoveAtBarItemUI(e.OldStartingIndex + index);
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
            if (!m_popup.IsOpen)
                m_popup.IsOpen = true;

        }

        public virtual void SetPosition(double left, double top)
        {
            EnsureMenuUI();
            // The menu is placed by its margin inside the Popup, so the values are offsets from
            // the Popup's own origin.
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
                // Any left-button release inside the menu closes it, including a click on a
                // disabled item or a separator.
                m_ownerMenuUI.MouseLeftButtonUp += (sender, e) =>
                {
                    Hide();
                };
                // The Popup is added to Container only once, on first creation; it is never
                // removed from it.
                Container.Children.Add(m_popup);
            }
        }
        #endregion
    }
}
