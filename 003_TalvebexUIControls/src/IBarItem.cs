/*
 * Contract for a bar item's data, with a parameterless change event.
 */
using System.Windows;

namespace Talvebex.UI.Controls
{
	public interface IBarItem
	{
		event NoArgsEventHandler MetadataChanged;

		void Refresh();
		bool Enabled { get; set; }
		bool Visible { get; set; }
		string Caption { get; set; }
		
	}
}
