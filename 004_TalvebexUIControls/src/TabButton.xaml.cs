/*
 * Shows a tab caption and turns a left press and release on its root into Click, with visual
 * states for hover and pressed. IsPressed is set from outside and switches between the Active and
 * MouseOut states. While it is true, hovering leaves the state alone. OwnerTabItem is only stored
 * here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Talvebex.UI.Controls
{
    public partial class TabButton : UserControl, ITabButton
    {
        public TabButton()
        {
            InitializeComponent();
            Boolean isMouseDown = false;
            LayoutRoot.MouseEnter += (sender, e) => { if (!IsPressed) VisualStateManager.GoToState(this, "MouseOver", true); };
            LayoutRoot.MouseLeave += (sender, e) =>
            {
                // Leaving the button drops a pending press, so pressing, moving out and releasing
                // raises no Click.
                isMouseDown = false;
                if (!IsPressed) VisualStateManager.GoToState(this, "MouseOut", true);
            };

            LayoutRoot.MouseLeftButtonDown += (sender, e) => { isMouseDown = true; };
            // Click needs both the press and the release on the root; a release with no earlier
            // press there is ignored.
            LayoutRoot.MouseLeftButtonUp += (sender, e) => { if (isMouseDown) { isMouseDown = false; OnClick(EventArgs.Empty); } };
        }

        public event EventHandler Click;

        public string Caption
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }

        private Boolean m_isPressed = false;

        public Boolean IsPressed
        {
            get { return m_isPressed; }
            set 
            { 
                if (m_isPressed != value)
                {
                    m_isPressed = value;
                    VisualStateManager.GoToState(this, value ? "Active" : "MouseOut", true);
                }
            }
        }

        private ITabItem m_ownerTabItem;

        public ITabItem OwnerTabItem
        {
            get { return m_ownerTabItem; }
            set { m_ownerTabItem = value; }
        }

        public FrameworkElement ToElement()
        {
            return this;
        }

        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null) { Click(this, e); }
        }
    }
}
