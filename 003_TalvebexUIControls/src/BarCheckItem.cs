/*
 * Maps this type's full name to the check-item UI creator on first use.
 */
namespace Talvebex.UI.Controls
{
    public class BarCheckItem:AbsBarItem
    {
        static BarCheckItem()
        {
            BarItemUICreatorHelper.RegisterBarItemUICreator(typeof(BarCheckItem).ToString(), BarCheckItemUICreator.Instance);
        }




    }
}
