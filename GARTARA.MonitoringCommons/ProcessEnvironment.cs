using System;

namespace ObnoRel.WebServer.Core
{
    /// <summary>
    /// A host process as it reports itself to the monitoring service.
    /// </summary>
    [Serializable]
    public class ProcessEnvironment
    {
        public int ProcessID { get; set; }
        public string ProcessUserName { get; set; }
        public int ProcessBitness { get; set; }
        public Version ClrVersion { get; set; }
        public string CommandLine { get; set; }
        public int UsedRequestThreads { get; set; }
        public int MaxRequestThreads { get; set; }
        public int UsedIoThreads { get; set; }
        public int MaxIoThreads { get; set; }
        public DateTime? ProcessStartTime { get; set; }
    }
}
