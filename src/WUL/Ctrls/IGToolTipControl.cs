using System;

namespace WUL.Ctrls
{
    /// <summary>A windowless control that can show a tooltip.</summary>
    public interface IGToolTipControl : IGControl
    {
        /// <summary>True while the mouse is over the control.</summary>
        bool Hot { get; }

        IGControlContainer Parent { get; }

        /// <summary>True when the given control lies inside this one.</summary>
        bool IsDescendant(IGToolTipControl control);

        void InvokeToolTipClosed(EventArgs e);
    }
}
