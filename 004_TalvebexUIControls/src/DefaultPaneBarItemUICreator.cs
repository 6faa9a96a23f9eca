/*
 * Factory that wraps a pane bar item in a DefaultPaneBarItemUI and returns null for null data.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Talvebex.UI.Controls;

namespace Talvebex.UI.Controls
{
    public class DefaultPaneBarItemUICreator : IPaneBarItemUICreator
    {
        public IPaneBarItemUI CreateBarItemUI(IPaneBarItem data)
        {
            if (data != null)
                return new DefaultPaneBarItemUI(data);
            else
                return null;
        }

        private static DefaultPaneBarItemUICreator m_instance = null;
        /// <summary>
        /// One shared creator is built on the first read and returned on each later read. The
        /// creator keeps no per-item state.
        /// </summary>
        public static DefaultPaneBarItemUICreator Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new DefaultPaneBarItemUICreator();
                return m_instance;
            }
        }
    }
}
