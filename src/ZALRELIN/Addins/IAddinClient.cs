using System.Runtime.InteropServices;

namespace ZALRELIN.Addins
{
    /// <summary>
    /// The add-in's entry-point class implements this. Its GUID is fixed: AddinHelper.IsAddinClient
    /// matches the interface by GUID.
    /// </summary>
    [Guid("6a558dfa-cbb8-4d5f-a9f0-f183249471e8")]
    public interface IAddinClient
    {
        /// <summary>Starts the add-in for the host; true when it started.</summary>
        bool Start(IAddinHost host, string clientId, string args);
    }
}
