namespace WUL.Ctrls
{
    /// <summary>Keeps track of the control whose tooltip is current, as the mouse moves.</summary>
    public interface IGToolTipContainer
    {
        IGToolTipControl CurrentTipControl { get; set; }

        void OnControlCloseToolTip(IGToolTipControl sender);
        void OnToolTipChanged(IGToolTipControl sender);
        void OnControlMouseEnter(IGToolTipControl enterControl);
        void OnControlMouseLeave(IGToolTipControl leaveControl);
    }
}
