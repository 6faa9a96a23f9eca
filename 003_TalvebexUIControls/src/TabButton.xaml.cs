/*
 * A tab header button. The caption lives in lblText. IsPressed drives the Active and MouseOut
 * visual states, and hover shows MouseOver only while the tab is not pressed. A press and release
 * over the root raises Click. OwnerTabItem is a plain stored reference.
 */
using System;
using System.Windows.Controls;
using Talvebex.UI;
using System.Windows;

namespace Talvebex.UI.Controls
{
    public partial class TabButton : UserControl, ITabButton
    {
        /// <summary>
        /// Starts false, with no visual state applied until it changes.
        /// </summary>
        private bool m_isPressed = false;

        /// <summary>
        /// Occurs when clicked.
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// Gets or sets the caption of this.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }

        public bool IsPressed
        {
            get { return m_isPressed; }
            set
            {
                // Acts only on a real change, so setting the same value does not replay a
                // transition. Setting false goes to MouseOut even while the pointer is over the
                // tab.
                if (m_isPressed != value)
                {
                    m_isPressed = value;
                    VisualStateManager.GoToState(this, value ? "Active" : "MouseOut", true);
                }
            }
        }

        ITabItem m_ownerTabItem;

        public ITabItem OwnerTabItem
        {
            get { return m_ownerTabItem; }
            set { m_ownerTabItem = value; }
        }

        public TabButton()
        {
            InitializeComponent();
            // Shared by the handlers below, so Click fires only when both press and release land
            // on LayoutRoot; leaving the root clears it.
            bool isMouseDown = false;
            //Grid.LayoutRoot - MouseEnter
            LayoutRoot.MouseEnter += (sender, e) =>
            {
                // A pressed tab keeps its Active look while hovered.
                if (!IsPressed) VisualStateManager.GoToState(this, "MouseOver", true);
            };
            //Grid.LayoutRoot - MouseLeave
            LayoutRoot.MouseLeave += (sender, e) =>
            {
                isMouseDown = false;
                if (!IsPressed) VisualStateManager.GoToState(this, "MouseOut", true);
            };

            //Grid.LayoutRoot - MouseLeftButtonDown
            LayoutRoot.MouseLeftButtonDown += (sender, e) =>
            {
                isMouseDown = true;
            };

            //Grid.LayoutRoot - MouseLeftButtonUp
            LayoutRoot.MouseLeftButtonUp += (sender, e) =>
            {
                if (isMouseDown)
                {
                    isMouseDown = false;
                    // Raised whether or not the tab is pressed; this control never sets IsPressed
                    // itself.
                    OnClick(EventArgs.Empty);
                }
            };
        }


        public System.Windows.FrameworkElement ToElement()
        {
            return this;
        }

        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null) Click(this, e);
        }
    }
}
