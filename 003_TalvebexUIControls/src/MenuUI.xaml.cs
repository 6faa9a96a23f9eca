/*
 * Hosts bar item elements in its container panel, with helpers that add, insert and remove them.
 */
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
            // Add, insert and remove ignore null elements. RemoveAt does no check, so an index out
            // of range throws from the children collection.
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

        public virtual void RemoveAtBarItemUI(int index)
        {
            container.Children.RemoveAt(index);
        }
    }
}
