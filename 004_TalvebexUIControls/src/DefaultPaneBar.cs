/*
 * Keeps a list of pane bar items and a StackPanel that shows one element per item, in the order
 * they were added. Adding looks up a creator by the item's full type name. The item is listed,
 * linked to its element through CurrentUI and shown only when that creator yields an element;
 * otherwise nothing changes and null is returned. Removing takes out both the list entry and the
 * panel child.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Talvebex.UI.Controls
{
    public class DefaultPaneBar : IPaneBar
    {
        /// <summary>
        /// 保存外部访问的只读集合
        /// </summary>
        protected ReadOnlyCollection<IPaneBarItem> m_readonlyItems = null;
        /// <summary>
        /// 保存真正的Items集合
        /// </summary>
        protected IList<IPaneBarItem> m_items = null;
        /// <summary>
        /// bar容器
        /// </summary>
        protected StackPanel m_containerBody = null;

        public DefaultPaneBar()
        {
            m_items = new List<IPaneBarItem>();
            // Items wraps this same list, so outside code sees every add and remove but cannot
            // change the list itself.
            m_readonlyItems = new ReadOnlyCollection<IPaneBarItem>(m_items);
            CreatePaneBarContainer();
        }

        public ReadOnlyCollection<IPaneBarItem> Items
        {
            get { return m_readonlyItems; }
        }

        public IPaneBarItemUI AddPaneBarItem(IPaneBarItem item)
        {
            // The key is the full type name. A subclass with no creator registered under its own
            // name gets no element, even if its base type has one.
            var paneBarUICreator = PaneBarItemUICreatorHelper.GetPaneBarItemUICreator(item.GetType().ToString());
            if (paneBarUICreator != null)
            {
                var paneBarUI = paneBarUICreator.CreateBarItemUI(item);
                if (paneBarUI != null)
                {
                    item.CurrentUI = paneBarUI;
                    m_items.Add(item);
                    // Each element gets a bottom margin of 2 to space the items in the stack.
                    paneBarUI.ToElement().Margin = new Thickness(0, 0, 0, 2);
                    m_containerBody.Children.Add(paneBarUI.ToElement());
                    return paneBarUI;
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

        /// <summary>
        /// 重写本方法可自定义bar容器的创建
        /// </summary>
        protected virtual void CreatePaneBarContainer()
        {
            m_containerBody = new StackPanel();
        }
    }
}
