using System.Drawing;

namespace ZALRELIN.Addins
{
    /// <summary>
    /// A host control as an add-in sees it. Names and types are those of
    /// System.Windows.Forms.Control, so a host control implements most of it as it is.
    /// </summary>
    public interface IAddinControl
    {
        Rectangle ClientRectangle { get; }
        bool Created { get; }
        bool IsHandleCreated { get; }
        bool Capture { get; set; }
        bool Focused { get; }
        bool CanFocus { get; }
        bool AllowDrop { get; set; }
        bool Visible { get; }
        bool Enabled { get; }
        Color ForeColor { get; }
        Color BackColor { get; }
        Font Font { get; }

        void Select(bool directed, bool forward);
        bool Focus();
        void Invalidate(Rectangle rc);
        Point PointToClient(Point p);
        Point PointToScreen(Point p);

        /// <summary>Turns a point from client to window coordinates.</summary>
        Point ClientToWindow(Point pt);

        /// <summary>Turns a point from window to client coordinates.</summary>
        Point WindowToClient(Point pt);
    }
}
