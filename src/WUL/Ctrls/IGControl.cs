namespace WUL.Ctrls
{
    /// <summary>A windowless control: it draws and takes input through its top container's window.</summary>
    public interface IGControl : IControl
    {
        IGControlTopContainer TopContainer { get; }
    }
}
