namespace WUL.Ctrls
{
    /// <summary>A windowless control that holds others.</summary>
    public interface IGControlContainer : IGControl
    {
    }
}
