/*
 * A shared, lazily created factory that wraps a BarCheckItem in a BarCheckItemUI and returns null
 * for any other bar item.
 */
using System.Windows;

namespace Talvebex.UI.Controls {
    public class BarCheckItemUICreator : IBarItemUICreator {
        private static BarCheckItemUICreator m_instance = null;
        public static BarCheckItemUICreator Instance {
            get {
                if( m_instance == null ) m_instance = new BarCheckItemUICreator();
                return m_instance;
            }
        }
        #region IBarItemUICreator 成员

        public IBarItemUI CreateBarItemUI( IBarItem data ) {
            // Null data fails the is test, so it also returns null.
            if( data is BarCheckItem ) return new BarCheckItemUI( data as BarCheckItem );
            else return null;
        }

        #endregion
    }
}
