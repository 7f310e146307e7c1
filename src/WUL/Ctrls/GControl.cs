using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WUL.Ctrls
{
    /// <summary>
    /// A windowless control. It keeps its bounds, visibility, enabled state and font; what needs
    /// a window (handle, focus, capture, coordinates, drawing) is left to the derived class.
    /// </summary>
    public abstract class GControl : Component
    {
        public Rectangle Bounds { get; set; }

        /// <summary>True once CreateControl has been called.</summary>
        public bool Created { get; private set; }

        public void CreateControl()
        {
            Created = true;
        }

        /// <summary>The control's own visibility; true at first.</summary>
        public virtual bool VisibleCore
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        /// <summary>The control's own enabled state; true at first.</summary>
        public virtual bool EnabledCore
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        public virtual Font Font
        {
            get
            {
                return font;
            }
            set
            {
                font = value;
            }
        }

        /// <summary>Recalculates the bounds; the base keeps them as they are.</summary>
        public virtual void UpdateBounds()
        {
        }

        /// <summary>Marks the rectangle, in client coordinates, to be drawn again.</summary>
        public void Invalidate(Rectangle rc)
        {
            OnInvalidated(new InvalidateEventArgs(rc));
        }

        protected virtual void OnInvalidated(InvalidateEventArgs e)
        {
        }

        [Obsolete]
        public abstract IntPtr Handle { get; }
        public abstract bool Capture { get; set; }
        public abstract bool Focused { get; }
        protected abstract void Select(bool directed, bool forward);
        public abstract bool Focus();
        public abstract bool CanFocus { get; }
        public abstract bool AllowDrop { get; set; }
        public abstract Color ForeColor { get; }
        public abstract Color BackColor { get; }
        public abstract bool ShowFocusCues { get; }
        public abstract bool ShowKeyboardCues { get; }
        public abstract bool InvokeRequired { get; }
        public abstract void ScrollWindow(Point offset, Rectangle scrollRect, Rectangle clipRect, Rectangle updateRect, IntPtr hrgnUpdate, ScrollWindowFlags flags);
        public abstract Graphics CreateGraphics();
        public abstract Point PointToClient(Point pt);
        public abstract Point PointToScreen(Point pt);
        public abstract Point ClientToWindow(Point pt);
        public abstract Point WindowToClient(Point pt);
        public abstract Rectangle RectangleToClient(Rectangle rect);
        public abstract Rectangle RectangleToScreen(Rectangle rect);

        bool visible = true;
        bool enabled = true;
        Font font;
    }
}
