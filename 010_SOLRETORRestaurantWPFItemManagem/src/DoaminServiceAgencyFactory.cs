using System;
using System.ServiceModel;
using SOLRETOR.Restaurant.DomainService.Interface;
using System.Configuration;
namespace SOLRETOR.Restaurant.WPF.ItemManagement
{
    /// <summary>
    /// Hands out WCF channels to the domain service at SERVER_URL. All channels share one factory,
    /// and every channel must be closed by whoever took it.
    /// </summary>
    public class DoaminServiceAgencyFactory
    {
        /// <summary>
        /// Built once by the static constructor and shared by every channel this class creates.
        /// </summary>
        private static ChannelFactory<IRSTRestaurantDomainService> channelFactory;
        static DoaminServiceAgencyFactory()
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            // Int32.MaxValue, so large transaction lists are not rejected by the binding's default
            // size limits.
            binding.MaxBufferPoolSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            binding.MaxReceivedMessageSize = int.MaxValue;
            // SERVER_URL is read once per process, so a config change needs a restart to take
            // effect.
            EndpointAddress endpointAddress = new EndpointAddress(string.Format("{0}/SOLRETORRestaurantWCFDomainService", ConfigurationManager.AppSettings["SERVER_URL"]));
            channelFactory = new ChannelFactory<IRSTRestaurantDomainService>(binding, endpointAddress);
        }
        public static IRSTRestaurantDomainService GetDomainServiceAgency()
        {
             // The caller owns the returned channel and should release it with CloseService.
             return channelFactory.CreateChannel();
        }
        /// <summary>
        /// Runs the action on a fresh channel. The channel is closed or aborted afterwards, even
        /// when the action throws.
        /// </summary>
        public static void UsingFactory(Action<IRSTRestaurantDomainService> action)
        {
            IRSTRestaurantDomainService service = null;
            try
            {
                service = channelFactory.CreateChannel();
                action(service);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {

                // service is still null if CreateChannel threw, so there is nothing to close.
                ICommunicationObject communicationObject = service as ICommunicationObject;
                if (communicationObject != null)
                {
                    if (communicationObject.State != CommunicationState.Closed && communicationObject.State != CommunicationState.Closing)
                    {
                        try
                        {
                            // On a communication or timeout failure, Abort tears the channel down
                            // without rethrowing, so an exception from the action is not hidden.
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
                            // Any other failure still aborts the channel, but the error is
                            // rethrown.
                            communicationObject.Abort();
                            throw;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Null-tolerant cleanup for channels taken from GetDomainServiceAgency.
        /// </summary>
        public static void CloseService(IRSTRestaurantDomainService service)
        {
            if (service != null)
            {
                ICommunicationObject communicationObject = service as ICommunicationObject;
                if (communicationObject != null)
                {
                    if (communicationObject.State != CommunicationState.Closed && communicationObject.State != CommunicationState.Closing)
                    {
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
    }
}
