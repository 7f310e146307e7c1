using System.Drawing;
using System.Windows.Forms;
using WUL.GDI;

namespace WUL.Ctrls
{
    /// <summary>A windowless control that holds others and scales them.</summary>
    public abstract class GContainerControl : GControl
    {
        public SizeF AutoScaleDimensions { get; set; }
        public AutoScaleMode AutoScaleMode { get; set; }

        /// <summary>
        /// A windowless container scales as its host window does, so this is AutoScaleDimensions.
        /// </summary>
        public SizeF CurrentAutoScaleDimensions
        {
            get
            {
                return AutoScaleDimensions;
            }
        }

        /// <summary>
        /// Takes a device context through IGraphicContextControl, which the derived class must
        /// implement; disposing the result gives it back.
        /// </summary>
        public WindowsGraphics CreateWinGraphics()
        {
            return new WindowsGraphics((IGraphicContextControl)this);
        }
    }
}
