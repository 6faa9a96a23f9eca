/*
 * Tab container: each added item gets a tab button in the header panel and its Container in the
 * body panel. Selection is not stored here. It is read from each item's Selected flag, and setting
 * it writes the flag of every item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Talvebex.UI.Controls;

namespace Talvebex.UI.Controls
{
    public partial class TabControl : UserControl, ITabControl
    {
        protected IList<ITabItem> m_items = null;
        /// <summary>
        /// Read-only view over m_items, so Items reflects later additions without handing out the
        /// list itself.
        /// </summary>
        protected ReadOnlyCollection<ITabItem> m_readyItems = null;
        public TabControl()
        {
            // Required to initialize variables
            InitializeComponent();
            m_items = new List<ITabItem>();
            m_readyItems = new ReadOnlyCollection<ITabItem>(m_items);
        }

        #region ITabControl 成员

        public Panel BodyContainer
        {
            get
            {
                return paneBody;
            }
        }

        public ReadOnlyCollection<ITabItem> Items
        {
            get 
            {
                return m_readyItems;
            }
        }

        /// <summary>
        /// Links the parts in both directions before adding them to the panels. The item learns its
        /// button and its control, and the button is built with the item and its caption.
        /// </summary>
        public void AddItem(ITabItem item)
        {
            m_items.Add(item);
            ITabButton btn = CreateTabButtonUI(item);
            item.OwnerButton = btn;
            item.OwnerTabControl = this;
            paneHeader.Children.Add(btn.ToElement());
            paneBody.Children.Add(item.Container);
        }

        public void RemoveItem(ITabItem item)
        {
            
        }

        public int SelectedIndex
        {
            get
            {
                ITabItem selected = SelectedItem;
                // Returns -1 when nothing is selected.
                return selected == null ? -1 : m_items.IndexOf(selected);
            }
            set
            {
                // Indexes out of range, including -1, select nothing and clear the Selected flag
                // of every item.
                SelectedItem = (value >= 0 && value < m_items.Count) ? m_items[value] : null;
            }
        }

        public ITabItem SelectedItem
        {
            get
            {
                // If several items are flagged, the first one in added order wins.
                foreach (ITabItem item in m_items)
                {
                    if (item.Selected)
                        return item;
                }
                return null;
            }
            set
            {
                // A value that is null or not in the list leaves every item unselected.
                foreach (ITabItem item in m_items)
                    item.Selected = item == value;
            }
        }

        #endregion

        #region IElement 成员

        public FrameworkElement ToElement()
        {
            return this;
        }

        #endregion

        protected virtual ITabButton CreateTabButtonUI(ITabItem item)
        {
            return new TabButton() { Caption = item.Caption, OwnerTabItem = item };
        }
    }
}
