using System;
using System.ServiceModel;
using SOLRETOR.Restaurant.Command.Transaction;
using SOLRETOR.Restaurant.DomainService;
using SOLRETOR.Restaurant.DomainService.Interface;
using SOLRETOR.Restaurant.WPF.TransactionReport;
using Xunit;

namespace SOLRETOR.Tests
{
    /// <summary>The domain service over BasicHttpBinding, called through 012's DoaminServiceAgencyFactory (SERVER_URL in App.config).</summary>
    public class WcfTests : IClassFixture<DatabaseFixture>
    {
        [Fact]
        public void WpfFactoryCallsTheDomainServiceAndFailuresAreFaults()
        {
            var host = new ServiceHost(typeof(SOLRETORRestaurantDomainServiceWeb), new Uri("http://127.0.0.1:8391/"));
            host.AddServiceEndpoint(typeof(IRSTRestaurantDomainService), new BasicHttpBinding(), "SOLRETORRestaurantWCFDomainService");
            host.Open();
            try
            {
                DoaminServiceAgencyFactory.UsingFactory(service =>
                {
                    Assert.Equal(2, service.GetAllFloor().Count);
                    Assert.Equal("一楼", service.GetAllFloor()[0].Title);
                    Assert.NotNull(service.GetDailyStatusReport(DateTime.Today, DateTime.Today).ItemCategroyStatus);
                });
                // A failed command is a fault (Mono's service host sends it without its message).
                Assert.Throws<FaultException>(() => DoaminServiceAgencyFactory.UsingFactory(service =>
                    service.ExecuteConfirmOrderCmd(new ConfirmOrder { TransactionId = Guid.NewGuid() })));
                Assert.Throws<FaultException>(() => DoaminServiceAgencyFactory.UsingFactory(service => service.IsFunctionAuthorized(99)));
            }
            finally
            {
                host.Close();
            }
        }
    }
}
