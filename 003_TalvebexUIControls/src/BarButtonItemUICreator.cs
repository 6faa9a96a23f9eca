/*
 * Turns a BarButtonItem into its visual: a caption of "-" gives a BarSeparatorItemUI, any other
 * caption a BarButtonItemUI, and any other kind of item gives null.
 */
using System.Windows.Controls;

namespace Talvebex.UI.Controls
{
    public class BarButtonItemUICreator:IBarItemUICreator
    {
        #region IBarItemUICreator 成员

        public IBarItemUI CreateBarItemUI(IBarItem data)
        {
            if (data is BarButtonItem)
            {
                BarButtonItem barButtonItem = data as BarButtonItem;
                if (barButtonItem.Caption == "-")
                    return new BarSeparatorItemUI(barButtonItem);
                else
                    return new BarButtonItemUI(barButtonItem);
            }
            else
                return null;
        }

        #endregion

        #region Singleton

        private static BarButtonItemUICreator m_instance = null;

        public static BarButtonItemUICreator Instance
        {
            get
            {
                // Made on first read and then reused; the public constructor still lets callers
                // make separate instances.
                if (m_instance == null)
                    m_instance = new BarButtonItemUICreator();
                return m_instance;
            }
        }
        public BarButtonItemUICreator() { }

        #endregion
    }
}
