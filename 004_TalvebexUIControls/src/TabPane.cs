/*
 * Canvas that serves as a tab item and is its own body content. Once an owning tab button is
 * attached, Caption is mirrored onto it and Selected is mirrored as the button's IsPressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Talvebex.UI.Controls;

namespace Talvebex.UI.Controls
{
    public class TabPane : Canvas, ITabItem
    { 
        private string m_caption;
        private string m_IconUrl;
        private bool m_selected;
        public TabPane()
        {
            m_caption = string.Empty;
            m_IconUrl = string.Empty;
            m_selected = false;
        }
        public string Caption
        {
            get 
            {
                return m_caption;
            }
            set 
            {
                // A button attached later is not updated here; TabControl builds it with the
                // current caption.
                if (OwnerButton != null)
                    OwnerButton.Caption = value;
                m_caption = value;
            }
        }

        #region ITabItem 成员

        public ITabControl OwnerTabControl
        {
            get;
            set;
        }

        public ITabButton OwnerButton
        {
            get;
            set;
        }

        public System.Windows.Controls.Panel Container
        {
            get 
            { 
                // Returns the pane itself, so TabControl places this canvas in its body panel.
                return this;
            }
        }

        public bool Selected
        {
            get
            {
                return m_selected;
            }
            set
            {
                // Only a real change touches the button, so repeated writes from TabControl's
                // SelectedItem setter do nothing.
                if (value != m_selected)
                {
                    m_selected = value;
                    if (OwnerButton != null)
                        OwnerButton.IsPressed = value;
                }
            }
        }
        #endregion
    }
}
