/*
 * Registers a portable MVC area with MvcContrib, supplying its fixed area name and leaving the
 * rest of the registration to the base class.
 */
using MvcContrib.PortableAreas;
using System.Web.Mvc;
using SOLRETOR.Restaurant.WPF.MergeTransactionReport.Areas.SOLRETORRestaurantWPFMergeTransactionReport.Controllers;
namespace SOLRETOR.Restaurant.WPF.MergeTransactionReport.Areas.SOLRETORRestaurantWPFMergeTransactionReport
{
    public class AreaReg : MvcContrib.PortableAreas.PortableAreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "SOLRETORRestaurantWPFMergeTransactionReport";
            }
        }

        public override void RegisterArea(System.Web.Mvc.AreaRegistrationContext context, IApplicationBus applicationBus)
        {
            // Only the base registration runs, so no extra routes or bus handlers are added here.
            base.RegisterArea(context, applicationBus);
       
        }        
    }
}
