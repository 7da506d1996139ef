using System;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using SOLRETOR.Restaurant.DomainService;
using SOLRETOR.Restaurant.DomainService.Interface;

namespace SOLRETOR.Restaurant.Web
{
    /// <summary>
    /// The web application of the SOLRETOR areas: brings the database up to date, registers the
    /// areas, the sign-in and the start page, and serves the domain service over WCF (BasicHttpBinding)
    /// at WCF_BASE_ADDRESS/SOLRETORRestaurantWCFDomainService.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        static ServiceHost domainServiceHost;

        protected void Application_Start()
        {
            // Runs first, so the database schema is current before any area, route or service can
            // use it.
            SOLRETOR.Restaurant.Utility.DBUpgrade.DBUpgrade.DoUpgrade();
            Directory.CreateDirectory(Server.MapPath("~/AppRes/SOLRETORRestaurant"));

            AreaRegistration.RegisterAllAreas();
            // The namespaces argument limits controller lookup to that namespace, so the same
            // controller name in an area is not ambiguous.
            RouteTable.Routes.MapRoute("Account", "Account/{action}", new { controller = "Account", action = "LogOn" },
                new[] { typeof(Controllers.AccountController).Namespace });
            RouteTable.Routes.MapRoute("Start", "", new { controller = "Default", action = "Index" },
                new[] { typeof(MVC.FrontDesk.Areas.SOLRETORRestaurantMVCFrontDesk.Controllers.DefaultController).Namespace });

            var address = ConfigurationManager.AppSettings["WCF_BASE_ADDRESS"];
            // A missing or empty WCF_BASE_ADDRESS means no WCF endpoint. The static field keeps a
            // second start in this AppDomain from opening the address twice.
            if (!String.IsNullOrEmpty(address) && domainServiceHost == null)
            {
                domainServiceHost = new ServiceHost(typeof(SOLRETORRestaurantDomainServiceWeb), new Uri(address));
                // Raises the BasicHttpBinding limits from their 64 KB defaults, so large messages
                // are not rejected.
                var binding = new BasicHttpBinding { MaxBufferPoolSize = int.MaxValue, MaxBufferSize = int.MaxValue, MaxReceivedMessageSize = int.MaxValue };
                domainServiceHost.AddServiceEndpoint(typeof(IRSTRestaurantDomainService), binding, "SOLRETORRestaurantWCFDomainService");
                domainServiceHost.Open();
            }
        }
    }
}
