namespace GARTARA.Framework
{
    /// <summary>
    /// The account a host process runs under. Default is the account the host process flavour
    /// normally uses.
    /// </summary>
    public enum ProcessIdentity
    {
        Default,
        NetworkService,
        LocalSystem,
    }
}
