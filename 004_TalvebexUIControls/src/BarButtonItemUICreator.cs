/*
 * Builds the visual for a BarButtonItem through one lazily created shared instance. A caption of
 * exactly "-" yields a separator UI, any other caption a button UI, and data that is not a
 * BarButtonItem yields null.
 */
using System.Windows;
using System.Windows.Controls;

namespace Talvebex.UI.Controls {
    public class BarButtonItemUICreator : IBarItemUICreator {
        private static BarButtonItemUICreator m_instance = null;
        public static BarButtonItemUICreator Instance {
            get {
                if( m_instance == null ) m_instance = new BarButtonItemUICreator();
                return m_instance;
            }
        }

        #region IBarItemUICreator 成员

        public IBarItemUI CreateBarItemUI( IBarItem data ) {
            if( data is BarButtonItem ) {
                BarButtonItem btnData = data as BarButtonItem;

                // The comparison is exact, so "--" or " -" still gives a button.
                if( btnData.Caption == "-" ) return new BarSeparatorItemUI( btnData );
                else return new BarButtonItemUI( btnData );
            } else return null;
        }

        #endregion
    }
}
