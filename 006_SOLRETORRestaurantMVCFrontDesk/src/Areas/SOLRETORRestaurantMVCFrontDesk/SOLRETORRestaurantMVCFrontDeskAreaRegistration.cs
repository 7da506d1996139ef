/*
 * Registers the front-desk area as an MvcContrib portable area named
 * SOLRETORRestaurantMVCFrontDesk, the prefix the Default controller's redirect uses, leaving the
 * registration itself entirely to the base class.
 */
using System.Web.Mvc;

namespace SOLRETOR.Restaurant.MVC.FrontDesk.Areas.SOLRETORRestaurantMVCFrontDesk
{
    public class SOLRETORRestaurantMVCFrontDeskAreaRegistration : MvcContrib.PortableAreas.PortableAreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "SOLRETORRestaurantMVCFrontDesk";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context, MvcContrib.PortableAreas.IApplicationBus applicationBus)
        {
            base.RegisterArea(context, applicationBus);
        }
    }
}
