/*
 * Holds one base colour shared by the controls, per-channel colour blending, and caches of solid
 * and gradient brushes keyed by their parameters. Setting DefaultColor raises StyleChanged. The
 * constructor's own handler clears both caches before any later subscriber rebuilds its brushes.
 * One instance is made by the static constructor and returned by Instance(), though the public
 * constructor allows others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using System.Windows;

namespace Talvebex.UI
{
    public class DefaultLookAndFeel
    {
        public event EventHandler StyleChanged;

        protected Color m_defaultColor;

        public virtual Color DefaultColor
        {
            get { return m_defaultColor; }
            set
            {
                // Raises StyleChanged on every set, even when the value is unchanged.
                m_defaultColor = value; OnStyleChanged(EventArgs.Empty);
            }
        }

        protected Dictionary<string, SolidColorBrush> m_hashSolidBrush = null;

        protected Dictionary<string, LinearGradientBrush> m_hashLinearGradientBrush = null;

        public DefaultLookAndFeel()
        {
            // Opaque with red 110, green 158 and blue 255.
            m_defaultColor = Color.FromArgb(255, 110, 158, 255);
            m_hashSolidBrush = new Dictionary<string, SolidColorBrush>();
            m_hashLinearGradientBrush = new Dictionary<string, LinearGradientBrush>();
            // Subscribed first, and handlers run in the order they were added. So the caches are
            // emptied before any control's StyleChanged handler asks for new brushes; otherwise
            // the old-colour brushes would be returned.
            StyleChanged += (sender, e) =>
            {
                m_hashLinearGradientBrush.Clear();
                m_hashSolidBrush.Clear();
            };
        }

        public Color GetBetweenColor(Color startColor, Color endColor, float position)
        {
            // Uses alpha 255, fully opaque.
            return GetBetweenColor(startColor, endColor, position, 255);
        }

        /// <summary>
        /// Moves each channel from start toward end by position: 0 gives the start and 1 gives the
        /// end. Between them the value is truncated, for example 110 - (110 - 255) × 0.45 = 175.25,
        /// which becomes 175. Alpha is taken as given, not blended.
        /// </summary>
        public Color GetBetweenColor(Color startColor, Color endColor, float position, byte alpha)
        {
            byte r = (byte)(startColor.R - (startColor.R - endColor.R) * position);
            byte g = (byte)(startColor.G - (startColor.G - endColor.G) * position);
            byte b = (byte)(startColor.B - (startColor.B - endColor.B) * position);
            return Color.FromArgb(alpha, r, g, b);
        }

        public SolidColorBrush GetSolidColorBrush(Color c)
        {
            // Keyed by the colour's text form, for example #FF6E9EFF. Equal colours get the same
            // brush instance, so a change to a returned brush shows wherever it is used.
            string s = c.ToString();
            if (m_hashSolidBrush.ContainsKey(s)) return m_hashSolidBrush[s];
            SolidColorBrush brush = new SolidColorBrush(c);
            m_hashSolidBrush.Add(s, brush);
            return brush;
        }

        public LinearGradientBrush GetLinearGradientBrush(Color startColor, Color endColor)
        {
            return GetLinearGradientBrush(startColor, endColor, new Point(0.5, 0), new Point(0.5, 1), 0, 1);
        }

        public LinearGradientBrush GetLinearGradientBrush(Color startColor, Color endColor, Point startPoint, Point endPoint)
        {
            return GetLinearGradientBrush(startColor, endColor, startPoint, endPoint, 0, 1);
        }

        public LinearGradientBrush GetLinearGradientBrush(Color startColor, Color endColor, Point startPoint, Point endPoint, double startOffset, double endOffset)
        {
            // All six arguments form the key, so only identical requests share a brush.
            string key = string.Format("{0}_{1}_{2}_{3}_{4}_{5}", startColor, endColor, startOffset, endOffset, startPoint, endPoint);
            if (m_hashLinearGradientBrush.ContainsKey(key)) return m_hashLinearGradientBrush[key];
            LinearGradientBrush brush = new LinearGradientBrush()
            {
                StartPoint = startPoint,
                EndPoint = endPoint,
            };
            brush.GradientStops.Add(new GradientStop() { Color = startColor, Offset = startOffset });
            brush.GradientStops.Add(new GradientStop() { Color = endColor, Offset = endOffset });
            m_hashLinearGradientBrush.Add(key, brush);
            return brush;
        }

        public LinearGradientBrush GetLinearGradientBrush(Color[] colors, double[] offsets, Point startPoint, Point endPoint)
        {
            // Returns null when the two array lengths differ. Two-colour arrays go through the
            // two-colour overload and share its cache entries.
            if (colors.Length == offsets.Length)
            {
                int len = colors.Length;
                if (len == 2) return GetLinearGradientBrush(colors[0], colors[1], startPoint, endPoint, offsets[0], offsets[1]);
                // The key is the colour strings back to back, then each offset followed by '_',
                // then the two points.
                StringBuilder sb = new StringBuilder();
                foreach (Color c in colors)
                {
                    sb.Append(c.ToString());
                }
                foreach (double s in offsets)
                {
                    sb.Append(s.ToString());
                    sb.Append('_');
                }
                sb.Append(startPoint.ToString());
                sb.Append(endPoint.ToString());
                string key = sb.ToString();
                if (m_hashLinearGradientBrush.ContainsKey(key)) return m_hashLinearGradientBrush[key];
                LinearGradientBrush brush = new LinearGradientBrush()
                {
                    StartPoint = startPoint,
                    EndPoint = endPoint,
                };

                // Stops are added in array order; offsets are neither checked nor sorted.
                for (int i = 0; i < len; i++)
                {
                    brush.GradientStops.Add(new GradientStop() { Color = colors[i], Offset = offsets[i] });
                }
                m_hashLinearGradientBrush.Add(key, brush);
                return brush;
            }
            else return null;
        }

        protected virtual void OnStyleChanged(EventArgs e)
        {
            if (StyleChanged != null) StyleChanged(this, e);
        }

        static DefaultLookAndFeel m_instance = null;

        static DefaultLookAndFeel()
        {
            // Runs once, when the type is first used, so Instance() always returns this same
            // object.
            m_instance = new DefaultLookAndFeel();
        }

        public static DefaultLookAndFeel Instance()
        {
            return m_instance;
        }
    }
}
