/*
 * Makes TemporaryUrlACLer's reserve and release calls reachable over a named IPC channel. The
 * service hosts one instance as a singleton under channelName and serviceUri. A non-elevated
 * client calls CreateHostedInstance, which asks IpcRemoting.GetRemoteMonitorInstance for an
 * instance at the same URI. Its two API methods pass the caller's process ID, user name and URLs
 * straight through.
 */
namespace GARTARA.HighPrivilegeUtilities
{
    using System.Runtime.Remoting.Channels;
    using GARTARA.MonitoringCommons;

    /// <summary>
    /// Exposes high-privilege API to the non-elevated processes.
    /// </summary>
    public class MiscHelpers : Remoter
    {
        /// <summary>
        /// Host and client both build the channel and object address from these two constants, so a
        /// change to either must reach both sides.
        /// </summary>
        const string channelName = "GARTARA.HighPrivAPI.IPC";
        const string serviceUri = "MiscHelpers";


        public MiscHelpers()
        {
        }


        #region API
        #region For GARTARA

        public void AclUrlsTemporarily(int callerProcessID, string userName, params string[] urls)
        {
            TemporaryUrlACLer.AclUrl(callerProcessID, urls, userName);
        }

        public void DeAclTemporaryUrls(int callerProcessID, string userName, params string[] urls)
        {
            TemporaryUrlACLer.DeAclUrl(callerProcessID, urls, userName);
        }
        #endregion
        #endregion

        #region Statics
        /// <summary>
        /// The channel is passed by reference so a caller can register it once and reuse it on
        /// later calls. Any failure, including one during registration, is rethrown as a new
        /// exception with the original as its inner exception.
        /// </summary>
        public static MiscHelpers CreateHostedInstance(ref IChannel clientChannel)
        {
            try
            {
                // Register an IPC channel.
                if (clientChannel == null)
                {
                    clientChannel = RegisterClientChannel();
                }
                return IpcRemoting.GetRemoteMonitorInstance<MiscHelpers>(clientChannel, serviceUri);

            }
            catch (global::System.Exception ex)
            {
                throw new System.Exception("Failed to instantiate high-privilege Web Server COM+ component.", ex);
            }
        }

        public static IChannel RegisterClientChannel()
        {
            return IpcRemoting.RegisterClientIpcChannel(channelName);
        }

        public static IChannel HostIpcSingletonService()
        {
            return IpcRemoting.HostIpcSingletonService<MiscHelpers>(channelName, serviceUri);
        }
        #endregion
    }
}
