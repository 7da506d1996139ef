/*
 * Builds one static WCF ChannelFactory for the restaurant domain service and hands out channels
 * from it. The static constructor configures the factory once from a basic HTTP binding and the
 * SERVER_URL app setting, and every later call reuses it. A caller can take a channel from
 * GetDomainServiceAgency and pass it to CloseService itself. It can also let UsingFactory create
 * the channel, run a delegate on it and close it. CloseService closes a channel gracefully when it
 * can and aborts it otherwise.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using SOLRETOR.Restaurant.DomainService.Interface;

namespace SOLRETOR.Restaurant.WPF.DailyStatusReport
{
    public class DoaminServiceAgencyFactory

    {
        private static ChannelFactory<IRSTRestaurantDomainService> channelFactory;

        static DoaminServiceAgencyFactory()
        {
            //?????? Binding????????????
            BasicHttpBinding binding = new BasicHttpBinding();
            // Setting all three limits to int.MaxValue lifts WCF's 65536-byte default for received
            // messages, so the binding does not reject large report results.
            binding.MaxBufferPoolSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            binding.MaxReceivedMessageSize = int.MaxValue;

            // SERVER_URL must be an absolute base URL with no trailing slash, because
            // "/SOLRETORRestaurantWCFDomainService" is appended. A failure in this static
            // constructor surfaces as TypeInitializationException on every later use of the class.
            EndpointAddress endPointAddress = new EndpointAddress(string.Format("{0}/SOLRETORRestaurantWCFDomainService", ConfigurationManager.AppSettings["SERVER_URL"]));

            //Endpoint: Binding + Address + Contract

            channelFactory = new ChannelFactory<IRSTRestaurantDomainService>(binding, endPointAddress);
        }

        /// <summary>
        /// ???????????????
        /// </summary>
        /// <returns></returns>
        public static IRSTRestaurantDomainService GetDomainServiceAgency()
        {
            // Each call opens a new channel from the shared factory. The caller owns that channel
            // and must release it through CloseService.
            return channelFactory.CreateChannel();
        }

        /// <summary>
        /// ???????????????
        /// </summary>
        /// <returns></returns>
        public static void UsingFactory(Action<IRSTRestaurantDomainService> action)
        {
            IRSTRestaurantDomainService service = null;
            try
            {
                // If creating the channel throws, service stays null and the CloseService call in
                // finally does nothing.
                service = channelFactory.CreateChannel();

                action.Invoke(service);
            }
            catch
            {
                throw;
            }
            finally
            {
                //??????
                DoaminServiceAgencyFactory.CloseService(service);
            }

        }

        /// <summary>
        /// ??????
        /// </summary>
        /// <param name="service"></param>
        public static void CloseService(IRSTRestaurantDomainService service)
        {
            // A null channel is ignored, so this can run in finally blocks where channel creation
            // may have failed.
            if (service != null)
            {
                ICommunicationObject co = (ICommunicationObject)service;
                // A faulted channel passes this test. Close then throws
                // CommunicationObjectFaultedException, which is a CommunicationException, so the
                // channel is aborted instead.
                if (co.State != CommunicationState.Closed && co.State != CommunicationState.Closing)
                {
                    try
                    {
                        co.Close();
                    }
                    catch (CommunicationException)
                    {
                        co.Abort();
                    }
                    catch (TimeoutException)
                    {
                        co.Abort();
                    }
                    catch (Exception)
                    {
                        // Any other failure still aborts the channel before the exception is
                        // rethrown to the caller.
                        co.Abort();
                        throw;
                    }
                }
            }
        } 

    }
}
