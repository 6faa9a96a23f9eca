/*
 * Keeps an ordered list of tab items, with a header button in paneHeader and each item's content
 * panel in paneBody. Selection lives in the items' own Selected flags, not in the control: the
 * index is found by scanning for the first selected item, and setting it rewrites every item's
 * flag. A header click selects its item through SelectedItem.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace Talvebex.UI.Controls
{
	public partial class TabControl : UserControl, ITabControl
	{
		protected IList<ITabItem> m_items = null;
		/// <summary>
		/// Read-only view over m_items, so Items reflects later adds and removes without copying.
		/// </summary>
		protected ReadOnlyCollection<ITabItem> m_readyItems = null;

		public TabControl()
		{
			// Required to initialize variables
			InitializeComponent();

			m_items = new List<ITabItem>();
			m_readyItems = new ReadOnlyCollection<ITabItem>(m_items);
		}
		
		public Panel BodyContainer
		{
			get { return this.paneBody; }
		}

		#region ITabControl Members

		public ReadOnlyCollection<ITabItem> Items
		{
			get { return m_readyItems; }
		}

		/// <summary>
		/// Creates the header button and links item, button and control both ways; nothing here
		/// selects the item, a click on its header button does.
		/// </summary>
		public void AddItem(ITabItem item)
		{
			m_items.Add(item);

			ITabButton tabButton = CreateTabButtonUI(item);
			item.OwnerButton = tabButton;
			item.OwnerTabControl = this;
			tabButton.Click += (sender, e) => this.SelectedItem = item;

			this.paneHeader.Children.Add(tabButton.ToElement());
			this.paneBody.Children.Add(item.Container);
		}

		public void RemoveItem(ITabItem item)
		{
			// Null or unknown items are ignored; if the removed item was the selected one, the
			// remaining items are all unselected and SelectedIndex becomes -1.
			if (item != null && m_items.Contains(item))
			{
				m_items.Remove(item);
				if (item.OwnerButton != null)
					this.paneHeader.Children.Remove(item.OwnerButton.ToElement());
				this.paneBody.Children.Remove(item.Container);
			}
		}

		public int SelectedIndex
		{
			get
			{
				for (int i = 0; i < m_items.Count; i++)
				{
					if (m_items[i].Selected)
						return i;
				}
				return -1;
			}
			// Any index out of range, such as -1, clears every item; with three items, 1 selects
			// the middle one and deselects the other two.
			set
			{
				for (int i = 0; i < m_items.Count; i++)
					m_items[i].Selected = (i == value);
			}
		}

		public ITabItem SelectedItem
		{
			get
			{
				int index = this.SelectedIndex;
				if (index >= 0)
					return m_items[index];
				return null;
			}
			set
			{
				// A null or unlisted item gives IndexOf -1, which deselects all.
				this.SelectedIndex = m_items.IndexOf(value);
			}
		}

		#endregion

		#region IUIElement Members

		public System.Windows.FrameworkElement ToElement()
		{
			return this;
		}

		#endregion

		#region Protected

		virtual protected ITabButton CreateTabButtonUI(ITabItem item)
		{
			// The caption is copied once here; later changes reach the button only if the item
			// forwards them.
			return new TabButton()
			{
				Caption = item.Caption,
				OwnerTabItem = item,
			};
		}

		#endregion
	}
}
