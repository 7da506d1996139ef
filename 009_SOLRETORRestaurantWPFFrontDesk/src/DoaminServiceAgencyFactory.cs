/*
 * Builds one shared WCF channel factory for the restaurant domain service when the type is first
 * used, and hands out channels from it. The endpoint is basic HTTP, aimed at the SERVER_URL app
 * setting with "/SOLRETORRestaurantWCFDomainService" appended. A caller that takes a channel from
 * GetDomainServiceAgency owns it and passes it to CloseService when done. UsingFactory does both
 * steps around a callback. Releasing a channel first tries a graceful Close and falls back to
 * Abort.
 */
using System;
using System.ServiceModel;
using System.Configuration;

using SOLRETOR.Restaurant.DomainService.Interface;

namespace SOLRETOR.Restaurant.WPF.FrontDesk
{
    public class DoaminServiceAgencyFactory
    {
        /// <summary>
        /// Set once by the static constructor and shared by every caller; each call creates a fresh
        /// channel from it.
        /// </summary>
        private static ChannelFactory<IRSTRestaurantDomainService> channelFactory;

        static DoaminServiceAgencyFactory()
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            // All three limits are raised to int.MaxValue; in buffered mode WCF requires
            // MaxBufferSize to equal MaxReceivedMessageSize, so these must move together.
            binding.MaxBufferPoolSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            binding.MaxReceivedMessageSize = int.MaxValue;
            // A setting value S yields the address S + "/SOLRETORRestaurantWCFDomainService", so S
            // should carry no trailing slash.
            EndpointAddress address = new EndpointAddress(string.Format("{0}/SOLRETORRestaurantWCFDomainService", ConfigurationManager.AppSettings["SERVER_URL"]));
            channelFactory = new ChannelFactory<IRSTRestaurantDomainService>(binding, address);
        }

        public static IRSTRestaurantDomainService GetDomainServiceAgency()
        {
            // The caller owns the returned channel and should release it through CloseService.
            return channelFactory.CreateChannel();
        }

        /// <summary>
        /// This wrapper closes the service properly
        /// </summary>
        /// <param name="action"></param>
        public static void UsingFactory(Action<IRSTRestaurantDomainService> action)
        {
            IRSTRestaurantDomainService service = null;
            try
            {
                service = channelFactory.CreateChannel();
                // An exception from the action still runs the finally block below before it
                // reaches the caller.
                action(service);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (service != null)
                {
                    // Channels from ChannelFactory also implement ICommunicationObject, which
                    // exposes State, Close and Abort.
                    var communicationObject = (ICommunicationObject)service;
                    // A channel that is already closed or closing is left alone.
                    if (communicationObject.State != CommunicationState.Closed && communicationObject.State != CommunicationState.Closing)
                        try
                        {
                            communicationObject.Close();
                        }
                        catch (CommunicationException)
                        {
                            // Abort tears the channel down without the close handshake, and the
                            // exception is swallowed so cleanup does not replace the action's own
                            // outcome.
                            communicationObject.Abort();
                        }
                        catch (TimeoutException)
                        {
                            communicationObject.Abort();
                        }
                        catch (Exception)
                        {
                            // Any other failure still aborts the channel, then rethrows.
                            communicationObject.Abort();
                            throw;
                        }
                }
            }
        }

        /// <summary>
        /// Performs the same close-or-abort release as UsingFactory for channels taken from
        /// GetDomainServiceAgency; a null argument is ignored.
        /// </summary>
        public static void CloseService(IRSTRestaurantDomainService service)
        {
            if (service != null)
            {
                var communicationObject = (ICommunicationObject)service;
                if (communicationObject.State != CommunicationState.Closed && communicationObject.State != CommunicationState.Closing)
                    try
                    {
                        communicationObject.Close();
                    }
                    catch (CommunicationException)
                    {
                        communicationObject.Abort();
                    }
                    catch (TimeoutException)
                    {
                        communicationObject.Abort();
                    }
                    catch (Exception)
                    {
                        communicationObject.Abort();
                        throw;
                    }
            }
        }
        


    }
}
