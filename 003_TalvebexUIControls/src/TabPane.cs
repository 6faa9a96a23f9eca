/*
 * Serves as a tab item that is itself the content canvas, shown only while selected, keeping its
 * header button's caption and pressed state in step.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Talvebex.UI;

namespace Talvebex.UI.Controls
{
	public class TabPane : Canvas,  ITabItem
	{
		public TabPane()
		{
			m_caption = string.Empty;
			m_IconUrl = string.Empty;
			m_selected = false;
			// Only the selected pane shows.
			this.Visibility = Visibility.Collapsed;
		}

		#region ITabItem Members

		public string Caption
		{
			get
			{
				return m_caption;
			}
			set
			{
				// Pushes the caption to the header button when one is attached.
				if (OwnerButton != null)
					this.OwnerButton.Caption = value;

				m_caption = value;
			}
		}

		public ITabControl OwnerTabControl { get; set; }

		public ITabButton OwnerButton { get; set; }

		public Panel Container
		{
			get { return this; }
		}

		public bool Selected
		{
			get
			{
				return m_selected;
			}
			set
			{
				// Only a real change acts: it shows or collapses the pane and presses or releases
				// the header button.
				if (value != m_selected)
				{
					m_selected = value;
					this.Visibility = value ? Visibility.Visible : Visibility.Collapsed;

					if (this.OwnerButton != null)
						this.OwnerButton.IsPressed = value;
				}
			}
		}

		#endregion

		#region Fields

        string m_caption;
		string m_IconUrl;
		bool m_selected; 

		#endregion

	}
}
