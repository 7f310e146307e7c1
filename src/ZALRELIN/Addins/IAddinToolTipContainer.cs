namespace ZALRELIN.Addins
{
    /// <summary>
    /// Hears the tooltip events of an add-in's controls; sender is the host control they live in.
    /// </summary>
    public interface IAddinToolTipContainer
    {
        void OnControlCloseToolTip(IAddinControl sender);
        void OnToolTipChanged(IAddinControl sender);
        void OnControlMouseEnter(IAddinControl sender);
        void OnControlMouseLeave(IAddinControl sender);
    }
}
