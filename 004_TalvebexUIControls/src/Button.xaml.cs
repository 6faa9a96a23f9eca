/*
 * Clickable user control that drives its look through visual states and raises Click. Mouse events
 * on the root track hover and a press. IsPressed is a separate latched state, and while it is set,
 * hover and press feedback are suppressed. Enabled and IsPressed together pick the resting state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Talvebex.UI.Controls
{
    public partial class Button : UserControl
    {
        #region Event
        public event EventHandler Click;
        #endregion
        #region Member Variable
        protected bool m_isPressed;
        protected bool m_enabled;
        #endregion

        public Button()
        {
            InitializeComponent();
            m_enabled = true;
            // Shared by the handlers below. A press on this control sets it and leaving the
            // control clears it, so a release counts as a click only if the press started here and
            // the pointer stayed inside.
            bool isMouseDown = false;
            this.LayoutRoot.MouseEnter += (sender, e) =>
            {
                if (!this.IsPressed && this.Enabled)
                    VisualStateManager.GoToState(this, "MouseOver", true);
            };
            this.LayoutRoot.MouseLeave += (sender, e) =>
            {
                isMouseDown = false;
                if (!this.IsPressed && this.Enabled)
                    VisualStateManager.GoToState(this, "MouseOut", true);
            };
            this.LayoutRoot.MouseLeftButtonDown += (sender, e) =>
            {
                if (this.Enabled && !this.IsPressed)
                {
                    isMouseDown = true;
                    VisualStateManager.GoToState(this, "Pressed", true);
                }
            };
            // Click needs isMouseDown, which the down handler sets only while the button is
            // enabled and not latched.
            this.LayoutRoot.MouseLeftButtonUp += (sender, e) =>
            {
                if (isMouseDown)
                {
                    isMouseDown = false;
                    VisualStateManager.GoToState(this, "MouseOver", true);
                    this.OnClick(EventArgs.Empty);
                }
            };
        }

        #region Methods
        public virtual string Text
        {
            get
            {
                return this.textBlock.Text;
            }
            set
            {
                this.textBlock.Text = value;
            }
        }

        public virtual bool IsPressed
        {
            get
            {
                return m_isPressed;
            }
            set
            {
                if (value != m_isPressed)
                {
                    m_isPressed = value;
                    // Example: setting true on an enabled button gives Pressed and false gives
                    // MouseOut; a disabled button stays Disabled either way.
                    VisualStateManager.GoToState(this, this.Enabled ? (value ? "Pressed" : "MouseOut") : "Disabled", true);
                }
            }
        }

        public virtual bool Enabled
        {
            get
            {
                return m_enabled;
            }
            set
            {
                if (value != m_enabled)
                {
                    m_enabled = value;
                    // Re-enabling restores Pressed if the latch is set, and MouseOut otherwise.
                    VisualStateManager.GoToState(this, value ? ( this.IsPressed ? "Pressed" : "MouseOut") : "Disabled", true);
                }
            }
        }

        public virtual object Target
        { get; set; }

        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null)
                Click(this, e);
        }
        #endregion
    }
}
