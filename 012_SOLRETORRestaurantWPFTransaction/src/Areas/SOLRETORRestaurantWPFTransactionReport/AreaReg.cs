/*
 * Registers a portable MVC area under a fixed area name. RegisterArea only forwards to the base
 * registration, so this class adds no routes or bus handlers of its own.
 */
using MvcContrib.PortableAreas;
using System.Web.Mvc;

namespace SOLRETOR.Restaurant.WPF.TransactionReport.Areas.SOLRETORRestaurantWPFTransactionReport
{
    public class AreaReg : PortableAreaRegistration
    {
         public override string AreaName
         {
            get
            {
                return "SOLRETORRestaurantWPFTransactionReport";
            }
        }
         public override void RegisterArea(AreaRegistrationContext context, IApplicationBus applicationBus)
         {
             base.RegisterArea(context, applicationBus);
         }
    }    
}
