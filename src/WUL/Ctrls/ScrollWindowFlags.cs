using System;

namespace WUL.Ctrls
{
    /// <summary>
    /// The flags of the Windows ScrollWindowEx call, handed on to the host as they are.
    /// </summary>
    [Flags]
    public enum ScrollWindowFlags
    {
    }
}
