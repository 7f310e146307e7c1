/*
 * Tests that AddinContainerWrapper carries state and calls through to its host control. Host is a
 * UserControl that implements every add-in host interface and records each call in Calls. Part is
 * a windowless control whose Owner links form a parent chain. Each test puts one Host on a shown
 * form, builds a wrapper around it, and checks Host's properties and call log after using the
 * wrapper. Dispose disposes the form, and the Host with it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WUL.Ctrls;
using WUL.GDI;
using Xunit;

namespace ZALRELIN.Addins.Tests
{
    /// <summary>A host control: UserControl gives most of it, the rest is logged.</summary>
    public class Host : UserControl, IAddinTopContainer, IAddinControl, IAddinDeviceContext, IAddinCaretHostControl, IAddinImeContext, IAddinToolTipContainer
    {
        /// <summary>
        /// Holds calls in the order received. Tests compare the whole list, so they clear it before
        /// the steps they check.
        /// </summary>
        public readonly List<string> Calls = new List<string>();

        public Host()
        {
            // Logs the rectangle in the Rectangle.ToString form, such as "Invalidated
            // {X=1,Y=2,Width=3,Height=4}".
            Invalidated += (sender, e) => Calls.Add("Invalidated " + e.InvalidRect);
        }

        /// <summary>
        /// Returns true so that the caret methods report success while they log.
        /// </summary>
        bool Log(string call) { Calls.Add(call); return true; }

        bool IAddinTopContainer.IsTransparencyForm { get { return false; } }
        bool IAddinTopContainer.ShowFocusCues { get { return ShowFocusCues; } }
        bool IAddinTopContainer.ShowKeyboardCues { get { return ShowKeyboardCues; } }
        void IAddinTopContainer.ScrollWindow(Point offset, Rectangle scrollRect, Rectangle clipRect, Rectangle updateRect, IntPtr hrgnUpdate, ScrollWindowFlags flags) { }
        void IAddinTopContainer.SendCancelModal() { Log("SendCancelModal"); }
        Control IAddinTopContainer.FindControl() { return this; }
        void IAddinControl.Select(bool directed, bool forward) { Select(directed, forward); }
        /// <summary>
        /// Client and window coordinates are the same in this host.
        /// </summary>
        Point IAddinControl.ClientToWindow(Point pt) { return pt; }
        Point IAddinControl.WindowToClient(Point pt) { return pt; }
        /// <summary>
        /// Returns a fixed 42 so a test can see that exact handle come back through ReleaseDC.
        /// </summary>
        IntPtr IAddinDeviceContext.GetDC() { Log("GetDC"); return new IntPtr(42); }
        void IAddinDeviceContext.ReleaseDC(IntPtr dc) { Log("ReleaseDC " + dc); }
        public bool CreateCaret(IntPtr hbmp, Size caretSize) { return Log("CreateCaret " + caretSize); }
        public bool SetCaretPos(Point pt) { return Log("SetCaretPos " + pt); }
        public bool ShowCaret(bool fShow) { return Log("ShowCaret " + fShow); }
        /// <summary>
        /// The fixed values here and in GetImeMode are read back by the input test.
        /// </summary>
        public IntPtr HIMC { get { return new IntPtr(7); } }
        public ImeMode GetImeMode() { return ImeMode.Hiragana; }
        public void InitImeContext() { Log("InitImeContext"); }
        public void SetImeStatus(ImeMode imeMode) { Log("SetImeStatus " + imeMode); }
        public void SetOpenStatus(bool open) { Log("SetOpenStatus " + open); }
        public void OnControlCloseToolTip(IAddinControl sender) { Log("CloseToolTip"); }
        public void OnToolTipChanged(IAddinControl sender) { Log("ToolTipChanged"); }
        public void OnControlMouseEnter(IAddinControl sender) { Log("MouseEnter"); }
        public void OnControlMouseLeave(IAddinControl sender) { Log("MouseLeave"); }
    }

    /// <summary>An add-in's windowless control inside the wrapper.</summary>
    public class Part : IFocusableGControl, IGToolTipControl, IGControlContainer
    {
        public bool Visible { get; set; }
        public bool Hot { get; set; }
        /// <summary>
        /// Parent is this Owner, so a chain of Owners stands for nesting.
        /// </summary>
        public Part Owner { get; set; }
        public int Cancels { get; private set; }

        public IGControlContainer Parent { get { return Owner; } }
        public IntPtr Handle { get { return IntPtr.Zero; } }
        public bool IsHandleCreated { get { return false; } }
        public IGControlTopContainer TopContainer { get { return null; } }
        /// <summary>
        /// Counts calls and ignores sender, so a test can see whether the cancel reached this part.
        /// </summary>
        public void DoCancelMode(GControl sender) { Cancels++; }
        public void InvokeToolTipClosed(EventArgs e) { }

        public bool IsDescendant(IGToolTipControl control)
        {
            // The walk starts at control's Owner, so a part is not its own descendant, and a null
            // or non-Part control gives false. If inner.Owner is outer, outer.IsDescendant(inner)
            // is true, while inner.IsDescendant(outer) is false.
            for (Part part = (control as Part)?.Owner; part != null; part = part.Owner)
            {
                if (part == this)
                    return true;
            }
            return false;
        }
    }

    public class AddinContainerWrapperTests : IDisposable
    {
        readonly Form form = new Form();
        /// <summary>
        /// The known size and colours give fixed values for the Bounds and colour asserts.
        /// </summary>
        readonly Host host = new Host { Size = new Size(120, 80), ForeColor = Color.Red, BackColor = Color.Blue };
        readonly AddinContainerWrapper wrapper;

        public AddinContainerWrapperTests()
        {
            // The host goes on a shown form before the wrapper is built, so its handle exists and
            // the wrapper reports Created.
            form.Controls.Add(host);
            form.Show();
            wrapper = new AddinContainerWrapper(host);
        }

        public void Dispose()
        {
            form.Dispose();
        }

        [Fact]
        public void FollowsTheHostsBoundsCreationStateAndColours()
        {
            Assert.True(wrapper.Created);
            // A Host that was never shown gives a wrapper that is not Created.
            Assert.False(new AddinContainerWrapper(new Host()).Created);
            Assert.Equal(new Rectangle(0, 0, 120, 80), wrapper.Bounds);
            host.Size = new Size(200, 100);
            // After the resize, UpdateBounds is called before Bounds is read again.
            wrapper.UpdateBounds();
            Assert.Equal(new Rectangle(0, 0, 200, 100), wrapper.Bounds);
            Assert.Equal(Color.Red, wrapper.ForeColor);
            Assert.Equal(Color.Blue, wrapper.BackColor);
            Assert.Same(host.Font, wrapper.Font);

            Assert.True(wrapper.VisibleCore && wrapper.EnabledCore);
            host.Visible = false;
            host.Enabled = false;
            // Turning either host flag off makes the matching wrapper value false.
            Assert.False(wrapper.VisibleCore || wrapper.EnabledCore);
            host.Visible = true;
            host.Enabled = true;
            // With the host on again, the wrapper's own false values still make both read false.
            wrapper.VisibleCore = false;
            wrapper.EnabledCore = false;
            Assert.False(wrapper.VisibleCore || wrapper.EnabledCore);
        }

        [Fact]
        public void InputReachesTheHost()
        {
            wrapper.Capture = true;
            Assert.True(host.Capture);
            wrapper.AllowDrop = true;
            Assert.True(host.AllowDrop);
            Assert.True(wrapper.Focus());
            Assert.True(host.Focused && wrapper.Focused);

            // These caret calls pass a null control, and the host logs the size and position it
            // receives.
            wrapper.CreateCaret(null, IntPtr.Zero, new Size(1, 12));
            wrapper.SetCaretPos(null, new Point(3, 4));
            wrapper.ShowCaret(null, true);
            wrapper.InitImeContext();
            wrapper.SetImeStatus(ImeMode.Katakana);
            wrapper.SetOpenStatus(true);
            Assert.Equal(ImeMode.Hiragana, wrapper.GetImeMode());
            Assert.Equal(new IntPtr(7), wrapper.HIMC);

            IGControlTopContainer top = wrapper;
            Part modaling = new Part { Visible = true };
            top.ModalingControl = modaling;
            // The modal part is visible, so its DoCancelMode runs once.
            top.SendCancelMode(null);
            modaling.Visible = false;
            // The part is now hidden, so its count stays at 1. Both calls still reach the host,
            // which is why SendCancelModal appears twice in the expected list.
            top.SendCancelMode(null);
            Assert.Equal(1, modaling.Cancels);

            Assert.Equal(new[] { "CreateCaret {Width=1, Height=12}", "SetCaretPos {X=3,Y=4}", "ShowCaret True", "InitImeContext",
                "SetImeStatus Katakana", "SetOpenStatus True", "SendCancelModal", "SendCancelModal" }, host.Calls);
        }

        [Fact]
        public void DrawingReachesTheHost()
        {
            host.Calls.Clear();
            // Exactly one invalidation reaches the host, with the same rectangle.
            wrapper.Invalidate(new Rectangle(1, 2, 3, 4));
            Assert.Equal("Invalidated {X=1,Y=2,Width=3,Height=4}", Assert.Single(host.Calls));

            // Only the location is converted, through the host's PointToClient, and the size is
            // kept.
            Rectangle rect = wrapper.RectangleToClient(new Rectangle(10, 20, 50, 30));
            Assert.Equal(host.PointToClient(new Point(10, 20)), rect.Location);
            Assert.Equal(new Size(50, 30), rect.Size);

            host.Calls.Clear();
            // The DC is taken once when created and given back with handle 42 on dispose.
            using (WindowsGraphics graphics = ((IGraphicContextControl)wrapper).CreateWinGraphics())
            {
                Assert.Equal(new IntPtr(42), graphics.Hdc);
                Assert.Equal(new[] { "GetDC" }, host.Calls);
            }
            Assert.Equal(new[] { "GetDC", "ReleaseDC 42" }, host.Calls);

            host.Calls.Clear();
            using (Graphics graphics = wrapper.CreateGraphics())
            {
                graphics.FillRectangle(Brushes.Black, 0, 0, 1, 1);
            }
            // Each GetDC is matched by a ReleaseDC. Both counts may be zero.
            Assert.Equal(host.Calls.Count(call => call == "GetDC"), host.Calls.Count(call => call.StartsWith("ReleaseDC")));
        }

        [Fact]
        public void ToolTipFollowsTheMouseAndTheHostHearsEachCall()
        {
            IGToolTipContainer tips = wrapper;
            Part outer = new Part();
            Part inner = new Part { Owner = outer };

            tips.OnControlMouseEnter(inner);
            Assert.Same(inner, tips.CurrentTipControl);
            // Leaving a part unrelated to inner keeps inner as the current tip control.
            tips.OnControlMouseLeave(new Part());
            Assert.Same(inner, tips.CurrentTipControl);
            // Leaving outer, which contains inner, clears the current tip control.
            tips.OnControlMouseLeave(outer);
            Assert.Null(tips.CurrentTipControl);

            tips.OnControlMouseEnter(inner);
            // A null leave also clears it.
            tips.OnControlMouseLeave(null);
            Assert.Null(tips.CurrentTipControl);

            tips.OnControlMouseEnter(inner);
            // When the outer part is hot, leaving inner moves the current tip to outer instead of
            // clearing it.
            outer.Hot = true;
            tips.OnControlMouseLeave(inner);
            Assert.Same(outer, tips.CurrentTipControl);

            host.Calls.Clear();
            tips.OnToolTipChanged(outer);
            tips.OnControlCloseToolTip(outer);
            tips.OnControlMouseEnter(inner);
            tips.OnControlMouseLeave(inner);
            // The host hears each of the four calls once, in order.
            Assert.Equal(new[] { "ToolTipChanged", "CloseToolTip", "MouseEnter", "MouseLeave" }, host.Calls);
        }
    }
}
