/*
 * Sends every signed-in request for the area's default page on to the Mobi controller's index
 * page.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace SOLRETOR.Restaurant.MVC.FrontDesk.Areas.SOLRETORRestaurantMVCFrontDesk.Controllers
{
    [Authorize]
    public class DefaultController : Controller
    {
        // GET: /Default/

        public ActionResult Index()
        {
            return Redirect("~/SOLRETORRestaurantMVCFrontDesk/Mobi/index");

        }

    }
}
