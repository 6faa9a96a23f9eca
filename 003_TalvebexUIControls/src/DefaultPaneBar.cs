/*
 * Vertical pane bar that keeps a list of items alongside a StackPanel holding their controls.
 * Adding an item looks up a UI creator by the item's full type name, builds its control, records
 * it on the item's CurrentUI and appends it to both the list and the panel; removing reverses
 * this. Callers see the list only through a read-only wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Talvebex.UI.Controls
{
    public class DefaultPaneBar : IPaneBar
    {
        protected global::System.Collections.ObjectModel.ReadOnlyCollection<IPaneBarItem> m_readonlyItems = null;
        protected global::System.Collections.Generic.IList<IPaneBarItem> m_items = null;
        protected global::System.Windows.Controls.StackPanel m_containerBody = null;
        public DefaultPaneBar()
        {
            m_items = new List<IPaneBarItem>();
            // The wrapper is a view over m_items, not a copy, so Items reflects later adds and
            // removes without being rebuilt.
            m_readonlyItems = new System.Collections.ObjectModel.ReadOnlyCollection<IPaneBarItem>(m_items);

            CreatePaneBarContainer();
        }

        #region IPaneBar Members

        public System.Collections.ObjectModel.ReadOnlyCollection<IPaneBarItem> Items
        {
            get { return m_readonlyItems; }
        }

        public IPaneBarItemUI AddPaneBarItem(IPaneBarItem item)
        {
            // An item type with no registered creator, or a creator that returns null, leaves the
            // bar unchanged and makes this return null.
            IPaneBarItemUICreator creator = PaneBarItemUICreatorHelper.GetPaneBarItemUICreator(item.GetType().ToString());


            if (creator != null)
            {

                IPaneBarItemUI elementUI = creator.CreateBarItemUI(item);

                if (elementUI != null)
                {
                    //设置当前UI
                    item.CurrentUI = elementUI;

                    m_items.Add(item);
                    // A 2-unit bottom margin spaces consecutive item controls.
                    elementUI.ToElement().Margin = new Thickness(0, 0, 0, 2);
                    m_containerBody.Children.Add(elementUI.ToElement());

                    return elementUI;
                }
            }

            return null;

        }
        public void RemoveBarItem(IPaneBarItem item)
        {

            if (item != null)
            {
                if (m_items.Contains(item))
                {
                    m_items.Remove(item);
                    if (item.CurrentUI != null && m_containerBody.Children.Contains(item.CurrentUI.ToElement()))
                        m_containerBody.Children.Remove(item.CurrentUI.ToElement());
                }
            }


        }
        public FrameworkElement ToElement()
        {
            return m_containerBody;
        }

        #endregion
        
        protected virtual void CreatePaneBarContainer()
        {
            m_containerBody = new global::System.Windows.Controls.StackPanel();
        }
    }
}
