namespace ObnoRel.WebServer.Core
{
    /// <summary>
    /// State of a web application as the monitoring service sees it.
    /// </summary>
    public enum ApplicationStatus
    {
        /// <summary>No host process entry holds the application.</summary>
        Unknown,
        /// <summary>The application's host process does not run or does not answer.</summary>
        NotRunning,
        Running
    }
}
