using System.Drawing;
using System.Windows.Forms;

namespace WUL.Ctrls
{
    /// <summary>
    /// The outermost windowless container, the one that owns the window its controls use.
    /// </summary>
    public interface IGControlTopContainer : IGControlContainer
    {
        bool IsTransparencyForm { get; }

        /// <summary>The control whose modal state SendCancelMode cancels.</summary>
        IGControl ModalingControl { get; set; }

        SizeF CurrentAutoScaleDimensions { get; }
        SizeF AutoScaleDimensions { get; set; }
        AutoScaleMode AutoScaleMode { get; set; }

        /// <summary>Cancels a modal state, such as a capture or an open drop-down.</summary>
        void SendCancelMode(GControl sender);

        Control FindControl();
        Form FindForm();
    }
}
