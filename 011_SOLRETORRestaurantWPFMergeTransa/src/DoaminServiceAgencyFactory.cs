/*
 * Creates WCF channels to the restaurant domain service from one statically built channel factory,
 * and closes them again. A caller either takes a raw channel from GetDomainServiceAgency and later
 * passes it to CloseService, or gives UsingFactory a delegate. UsingFactory runs that delegate on
 * a fresh channel and closes the channel once the delegate returns or throws. Both close paths
 * fall back to Abort when Close fails.
 */
using System;
using System.ServiceModel;
using SOLRETOR.Restaurant.DomainService.Interface;
using System.Configuration;

namespace SOLRETOR.Restaurant.WPF.MergeTransactionReport
{
    public class DoaminServiceAgencyFactory
    {
        private static ChannelFactory<IRSTRestaurantDomainService> channelFactory;

        /// <summary>
        /// Runs once per process, so the SERVER_URL app setting is read only on first use; the
        /// endpoint is that URL followed by /SOLRETORRestaurantWCFDomainService.
        /// </summary>
        static DoaminServiceAgencyFactory()
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            // Setting these limits to Int32.MaxValue lets large report results through, where the
            // basic HTTP binding's defaults are much smaller.
            binding.MaxBufferPoolSize = Int32.MaxValue;
            binding.MaxBufferSize = Int32.MaxValue;
            binding.MaxReceivedMessageSize = Int32.MaxValue;
             EndpointAddress address = new EndpointAddress(string.Format("{0}/SOLRETORRestaurantWCFDomainService", ConfigurationManager.AppSettings[@"SERVER_URL"]));
            channelFactory = new ChannelFactory<IRSTRestaurantDomainService>(binding,
                                                                                    address);
        }
        public static IRSTRestaurantDomainService GetDomainServiceAgency()
        {

            return channelFactory.CreateChannel();
        }

        public static void UsingFactory(Action<IRSTRestaurantDomainService> action)
        {
            var domainService = default(IRSTRestaurantDomainService);
            try
            {
                domainService = channelFactory.CreateChannel();
                action(domainService);
            }
            catch
            {
                throw;
            }
            finally
            {
                var service = (ICommunicationObject)domainService;
                // The null test comes first, so State is read only on a channel that was actually
                // created.
                if (domainService != null
                       && service.State != CommunicationState.Closed
                       && service.State != CommunicationState.Closing)
                {
                    try
                    {
                        service.Close();
                    }
                    catch (CommunicationException)
                    {
                        // Communication and timeout failures during Close are swallowed after
                        // Abort, so they never replace an exception thrown by the delegate; any
                        // other error is rethrown after Abort.
                        service.Abort();
                    }
                    catch (TimeoutException)
                    {
                        service.Abort();
                    }
                    catch
                    {
                        service.Abort();
                        throw;
                    }


                }
            }
        }

        public static void CloseService(IRSTRestaurantDomainService service)
        {
            // Applies the same close rules as UsingFactory, for channels that callers took from
            // GetDomainServiceAgency.
            var serIns = (ICommunicationObject)service;
            if (service != null
                   && serIns.State != CommunicationState.Closed
                   && serIns.State != CommunicationState.Closing)
            {
                try
                {
                    serIns.Close();
                }
                catch (CommunicationException)
                {
                    serIns.Abort();
                }
                catch (TimeoutException)
                {
                    serIns.Abort();
                }
                catch
                {
                    serIns.Abort();
                    throw;
                }
            }

        }
    }
}
