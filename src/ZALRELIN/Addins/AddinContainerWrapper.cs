/*
 * Wraps an add-in top container so the GControl framework can use it as its top-level host. Nearly
 * every property and method forwards to the container, cast to whichever add-in interface covers
 * that call, so the container must implement those interfaces or the casts throw. The wrapper
 * keeps only a little state of its own: the tooltip control pair, the modal control and a cached
 * copy of a remoted font. Bounds track the container's client rectangle, and visibility and
 * enablement combine the container's state with the wrapper's own. Tooltip events first update the
 * local tooltip state and are then passed to the container if it implements
 * IAddinToolTipContainer.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using WUL.Ctrls;
using WUL.GDI;

namespace ZALRELIN.Addins
{
    public class AddinContainerWrapper : GContainerControl, IGControlTopContainer, IGraphicContextControl, IGControlContainer, IGScrollableContainer, IGControlContainerEvents, IGToolTipContainer, ICaretHostControl, IImeContext
    {
        /// <summary>
        /// Bounds start as the container's client rectangle. CreateControl runs here only if the
        /// container already reports Created; otherwise the control is not created by this
        /// constructor.
        /// </summary>
        public AddinContainerWrapper(IAddinTopContainer container)
        {
            this.container = container;
            Bounds = ((IAddinControl)container).ClientRectangle;

            if (((IAddinControl)container).Created)
                CreateControl();
        }

        /// <summary>
        /// Only the cached font copy is disposed. A font taken straight from the container is never
        /// stored in containerFont, so the container keeps ownership of it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && containerFont != null)
            {
                containerFont.Dispose();
                containerFont = null;
            }

            base.Dispose(disposing);
        }

#pragma warning disable 612, 618
        /// <summary>
        /// Returns the container's window handle instead of a handle belonging to the wrapper, so
        /// handle-based Win32 calls made through the wrapper act on the container's window.
        /// </summary>
        [Obsolete]
        public override IntPtr Handle
        {
            get
            {
                return ((IWin32Window)container).Handle;
            }
        }
#pragma warning restore 612, 618

        /// <summary>
        /// The wrapper is its own top container, so any search for the top container ends here.
        /// </summary>
        IGControlTopContainer IGControl.TopContainer { get { return this; } }

        /// <summary>
        /// Mouse capture is read from and set on the container, so capture belongs to the
        /// container's window.
        /// </summary>
        public override bool Capture
        {
            get
            {
                return ((IAddinControl)container).Capture;
            }
            set
            {
                ((IAddinControl)container).Capture = value;
            }
        }

        bool IGControlTopContainer.IsTransparencyForm { get { return container.IsTransparencyForm; } }
        public override bool Focused { get { return ((IAddinControl)container).Focused; } }
        protected override void Select(bool directed, bool forward) { ((IAddinControl)container).Select(directed, forward); }
        public override bool Focus() { return ((IAddinControl)container).Focus(); }
        public override bool CanFocus { get { return ((IAddinControl)container).CanFocus; } }

        public override bool AllowDrop
        {
            get
            {
                return ((IAddinControl)container).AllowDrop;
            }
            set
            {
                ((IAddinControl)container).AllowDrop = value;
            }
        }

#pragma warning disable 809
        /// <summary>
        /// The container has the final say. If the container is hidden, this reads false whatever
        /// the base value is. The setter writes only the base value, so setting true while the
        /// container is hidden still reads back false.
        /// </summary>
        public override bool VisibleCore
        {
            get
            {
                bool visible = ((IAddinControl)container).Visible;

                if (visible == false)
                    return false;

                return base.VisibleCore;
            }
            set
            {
                base.VisibleCore = value;
            }
        }

        /// <summary>
        /// Same rule as VisibleCore: a disabled container makes the wrapper read as disabled, and
        /// the setter changes only the base value.
        /// </summary>
        public override bool EnabledCore
        {
            get
            {
                bool enabled = ((IAddinControl)container).Enabled;

                if (enabled == false)
                    return false;

                return base.EnabledCore;
            }
            set
            {
                base.EnabledCore = value;
            }
        }
#pragma warning restore 809

        public override Color ForeColor { get { return ((IAddinControl)container).ForeColor; } }
        public override Color BackColor { get { return ((IAddinControl)container).BackColor; } }
        public override bool ShowFocusCues { get { return container.ShowFocusCues; } }
        public override bool ShowKeyboardCues { get { return container.ShowKeyboardCues; } }
        /// <summary>
        /// Thread checks use the container's ISynchronizeInvoke, so InvokeRequired is answered for
        /// the container's thread.
        /// </summary>
        public override bool InvokeRequired { get { return ((System.ComponentModel.ISynchronizeInvoke)container).InvokeRequired; } }

        /// <summary>
        /// When the container's font is a transparent remoting proxy, a local Font is built from
        /// its name, size, style, unit, charset and vertical flag, then cached. Caching avoids a
        /// cross-domain round trip on every read. A font from the same domain is returned as is.
        /// </summary>
        public override Font Font
        {
            get
            {
                Font font = containerFont;

                // If building the copy throws, this getter returns null and the next read tries
                // again. The setter writes only to the base font, so it never affects this cache.
                if (font == null)
                {
                    // A font that is not a proxy is not cached. Each read fetches it from the
                    // container again, so later changes to the container's font show through.
                    Font addinFont = ((IAddinControl)container).Font;

                    if (System.Runtime.Remoting.RemotingServices.IsTransparentProxy(addinFont))
                    {
                        try
                        {
                            containerFont = font = new Font(
                                addinFont.Name, addinFont.Size, addinFont.Style, addinFont.Unit, addinFont.GdiCharSet, addinFont.GdiVerticalFont
                            );
                        }
                        catch (Exception ex)
                        {
                            // The exception is only traced. containerFont stays null, so the next
                            // read retries the copy.
                            Trace.Write(ex.ToString());
                        }
                    }
                    else
                        font = addinFont;
                }

                return font;
            }
            set
            {
                base.Font = value;
            }
        }

        bool IControl.IsHandleCreated { get { return ((IAddinControl)container).IsHandleCreated; } }

#pragma warning disable 809
        IntPtr System.Windows.Forms.IWin32Window.Handle { get { return ((IWin32Window)container).Handle; } }
#pragma warning restore 809

        IGToolTipControl IGToolTipContainer.CurrentTipControl { get { return (currentTipControl); } set { currentTipControl = value; } }

        /// <summary>
        /// The setter casts to IFocusableGControl. A null value is accepted, but a control of
        /// another type throws InvalidCastException.
        /// </summary>
        IGControl IGControlTopContainer.ModalingControl
        {
            get
            {
                return (modalingControl);
            }
            set
            {
                modalingControl = (IFocusableGControl)value;
            }
        }

        /// <summary>
        /// The base update runs first and is then overridden, so the container's client rectangle
        /// always decides the final bounds.
        /// </summary>
        public override void UpdateBounds()
        {
            base.UpdateBounds();

            Bounds = ((IAddinControl)container).ClientRectangle;
        }

        /// <summary>
        /// Scrolling is done by the container, which owns the window whose pixels are moved.
        /// </summary>
        public override void ScrollWindow(Point offset, Rectangle scrollRect, Rectangle clipRect, Rectangle updateRect, IntPtr hrgnUpdate, ScrollWindowFlags flags)
        {
            container.ScrollWindow(offset, scrollRect, clipRect, updateRect, hrgnUpdate, flags);
        }

        /// <summary>
        /// The Graphics draws on the container's window and gives its device context back when it
        /// is disposed.
        /// </summary>
        public override Graphics CreateGraphics()
        {
            return Graphics.FromHwnd(((IWin32Window)container).Handle);
        }

        /// <summary>
        /// The DC comes from the container and must be given back through ReleaseDC below, which
        /// also goes to the container.
        /// </summary>
        IntPtr IGraphicContextControl.GetDC()
        {
            return (((IAddinDeviceContext)container).GetDC());
        }

        void IGraphicContextControl.ReleaseDC(IntPtr dc)
        {
            ((IAddinDeviceContext)container).ReleaseDC(dc);
        }

        /// <summary>
        /// The container is told first, then the modal control, but only if it is visible. The
        /// field is read once into a local so the visibility check and the call use the same
        /// instance even if the field changes.
        /// </summary>
        void IGControlTopContainer.SendCancelMode(GControl sender)
        {
            container.SendCancelModal();

            IFocusableGControl modaling = modalingControl;
            if (modaling != null && modaling.Visible)
                modaling.DoCancelMode(sender);
        }

        /// <summary>
        /// After the base raises its own Invalidated handling, the same rectangle is invalidated on
        /// the container so that the container's window actually repaints.
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);

            ((IAddinControl)container).Invalidate(e.InvalidRect);
        }

        /// <summary>
        /// The sender is not passed on. The container is notified only if it implements
        /// IAddinToolTipContainer, and it receives itself as the argument.
        /// </summary>
        void IGToolTipContainer.OnControlCloseToolTip(IGToolTipControl sender)
        {
            IAddinToolTipContainer toolTipContainer = container as IAddinToolTipContainer;
            if (toolTipContainer != null)
                toolTipContainer.OnControlCloseToolTip((IAddinControl)container);
        }

        void IGToolTipContainer.OnToolTipChanged(IGToolTipControl sender)
        {
            IAddinToolTipContainer toolTipContainer = container as IAddinToolTipContainer;
            if (toolTipContainer != null)
                toolTipContainer.OnToolTipChanged((IAddinControl)container);
        }

        /// <summary>
        /// The current tooltip control changes only while showToolTips is true. The container is
        /// notified of the enter either way.
        /// </summary>
        void IGToolTipContainer.OnControlMouseEnter(IGToolTipControl enterControl)
        {
            if (currentTipControl != enterControl)
            {
                if (showToolTips == true)
                    currentTipControl = enterControl;
            }

            IAddinToolTipContainer toolTipContainer = container as IAddinToolTipContainer;
            if (toolTipContainer != null)
                toolTipContainer.OnControlMouseEnter((IAddinControl)container);
        }

        /// <summary>
        /// Tooltip state is cleared when the leaving control is the current one, is null, or has
        /// the current one as a descendant. ToolTipClosed is raised only when the cleared control
        /// is also tipingControl. After that, the nearest hot control from the leaving control
        /// upward becomes current. For example, leaving a non-hot child of a hot panel makes the
        /// panel current.
        /// </summary>
        void IGToolTipContainer.OnControlMouseLeave(IGToolTipControl leaveControl)
        {
            // This local shadows the field so the previous value is still available after the
            // field is cleared below.
            IGToolTipControl currentTipControl = this.currentTipControl;

            if (leaveControl == currentTipControl || leaveControl == null || leaveControl.IsDescendant(currentTipControl))
            {
                tipCursorRect = Rectangle.Empty;
                this.currentTipControl = null;

                if (currentTipControl != null && tipingControl == currentTipControl)
                {
                    tipingControl = null;
                    currentTipControl.InvokeToolTipClosed(EventArgs.Empty);
                }
            }

            IGToolTipControl parentHotControl = FindParentHotControl(leaveControl);
            if (parentHotControl != null)
                this.currentTipControl = parentHotControl;

            IAddinToolTipContainer toolTipContainer = container as IAddinToolTipContainer;
            if (toolTipContainer != null)
                toolTipContainer.OnControlMouseLeave((IAddinControl)container);
        }

        /// <summary>
        /// Starts with the control itself and walks up Parent. It returns the first control whose
        /// Hot is true, or null when the chain ends or a parent is not an IGToolTipControl.
        /// </summary>
        private IGToolTipControl FindParentHotControl(IGToolTipControl control)
        {
            while (control != null)
            {
                if (control.Hot == true)
                    break;

                control = control.Parent as IGToolTipControl;
            }

            return (control);
        }

        public override Point PointToClient(Point pt)
        {
            return ((IAddinControl)container).PointToClient(pt);
        }

        public override Point PointToScreen(Point pt)
        {
            return ((IAddinControl)container).PointToScreen(pt);
        }

        public override Point ClientToWindow(Point pt)
        {
            return ((IAddinControl)container).ClientToWindow(pt);
        }

        public override Point WindowToClient(Point pt)
        {
            return ((IAddinControl)container).WindowToClient(pt);
        }

        /// <summary>
        /// Only the location is converted through the container; the width and height are returned
        /// unchanged. RectangleToScreen below works the same way.
        /// </summary>
        public override Rectangle RectangleToClient(Rectangle rect)
        {
            rect.Location = ((IAddinControl)container).PointToClient(rect.Location);
            return (rect);
        }

        public override Rectangle RectangleToScreen(Rectangle rect)
        {
            rect.Location = ((IAddinControl)container).PointToScreen(rect.Location);
            return (rect);
        }

        /// <summary>
        /// The control argument is not passed on. The caret is created on, moved on and shown by
        /// the container.
        /// </summary>
        public bool CreateCaret(IControl control, IntPtr hbmp, Size caretSize)
        {
            return ((IAddinCaretHostControl)container).CreateCaret(hbmp, caretSize);
        }

        public bool SetCaretPos(IControl control, Point pt)
        {
            return ((IAddinCaretHostControl)container).SetCaretPos(pt);
        }

        public bool ShowCaret(IControl control, bool fShow)
        {
            return ((IAddinCaretHostControl)container).ShowCaret(fShow);
        }

        /// <summary>
        /// IME queries and settings all go to the container's IAddinImeContext, so the IME context
        /// is the container's.
        /// </summary>
        public ImeMode GetImeMode()
        {
            return ((IAddinImeContext)container).GetImeMode();
        }

        Control IGControlTopContainer.FindControl()
        {
            return container.FindControl();
        }

        Form IGControlTopContainer.FindForm()
        {
            return container.FindForm();
        }

        public IntPtr HIMC { get { return ((IAddinImeContext)container).HIMC; } }
        public void InitImeContext() { ((IAddinImeContext)container).InitImeContext(); }
        public void SetImeStatus(ImeMode imeMode) { ((IAddinImeContext)container).SetImeStatus(imeMode); }
        public void SetOpenStatus(bool open) { ((IAddinImeContext)container).SetOpenStatus(open); }

        /// <summary>
        /// Unlike most members, the auto-scale values come from the wrapper's own base properties
        /// and not from the container.
        /// </summary>
        SizeF IGControlTopContainer.CurrentAutoScaleDimensions { get { return (CurrentAutoScaleDimensions); } }
        SizeF IGControlTopContainer.AutoScaleDimensions { get { return (AutoScaleDimensions); } set { AutoScaleDimensions = value; } }
        AutoScaleMode IGControlTopContainer.AutoScaleMode
        {
            get
            {
                return (AutoScaleMode);
            }
            set
            {
                AutoScaleMode = value;
            }
        }

        WindowsGraphics IGraphicContextControl.CreateWinGraphics()
        {
            return (CreateWinGraphics());
        }

        /// <summary>
        /// Assigned once in the constructor. Every forwarded call goes through this reference.
        /// </summary>
        IAddinTopContainer container;
        /// <summary>
        /// The control whose tooltip is treated as shown. When the mouse leaves it, the field is
        /// cleared and that control's ToolTipClosed event is raised.
        /// </summary>
        IGToolTipControl tipingControl;
        IGToolTipControl currentTipControl;
        IFocusableGControl modalingControl;

        Rectangle tipCursorRect;
        /// <summary>
        /// A local copy of a remoted container font. The wrapper owns it and releases it in
        /// Dispose.
        /// </summary>
        Font containerFont;

        /// <summary>
        /// Controls whether entering a control may make it the current tooltip control.
        /// </summary>
        bool showToolTips = true;
    }
}
