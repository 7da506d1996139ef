namespace GARTARA.Configuration
{
    public static partial class AppPoolRegistrationHelper
    {
        /// <summary>
        /// The event log source a host process of this flavour writes under, e.g. "GARTARA App Host D_ClrV4_AnyCpu".
        /// </summary>
        public static string GetAppHostEventSourceName(HostProcessClrAndBitness hostFlavour)
        {
            return string.Format("GARTARA App Host {0}", hostFlavour);
        }
    }
}
