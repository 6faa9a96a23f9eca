/*
 * A collapsible pane view bound to an IPaneBarItem. A press and release on the header flips the
 * item's IsExpandable flag. The item's BeforeExpand and BeforeCollapse events then turn the arrow
 * and show or hide the body, and its Visible and Caption changes are copied onto the control.
 * SetStyle paints the header and body from the shared DefaultLookAndFeel, and runs again on each
 * StyleChanged while the control is loaded.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Talvebex.UI.Controls
{
    public partial class DefaultPaneBarItemUI : UserControl,IPaneBarItemUI
    {

        /// <summary>
        /// Builds only the XAML: CurrentItem stays null, no handlers are attached and no style is
        /// applied.
        /// </summary>
        protected DefaultPaneBarItemUI()
        {
            InitializeComponent();
        }

        public DefaultPaneBarItemUI(IPaneBarItem data)
        {
            InitializeComponent();
            // With null data the control is left bare: no item, no handlers, and SetStyle is never
            // called.
            if (data != null)
            {
                this.CurrentItem = data;
                // The look-and-feel is a process-wide singleton, so this handler is attached only
                // while the pane is in the visual tree; otherwise it would keep every removed pane
                // reachable for the life of the application.
                System.EventHandler styleChanged = (sender, e) =>
                {
                    SetStyle();
                };
                this.Loaded += (sender, e) =>
                {
                    // Removing before adding keeps a control that is loaded more than once from
                    // subscribing twice; removing a handler that is not attached does nothing.
                    DefaultLookAndFeel.Instance().StyleChanged -= styleChanged;
                    DefaultLookAndFeel.Instance().StyleChanged += styleChanged;
                    // Repaints on load, because the colour may have changed while the control was
                    // out of the tree.
                    SetStyle();
                };
                this.Unloaded += (sender, e) => DefaultLookAndFeel.Instance().StyleChanged -= styleChanged;
                // Shared by the header handlers below, so a toggle needs both the press and the
                // release over the header; leaving the header in between cancels it.
                bool isMouseDown = false;

                //Grid.gHeader - MouseEnter
                this.gHeader.MouseEnter += (sender, e) =>
                {
                    VisualStateManager.GoToState(this, "MouseOver", true);

                };
                //Grid.gHeader - MouseLeave
                this.gHeader.MouseLeave += (sender, e) =>
                {
                    isMouseDown = false;
                    VisualStateManager.GoToState(this, "Normal", true);
                };
                //Grid.gHeader - MouseLeftButtonDown
                this.gHeader.MouseLeftButtonDown += (sender, e) =>
                {
                    isMouseDown = true;
                };
                //Grid.gHeader - MouseLeftButtonUp
                this.gHeader.MouseLeftButtonUp += (sender, e) =>
                {
                    if (isMouseDown)
                    {
                        isMouseDown = false;
                        // The arrow and body are not touched here; they change only through the
                        // item's BeforeExpand and BeforeCollapse handlers below.
                        this.CurrentItem.IsExpandable = !this.CurrentItem.IsExpandable;
                    }
                };
                data.BeforeCollapse += (sender, e) =>
                {
                    // Reuses an existing RotateTransform and creates one only if another transform
                    // is in place. An angle of 0 marks collapsed and 90 marks expanded.
                    if (this.path_Arrow.RenderTransform is RotateTransform) (this.path_Arrow.RenderTransform as RotateTransform).Angle = 0;
                    else
                    {
                        this.path_Arrow.RenderTransform = new RotateTransform()
                        {
                            Angle = 0
                        };
                    }
                    this.gBody.Visibility = Visibility.Collapsed;
                };
                data.BeforeExpand += (sender, e) =>
                {
                    if (this.path_Arrow.RenderTransform is RotateTransform) (this.path_Arrow.RenderTransform as RotateTransform).Angle = 90;
                    else
                    {
                        this.path_Arrow.RenderTransform = new RotateTransform()
                        {
                            Angle = 90
                        };
                    }
                    this.gBody.Visibility = Visibility.Visible;
                };
                data.VisibleChanged += (sender, e) =>
                {
                    this.Visibility = data.Visible ? Visibility.Visible : Visibility.Collapsed;
                };
                data.CaptionChanged += (sender, e) =>
                {
                    this.lblTitle.Text = data.Caption;
                };
                // Sets the initial caption, visibility, arrow angle and body state, since the item
                // handlers above fire only on later changes.
                lblTitle.Text = data.Caption;
                this.Visibility = data.Visible ? Visibility.Visible : Visibility.Collapsed;
                this.path_Arrow.RenderTransform = new RotateTransform()
                {
                    Angle = data.IsExpandable ? 90 : 0
                };
                this.gBody.Visibility = data.IsExpandable ? Visibility.Visible : Visibility.Collapsed;
                // Paints once now; the Loaded handler paints again when the control enters the
                // tree.
                SetStyle();
            }
        }

        public virtual FrameworkElement ToElement()
        {
            return this;
        }

        /// <summary>
        /// Returns the header grid from the XAML.
        /// </summary>
        public Panel GetHeaderPane()
        {
            return gHeader;
        }

        /// <summary>
        /// Returns the body grid from the XAML.
        /// </summary>
        public Panel GetBodyPane()
        {
            return gBody;
        }

        IPaneBarItem m_currentItem;

        /// <summary>
        /// The setter is protected and is called only from the data constructor.
        /// </summary>
        public virtual IPaneBarItem CurrentItem
        {
            get { return m_currentItem; }
            protected set { m_currentItem = value; }
        }

        /// <summary>
        /// Blends the default colour toward white. With the default colour (110,158,255), c2 at
        /// 0.45 gives R = 110 + 145 × 0.45 = 175.25, truncated to 175, and G = 201, with alpha 235.
        /// The header runs top to bottom through c2, c3 at 0.65 and c4. The body fades from an 85%
        /// blend to white. All brushes come from the look-and-feel caches.
        /// </summary>
        protected virtual void SetStyle()
        {
            Color c = DefaultLookAndFeel.Instance().DefaultColor;
            Color c1 = Colors.White;
            Color c2 = DefaultLookAndFeel.Instance().GetBetweenColor(c, c1, 0.45f, 235);
            Color c3 = DefaultLookAndFeel.Instance().GetBetweenColor(c, c1, 0.35f, 235);
            Color c4 = DefaultLookAndFeel.Instance().GetBetweenColor(c, c1, 0.4f, 235);
            rectMainHeader.Fill =
                DefaultLookAndFeel.Instance().GetLinearGradientBrush(new Color[] { c2, c3, c4 }, new double[] { 0, 0.65, 1 }, new Point(0.5, 0), new Point(0.5, 1));
            rectMainBg.Fill = DefaultLookAndFeel.Instance().GetSolidColorBrush(c4);
            rectBodyBg.Fill =
                DefaultLookAndFeel.Instance().GetLinearGradientBrush(DefaultLookAndFeel.Instance().GetBetweenColor(c, c1, 0.85f), c1);
        }
    }
}
