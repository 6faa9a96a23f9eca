/*
 * Default collapsible view for a pane bar item: a header with a title and an arrow, and a body
 * panel. Clicking the header flips the item's IsExpandable. The view itself changes only when the
 * item raises BeforeExpand or BeforeCollapse, which rotate the arrow and show or hide the body.
 * Title and visibility also follow the item's change events.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Talvebex.UI.Controls;

namespace Talvebex.UI.Controls
{
    public partial class DefaultPaneBarItemUI : UserControl, IPaneBarItemUI
    {
        protected DefaultPaneBarItemUI()
        {
        }

        public DefaultPaneBarItemUI(IPaneBarItem data)
        {
            InitializeComponent();
            // With null data only the layout is built; no handlers are attached and CurrentItem
            // stays null.
            if (data != null)
            {
                CurrentItem = data;
                
                bool isMouseDown = false;

                //header
                gHeader.MouseEnter += (sender, e) =>
                {
                    VisualStateManager.GoToState(this, "MouseOver", true);
                };
                gHeader.MouseLeave += (sender, e) =>
                {
                    isMouseDown = false;
                    VisualStateManager.GoToState(this, "Normal", true);
                };
                gHeader.MouseLeftButtonDown += (sender, e) =>
                {
                    isMouseDown = true;
                };
                // A click is a press and release on the header without leaving it in between;
                // MouseLeave clears the flag.
                gHeader.MouseLeftButtonUp += (sender, e) =>
                {
                    if (isMouseDown)
                    {
                        isMouseDown = false;
                        this.CurrentItem.IsExpandable = !this.CurrentItem.IsExpandable;
                    }
                };

                data.BeforeCollapse += (sender, e) =>
                {
                    path_Arrow.RenderTransform = new RotateTransform() { Angle = 0 };
                    gBody.Visibility = Visibility.Collapsed;
                };
                data.BeforeExpand += (sender, e) =>
                {
                    path_Arrow.RenderTransform = new RotateTransform() { Angle = 90 };
                    gBody.Visibility = Visibility.Visible;
                };
                data.VisibleChanged += (sender, e) =>
                {
                    Visibility = data.Visible ? Visibility.Visible : Visibility.Collapsed;
                };
                data.CaptionChanged += (sender, e) =>
                {
                    lblTitle.Text = data.Caption;
                };

                // Applies the item's current state once, because the handlers above react only to
                // later changes. Expanded means the arrow is rotated 90 degrees and the body is
                // visible; otherwise the arrow is at 0 degrees and the body is collapsed.
                lblTitle.Text = data.Caption;
                Visibility = data.Visible ? Visibility.Visible : Visibility.Collapsed;
                path_Arrow.RenderTransform = new RotateTransform() { Angle = data.IsExpandable ? 90 : 0 };
                gBody.Visibility = data.IsExpandable ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public virtual FrameworkElement ToElement()
        {
            return this;
        }

        /// <summary>
        /// Header and body panels are exposed so that callers can add their own elements into them.
        /// </summary>
        public Panel GetHeaderPane()
        {
            return gHeader;
        }

        public Panel GetBodyPane()
        {
            return gBody;
        }


        #region IPaneBarItemUI 成员

        public virtual IPaneBarItem CurrentItem
        {
           get;
           protected set;
        }

        #endregion
    }
}
