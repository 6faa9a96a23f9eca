/*
 * Lazily creates one shared creator that turns a BarCheckItem into its BarCheckItemUI; any other
 * IBarItem, or null, yields null, so a caller can try several creators.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Talvebex.UI.Controls
{
	public class BarCheckItemUICreator : IBarItemUICreator
	{
		static BarCheckItemUICreator m_instance=null;
		public static BarCheckItemUICreator Instance
		{
			get
			{
				if (m_instance == null)
					m_instance = new BarCheckItemUICreator();
				return m_instance;
			}
		}

		#region IBarItemUICreator Members

		public IBarItemUI CreateBarItemUI(IBarItem data)
		{
			if (data is BarCheckItem)
				return new BarCheckItemUI(data as BarCheckItem);
			return null;
		}

		#endregion
	}

}
