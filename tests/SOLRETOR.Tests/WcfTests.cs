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
            // Address, port and endpoint name must match SERVER_URL in App.config, which the
            // factory reads.
            var host = new ServiceHost(typeof(SOLRETORRestaurantDomainServiceWeb), new Uri("http://127.0.0.1:8391/"));
            host.AddServiceEndpoint(typeof(IRSTRestaurantDomainService), new BasicHttpBinding(), "SOLRETORRestaurantWCFDomainService");
            host.Open();
            try
            {
                DoaminServiceAgencyFactory.UsingFactory(service =>
                {
                    // Expects the fixture's data to hold exactly two floors.
                    Assert.Equal(2, service.GetAllFloor().Count);
                    Assert.Equal("一楼", service.GetAllFloor()[0].Title);
                    Assert.NotNull(service.GetDailyStatusReport(DateTime.Today, DateTime.Today).ItemCategroyStatus);
                });
                // A refused command is a fault that carries its reason.
                var refused = Assert.ThrowsAny<FaultException>(() => DoaminServiceAgencyFactory.UsingFactory(service =>
                    service.ExecuteConfirmOrderCmd(new ConfirmOrder { TransactionId = Guid.NewGuid() })));
                Assert.Equal("账单不存在。", refused.Message);
                Assert.ThrowsAny<FaultException>(() => DoaminServiceAgencyFactory.UsingFactory(service => service.IsFunctionAuthorized(99)));
            }
            finally
            {
                // Closing in finally frees the port even when an assertion fails.
                host.Close();
            }
        }
    }
}
