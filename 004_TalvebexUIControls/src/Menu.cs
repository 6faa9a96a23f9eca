using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talvebex.UI.Controls
{
    /// <summary>
    /// Popup menu whose visuals follow the Items collection; the popup and its MenuUI are created
    /// lazily on first use.
    /// </summary>
    public class Menu
    {
        #region members
        protected Panel m_container;
        protected MenuUI m_ownerMenuUI = null;
        protected Popup m_popup = null;
        protected ObservableCollection<IBarItem> m_items = null;
        #endregion

        #region methods
        public Menu(Panel container)
        {
            m_container = container;
            m_items = new ObservableCollection<IBarItem>();
            m_items.CollectionChanged += (_sender, _e) =>
            {
                // Items may be changed before Show, so the UI is created here first.
                EnsureMenuUI();
                switch (_e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        if (_e.NewItems != null && _e.NewItems.Count > 0)
                        {
                            foreach (IBarItem item in _e.NewItems)
                            {
                                // Each item is rendered by the creator registered under its full
                                // type name; items with no creator, or whose creator returns null,
                                // get no element.
                                var barItemUICreator = BarItemUICreatorHelper.GetBarItemUICreator(item.GetType().ToString());
                                if (barItemUICreator != null)
                                {
                                    var barItemUI = barItemUICreator.CreateBarItemUI(item);
                                    if (barItemUI != null)
                                    {
                                        // The element goes to the item's current position in
                                        // Items.
                                        m_ownerMenuUI.InsertBarItemUI(this.m_items.IndexOf(item), barItemUI.ToElement());
                                    }
                                }
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        if (_e.OldItems != null && _e.OldItems.Count > 0)
                        {
                            int i = 0;
                            foreach (IBarItem item in _e.OldItems)
                            {
                                m_ownerMenuUI.RemoveAtBarItemUI(_e.OldStartingIndex + i);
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

        /// <summary>
        /// The popup is only opened, never recreated, so repeated calls are harmless.
        /// </summary>
        public virtual void Show()
        {
            EnsureMenuUI();

            if (!m_popup.IsOpen) m_popup.IsOpen = true;
        }

        public virtual void SetPosition(Double left, Double top)
        {
            EnsureMenuUI();
            // The position is applied as a margin of the menu inside the popup.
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
                // Any left click released inside the menu closes it.
                m_ownerMenuUI.MouseLeftButtonUp += (_sender, _e) => { this.Hide(); };
                // The popup is added to the container once, on first creation.
                Container.Children.Add(m_popup);
            }
        }
        #endregion
    }
}
