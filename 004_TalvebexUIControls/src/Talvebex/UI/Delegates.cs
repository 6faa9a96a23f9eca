/*
 * Declares the parameterless delegate used by IBarItem.MetadataChanged.
 */
namespace Talvebex.UI {
    public delegate void NoArgsEventHandler();
}
