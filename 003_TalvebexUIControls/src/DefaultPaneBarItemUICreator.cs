/*
 * Builds a DefaultPaneBarItemUI for a pane item, or returns null for null input. The creator is
 * exposed as a single shared instance.
 */
using System.Windows.Controls;

namespace Talvebex.UI.Controls
{
    public class DefaultPaneBarItemUICreator : IPaneBarItemUICreator
    {
        public IPaneBarItemUI CreateBarItemUI(IPaneBarItem data)
        {
            if (data != null) return new DefaultPaneBarItemUI(data);
            return null;
        }

        static DefaultPaneBarItemUICreator m_instance = null;

        public static DefaultPaneBarItemUICreator Instance
        {
            get
            {
                // Created on the first read and reused after that.
                if (m_instance == null) m_instance = new DefaultPaneBarItemUICreator();
                return m_instance;
            }
        }
    }
}
