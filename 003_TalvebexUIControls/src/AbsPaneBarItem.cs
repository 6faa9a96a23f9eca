/*
 * Keeps the state of a pane bar item and turns property changes into events. Setting IsExpandable,
 * Visible or Caption to a different value stores it and then raises the matching event, while
 * setting the same value raises nothing. Collapse and Expand are shortcuts that set IsExpandable,
 * so they fire BeforeCollapse or BeforeExpand only when the state actually flips. Each event goes
 * through a protected virtual On method that subclasses can override. CurrentUI is a plain slot
 * that the pane bar fills with the control it built for the item.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talvebex.UI.Controls
{
    public class AbsPaneBarItem:IPaneBarItem
    {
        protected string m_Caption;
        protected bool m_visible;

        protected bool m_IsExpandable;

        public AbsPaneBarItem()
        {
            m_visible = true;
            m_IsExpandable = true;
            m_Caption = string.Empty;
        }

        #region IPaneBarItem Members

        public event EventHandler BeforeCollapse;

        public event EventHandler BeforeExpand;

        public event EventHandler VisibleChanged;

        public event EventHandler CaptionChanged;

        public  virtual void  Collapse()
        {
            IsExpandable = false;
        }

        public  virtual void  Expand()
        {
            IsExpandable = true;
        }

        public virtual bool IsExpandable
        {
            get
            {
                return m_IsExpandable;
            }
            set
            {
                if (m_IsExpandable != value)
                {
                    m_IsExpandable = value;

                    // The new value is already stored when the event fires, so handlers of either
                    // Before event read the post-change IsExpandable.
                    if (value)
                        OnBeforeExpand(EventArgs.Empty);
                    else
                        OnBeforeCollapse(EventArgs.Empty);
                }
            }
        }

        public virtual bool Visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                if (value != m_visible)
                {
                    m_visible = value;

                    OnVisibleChanged(EventArgs.Empty);
                }
            }
        }

        public virtual string Caption
        {
            get
            {
                return m_Caption;
            }
            set
            {
                // A null caption is ignored rather than stored, so Caption stays non-null from its
                // empty-string start.
                if (value != null && m_Caption != value)
                {
                    m_Caption = value;

                    OnCaptionChanged(EventArgs.Empty);
                }

            }
        }

        public IPaneBarItemUI CurrentUI
        {
            get;
            set;
        }

        #endregion


        protected virtual void OnBeforeCollapse(EventArgs e)
        {
            if (BeforeCollapse != null)
                BeforeCollapse(this, EventArgs.Empty);
        }
        protected virtual void OnBeforeExpand(EventArgs e)
        {
            if (BeforeExpand != null)
                BeforeExpand(this, e);
        }
        protected virtual void OnVisibleChanged(EventArgs e)
        {
            if (VisibleChanged != null)
                VisibleChanged(this, e);
        }
        protected virtual void OnCaptionChanged(EventArgs e)
        {
            if (CaptionChanged != null)
                CaptionChanged(this, e);
        }
    }
}
