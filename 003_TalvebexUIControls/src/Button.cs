/*
 * Draws a clickable rounded rectangle with a centred caption and tints it by state. Every style
 * method copies MainColor and swaps in one alpha, so with the defaults the fill alpha is 180 at
 * rest, 200 under the pointer, 255 when pressed and 120 when disabled. Enabled and IsPressed
 * decide which style applies, and the mouse handlers only change the style while the button is
 * enabled and not held pressed. A click fires when the left button goes down and then up on the
 * button without the pointer leaving in between.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Talvebex.UI.Controls
{
	public class Button : ContentControl
	{
		public event System.EventHandler Click;

		public Button()
		{
			// InitUI must run first, because the MainColor setter below restyles face and text,
			// which InitUI creates.
			this.InitUI();

			// Follows global style changes only while UseLookAndFeel is true, taking whatever
			// GetBetweenColor returns for the default color, white and 0.3.
			DefaultLookAndFeel.Instance().StyleChanged += (sender,e) =>
				{  
					if (this.UseLookAndFeel)
						this.MainColor = DefaultLookAndFeel.Instance().GetBetweenColor(DefaultLookAndFeel.Instance().DefaultColor, System.Windows.Media.Colors.White, 0.3f);
				};

			// Set before MainColor so that its setter takes the enabled branch; left at the
			// default false, the first draw would use the disabled style.
			m_enabled = true;

			// The alphas come before MainColor because its setter applies one of them at once; set
			// later, the first fill would have alpha 0.
			this.NormalAlpha = 180;
			this.OverAlpha = 200;
			this.PressedAlpha = 255;
			this.DisabledAlpha = 120;
            
			this.UseLookAndFeel = true;
			this.MainColor = DefaultLookAndFeel.Instance().DefaultColor;

			// Captured by the handlers below: true only between a press that began on the button
			// and its release, and cleared when the pointer leaves, so dragging off cancels the
			// click.
			bool isMouseDown = false;

			// Hover and leave do not touch a held IsPressed state, so a toggled button stays drawn
			// pressed.
			LayoutRoot.MouseEnter += (sender,e) =>
				{
					if (!IsPressed &&  Enabled)
						SetStyleOnMouseOver();
				};
			LayoutRoot.MouseLeave += (sender, e) =>
				{
					isMouseDown = false;

					if (!IsPressed && Enabled)
						SetStyleOnNormal();
				};

			LayoutRoot.MouseLeftButtonDown += (sender,e) =>
				{
					if (Enabled && !IsPressed)
					{
						isMouseDown = true;
						SetStyleOnPressed();
					}
				};

			// Ends the press in the hover style, since the pointer is still over the button, and
			// then raises Click.
			LayoutRoot.MouseLeftButtonUp += (sender, e) =>
				{
					if (isMouseDown)
					{
						isMouseDown = false;
						this.SetStyleOnMouseOver();

						this.OnClick(System.EventArgs.Empty);
					}
				}; 

		}
		

		#region Properties

		public virtual string Caption
		{
			get { return text.Text; }
			set { text.Text = value; }
		}

		/// <summary>
		/// Toggle state: a change restyles at once, but a disabled button keeps the disabled look
		/// whatever the value.
		/// </summary>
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
					if (Enabled)
					{

						if (IsPressed)
							this.SetStyleOnPressed();
						else
							this.SetStyleOnNormal();

					}
					else
						this.SetStyleOnDisabled();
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

					if (Enabled)
					{
						if (IsPressed)
							this.SetStyleOnPressed();
						else
							this.SetStyleOnNormal();
					}
					else
						this.SetStyleOnDisabled();
				}
			}
		}        

		public virtual object Target { get; set; }

		/// <summary>
		/// Unlike Enabled and IsPressed, every set restyles even when the color is unchanged; the
		/// outline gets the color with its own alpha, not a state alpha.
		/// </summary>
		public virtual System.Windows.Media.Color MainColor
		{
			get
			{
				return m_mainColor;
			}
			set
			{
				m_mainColor = value;
				if (Enabled)
				{
					if (this.IsPressed)
						this.SetStyleOnPressed();
					else
						this.SetStyleOnNormal();
				}
				else
					this.SetStyleOnDisabled();

				face.Stroke = DefaultLookAndFeel.Instance().GetSolidColorBrush(value);
			}
		}

		public virtual bool UseLookAndFeel { get; set; }

		public virtual byte NormalAlpha { get; set; }

		public virtual byte OverAlpha { get; set; }

		public virtual byte PressedAlpha { get; set; }

		public virtual byte DisabledAlpha { get; set; }

		#endregion

		 #region Internal/Protected Methods

		virtual protected void OnClick(System.EventArgs e)
		{
			if (this.Click != null)
				this.Click(this, e);
		}

		virtual protected void InitUI()
		{
            this.face = new System.Windows.Shapes.Rectangle()
            {
                StrokeThickness = 0.5,
                RadiusX=2,
                RadiusY=2,
            };
			this.text = new System.Windows.Controls.TextBlock()
            {
                 HorizontalAlignment= System.Windows.HorizontalAlignment.Center,
                 VerticalAlignment=System.Windows.VerticalAlignment.Center,
                 Margin= new Thickness(14,3,14,3),
                 FontSize=9.5,
            };
            this.LayoutRoot = new System.Windows.Controls.Grid()
            {
                Cursor=System.Windows.Input.Cursors.Hand,
            };

			this.LayoutRoot.Children.Add(this.face);
			this.LayoutRoot.Children.Add(this.text);

			this.Content = LayoutRoot;
		}

		virtual protected void SetStyleOnNormal()
		{
			// Color is a struct, so changing c.A leaves MainColor itself untouched.
			System.Windows.Media.Color c = this.MainColor;
			c.A = this.NormalAlpha;
			this.face.Fill = DefaultLookAndFeel.Instance().GetSolidColorBrush(c);

			this.text.Foreground = DefaultLookAndFeel.Instance().GetSolidColorBrush(System.Windows.Media.Colors.White);
		}

		virtual protected void SetStyleOnMouseOver()
		{
			System.Windows.Media.Color c = this.MainColor;
			c.A = this.OverAlpha;
			this.face.Fill = DefaultLookAndFeel.Instance().GetSolidColorBrush(c);
			this.text.Foreground = DefaultLookAndFeel.Instance().GetSolidColorBrush(System.Windows.Media.Colors.White);
		}

		virtual protected void SetStyleOnPressed()
		{
			System.Windows.Media.Color c = this.MainColor;
			c.A = this.PressedAlpha;
			this.face.Fill = DefaultLookAndFeel.Instance().GetSolidColorBrush(c);
			this.text.Foreground = DefaultLookAndFeel.Instance().GetSolidColorBrush(System.Windows.Media.Colors.White);
		}

		virtual protected void SetStyleOnDisabled()
		{
			System.Windows.Media.Color c = this.MainColor;
			c.A = this.DisabledAlpha;
			this.face.Fill = DefaultLookAndFeel.Instance().GetSolidColorBrush(c);
			// Disabled captions use a fixed grey instead of white.
			this.text.Foreground = DefaultLookAndFeel.Instance().GetSolidColorBrush(System.Windows.Media.Color.FromArgb(255,187,187,187));
		}

		#endregion

		#region Fields

		protected bool m_isPressed; 
		protected bool m_enabled;

		protected System.Windows.Shapes.Rectangle face;
		protected System.Windows.Controls.TextBlock text; 

		protected System.Windows.Controls.Grid LayoutRoot;

		Color m_mainColor;

		#endregion

	}
	


}
