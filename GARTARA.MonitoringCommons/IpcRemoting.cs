using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Text;

namespace GARTARA.MonitoringCommons
{
    /// <summary>
    /// .NET Remoting over IPC: each server channel is named after its port, so a client channel registered under the
    /// same name knows which port its calls go to.
    /// </summary>
    public static class IpcRemoting
    {
        public static IpcServerChannel RegisterServerChannel(string channelName)
        {
            return RegisterServerChannel(channelName, true);
        }

        /// <param name="exclusiveAddressUse">false lets another process open the same port name, as a host that
        /// replaces a retiring one does with its emergency channel.</param>
        public static IpcServerChannel RegisterServerChannel(string channelName, bool exclusiveAddressUse)
        {
            Hashtable properties = new Hashtable();
            properties["name"] = channelName;
            properties["portName"] = channelName;
            properties["exclusiveAddressUse"] = exclusiveAddressUse;

            // Mono ignores "name" among the properties, and its Unix sockets have no shared use.
            IpcServerChannel channel = Type.GetType("Mono.Runtime") != null
                ? new IpcServerChannel(channelName, channelName)
                : new IpcServerChannel(properties, null);
            ChannelServices.RegisterChannel(channel, false);
            return channel;
        }

        /// <summary>
        /// Registers a client channel named after the server's port, or returns the channel already registered
        /// under that name.
        /// </summary>
        public static IChannel RegisterClientIpcChannel(string channelName)
        {
            IChannel channel = ChannelServices.GetChannel(channelName);
            if ( channel != null )
                return channel;

            Hashtable properties = new Hashtable();
            properties["name"] = channelName;
            channel = new IpcClientChannel(properties, null);
            ChannelServices.RegisterChannel(channel, false);
            return channel;
        }

        /// <summary>
        /// Serves one shared instance of T at ipc://channelName/serviceUri.
        /// </summary>
        public static IpcServerChannel HostIpcSingletonService<T>(string channelName, string serviceUri) where T : MarshalByRefObject
        {
            IpcServerChannel channel = RegisterServerChannel(channelName);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(T), serviceUri, WellKnownObjectMode.Singleton);
            return channel;
        }

        /// <summary>
        /// A proxy to the object served at serviceUri on the port the client channel is named after.
        /// </summary>
        public static T GetRemoteMonitorInstance<T>(IChannel clientChannel, string serviceUri)
        {
            string url = string.Format("ipc://{0}/{1}", clientChannel.ChannelName, serviceUri);
            return (T)Activator.GetObject(typeof(T), url);
        }

        public static void ClearChannel(IChannel channel)
        {
            ChannelServices.UnregisterChannel(channel);
        }

        /// <summary>
        /// The remoting application name, each registered channel and the URLs of the served types.
        /// </summary>
        public static string GetRemotingInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Remoting application \"{0}\".", RemotingConfiguration.ApplicationName);
            foreach ( IChannel channel in ChannelServices.RegisteredChannels )
            {
                sb.AppendFormat("\r\nChannel \"{0}\" ({1})", channel.ChannelName, channel.GetType().Name);
                IChannelReceiver receiver = channel as IChannelReceiver;
                if ( receiver == null )
                    continue;
                foreach ( WellKnownServiceTypeEntry entry in RemotingConfiguration.GetRegisteredWellKnownServiceTypes() )
                    foreach ( string url in receiver.GetUrlsForUri(entry.ObjectUri) )
                        sb.AppendFormat("\r\n  {0} serves {1} ({2})", url, entry.TypeName, entry.Mode);
            }
            return sb.ToString();
        }
    }
}
