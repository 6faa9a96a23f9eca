/*
 * Holds the state of a pane bar item: whether it is expanded, whether it is visible, and its
 * caption. A property setter raises its event only when the value actually changes. Expand and
 * Collapse only set IsExpandable, so the expand and collapse events come from that setter.
 * Subclasses can override the properties or the On methods, and the protected fields hold the
 * stored values. CurrentUI is filled in by DefaultPaneBar once an element has been made for the
 * item.
 */
using System;

namespace Talvebex.UI.Controls
{
    /// <summary>
    /// 为<see cref="IPaneBarItem"/>提供部分默认实现
    /// </summary>
    public class AbsPaneBarItem : IPaneBarItem
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public AbsPaneBarItem()
        {
            // A new item starts visible, expanded and with an empty caption. The Caption setter
            // drops null, so the caption stays non-null unless a subclass writes m_Caption
            // directly.
            m_visible = true;
            m_IsExpandable = true;
            m_Caption = string.Empty;
        }

        public event EventHandler BeforeCollapse;

        public event EventHandler BeforeExpand;

        public event EventHandler VisibleChanged;

        public event EventHandler CaptionChanged;

        /// <summary>
        /// Calling this on an item that is already collapsed changes nothing and raises no event.
        /// </summary>
        public virtual void Collapse()
        {
            this.IsExpandable = false;
        }

        public virtual void Expand()
        {
            this.IsExpandable = true;
        }

        protected bool m_IsExpandable;

        public virtual bool IsExpandable
        {
            get { return m_IsExpandable; }
            set
            {
                // The value is stored before the event is raised, so BeforeExpand and
                // BeforeCollapse handlers already read the new state. Setting the same value
                // raises nothing.
                if (m_IsExpandable != value)
                {
                    m_IsExpandable = value;
                    if (value)
                    {
                        OnBeforeExpand(EventArgs.Empty);
                    }
                    else
                    {
                        OnBeforeCollapse(EventArgs.Empty);
                    }
                }
            }
        }

        protected bool m_visible;

        public virtual bool Visible
        {
            get { return m_visible; }
            set
            {
                if (value != m_visible)
                {
                    m_visible = value;
                    this.OnVisibleChanged(EventArgs.Empty);
                }
            }
        }

        protected string m_Caption;

        public virtual string Caption
        {
            get { return m_Caption; }
            set
            {
                // Null is ignored and an equal string raises no CaptionChanged.
                if (null != value && m_Caption != value)
                {
                    m_Caption = value;
                    OnCaptionChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Set by DefaultPaneBar.AddPaneBarItem to the element made for this item. RemoveBarItem
        /// reads it to take that element off the panel.
        /// </summary>
        public IPaneBarItemUI CurrentUI
        {
            get;
            set;
        }

        protected virtual void OnBeforeCollapse(EventArgs e)
        {
            if (this.BeforeCollapse != null) this.BeforeCollapse(this, EventArgs.Empty);
        }

        protected virtual void OnBeforeExpand(EventArgs e)
        {
            if (this.BeforeExpand != null) this.BeforeExpand(this, e);
        }

        protected virtual void OnVisibleChanged(EventArgs e)
        {
            if (this.VisibleChanged != null) this.VisibleChanged(this, e);
        }

        protected virtual void OnCaptionChanged(EventArgs e)
        {
            if (this.CaptionChanged != null) this.CaptionChanged(this, e);
        }
    }
}
