namespace WUL.Ctrls
{
    public interface IFocusableGControl : IGControl
    {
        bool Visible { get; }

        /// <summary>Leaves the control's modal state.</summary>
        void DoCancelMode(GControl sender);
    }
}
