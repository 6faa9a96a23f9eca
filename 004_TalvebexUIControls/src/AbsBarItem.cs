/*
 * Base for bar items: it holds Enabled, Visible and Caption, which start as true, true and empty.
 * Setting them raises nothing here. A caller changes them and then calls Refresh, which raises
 * MetadataChanged so that listening views re-read the item.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Talvebex.UI.Controls
{
    public abstract class AbsBarItem : IBarItem
    {
        public AbsBarItem()
        {
            Enabled = true;
            Visible = true;
            Caption = string.Empty;
        }
        #region IBarItem 成员

        public event NoArgsEventHandler MetadataChanged;

        public virtual bool Enabled
        {
            get;
            set;
        }

        public virtual bool Visible
        {
            get;
            set;
        }

        public virtual string Caption
        {
            get;
            set;
        }

        public void Refresh()
        {
            if (MetadataChanged != null)
                MetadataChanged();
        }

        #endregion
    }
}
