/*
 * Registers a portable MVC area under the name returned by AreaName. RegisterArea adds nothing of
 * its own and leaves the whole registration, including the application bus, to the
 * PortableAreaRegistration base.
 */
using MvcContrib.PortableAreas;
using System.Web.Mvc;

namespace SOLRETOR.Restaurant.WPF.DailyStatusReport.Areas.SOLRETORRestaurantWPFDailyStatusReport
{
    public class SOLRETORRestaurantWPFDailyStatusReportAreaReg : PortableAreaRegistration
    {
        public override string AreaName
        {
            get { return "SOLRETORRestaurantWPFDailyStatusReport"; }
        }

        public override void RegisterArea(AreaRegistrationContext context, IApplicationBus applicationBus)
        {
            base.RegisterArea(context, applicationBus);
        }
    }
}
