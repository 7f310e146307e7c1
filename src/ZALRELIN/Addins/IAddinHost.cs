namespace ZALRELIN.Addins
{
    /// <summary>
    /// The program that loads add-ins implements this; AddinHelper hands it to the add-in client.
    /// </summary>
    public interface IAddinHost
    {
    }
}
