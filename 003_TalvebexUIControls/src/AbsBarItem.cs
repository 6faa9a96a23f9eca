/*
 * Base bar item whose Enabled, Visible and Caption are plain stored values; a new item starts
 * enabled, visible and with an empty caption. Setting them raises nothing: MetadataChanged
 * listeners hear only when Refresh is called, so callers set the properties first and then call
 * Refresh.
 */
namespace Talvebex.UI.Controls
{
    public abstract class AbsBarItem : IBarItem
    {
         private NoArgsEventHandler MetadataChangedHandler = null; 

            #region IBarItem Members

        public event NoArgsEventHandler MetadataChanged
		{
            add
            {
                MetadataChangedHandler += value;
            }
			remove
			{
                MetadataChangedHandler -= value;
			}

		}  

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

        #endregion

        #region IBarItem Members


        public void Refresh()
        {
            // Listeners run synchronously in subscription order; with none attached the call does
            // nothing.
            if(MetadataChangedHandler!=null)
                MetadataChangedHandler();
        }

        #endregion

        public AbsBarItem()
        {
            Enabled = true;
            Visible = true;

            Caption = string.Empty;
        }
    }
}
