/*
 * Shows a host window, creates a second application domain, and has AddinHelper there check this
 * same exe and start it as an add-in, handing it the window. HostForm supplies the add-in members
 * that Form lacks, and prints every invalidation it receives. The add-in's Start wraps the host in
 * AddinContainerWrapper, prints its bounds, font and one converted point, then invalidates a
 * rectangle. Main unloads the domain once StartAssembly returns, and the window is disposed after
 * that.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WUL.Ctrls;
using ZALRELIN.Addins;

namespace AddinExample
{
    /// <summary>
    /// The host window. Form gives most of IAddinControl as it is; the rest is below.
    /// </summary>
    public class HostForm : Form, IAddinHost, IAddinTopContainer, IAddinControl
    {
        public HostForm()
        {
            Invalidated += (sender, e) => Console.WriteLine("Host invalidated: {0}", e.InvalidRect);
        }

        bool IAddinTopContainer.IsTransparencyForm { get { return false; } }
        bool IAddinTopContainer.ShowFocusCues { get { return ShowFocusCues; } }
        bool IAddinTopContainer.ShowKeyboardCues { get { return ShowKeyboardCues; } }
        /// <summary>
        /// Nothing is scrolled here: only updateRect is invalidated, so that area is just drawn
        /// again.
        /// </summary>
        void IAddinTopContainer.ScrollWindow(Point offset, Rectangle scrollRect, Rectangle clipRect, Rectangle updateRect, IntPtr hrgnUpdate, ScrollWindowFlags flags) { Invalidate(updateRect); }
        /// <summary>
        /// Here, cancelling the modal state means releasing mouse capture.
        /// </summary>
        void IAddinTopContainer.SendCancelModal() { Capture = false; }
        Control IAddinTopContainer.FindControl() { return this; }
        void IAddinControl.Select(bool directed, bool forward) { Select(directed, forward); }

        /// <summary>
        /// Window coordinates start at the window's outer corner. With Left 100, Top 50 and the
        /// client origin at (108, 81) on screen, client (10, 10) becomes screen (118, 91), then
        /// window (18, 41).
        /// </summary>
        public Point ClientToWindow(Point pt)
        {
            Point screen = PointToScreen(pt);
            return new Point(screen.X - Left, screen.Y - Top);
        }

        public Point WindowToClient(Point pt)
        {
            return PointToClient(new Point(pt.X + Left, pt.Y + Top));
        }
    }

    /// <summary>
    /// The add-in, the class that declares Main. Main is the host: it starts this same exe as an
    /// add-in in an application domain of its own.
    /// </summary>
    public class Program : MarshalByRefObject, IAddinClient
    {
        public bool Start(IAddinHost host, string clientId, string args)
        {
            Console.WriteLine("Add-in {0} started with \"{1}\" in domain {2}", clientId, args, AppDomain.CurrentDomain.FriendlyName);

            AddinContainerWrapper container = new AddinContainerWrapper((IAddinTopContainer)host);
            Console.WriteLine("Bounds: {0}", container.Bounds);
            Console.WriteLine("Font: {0}", container.Font);
            Console.WriteLine("(10,10) on screen: {0}", container.PointToScreen(new Point(10, 10)));
            container.Invalidate(new Rectangle(5, 5, 20, 10));

            return true;
        }

        [STAThread]
        static void Main(string[] args)
        {
            using (HostForm host = new HostForm())
            {
                host.Show();

                AppDomain domain = AppDomain.CreateDomain("Add-in");
                AddinHelper helper = (AddinHelper)domain.CreateInstanceAndUnwrap(typeof(AddinHelper).Assembly.FullName, typeof(AddinHelper).FullName);
                string exePath = typeof(Program).Assembly.Location;

                Console.WriteLine("IsAddinClient: {0}", helper.IsAddinClient(exePath));

                IAddinClient client;
                // The args are joined with spaces, so { "a", "b" } reaches Start as "a b".
                Console.WriteLine("StartAssembly: {0}", helper.StartAssembly(exePath, host, "example", string.Join(" ", args), out client));

                AppDomain.Unload(domain);
            }
        }
    }
}
