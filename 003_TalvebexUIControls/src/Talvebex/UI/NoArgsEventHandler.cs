/*
 * Delegate type for events that pass no sender or arguments.
 */
namespace Talvebex.UI
{
	public delegate void NoArgsEventHandler();
}
