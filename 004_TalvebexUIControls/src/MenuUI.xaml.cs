/*
 * Holds each menu entry's element in its container panel, in the order that Menu chooses. The add,
 * insert and remove calls skip a null element.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Talvebex.UI.Controls
{
    public partial class MenuUI : UserControl
    {
        public MenuUI()
        {
            InitializeComponent();
        }

        public virtual void AddBarItemUI(UIElement bar)
        {
            if (bar != null) container.Children.Add(bar);
        }

        public virtual void InsertBarItemUI(int index, UIElement bar)
        {
            if (bar != null) container.Children.Insert(index, bar);
        }

        public virtual void RemoveBarItemUI(UIElement bar)
        {
            if (bar != null) container.Children.Remove(bar);
        }

        /// <summary>
        /// This call has no null check; it takes a panel index.
        /// </summary>
        public virtual void RemoveAtBarItemUI(int index)
        {
            container.Children.RemoveAt(index);
        }
    }
}
