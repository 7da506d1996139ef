/*
 * MVC controller that requires an authenticated user and returns the default view for its Index
 * action.
 */
using System;
using System.Web.Mvc;

namespace SOLRETOR.Restaurant.WPF.DailyStatusReport.Areas.SOLRETORRestaurantWPFDailyStatusReport.Controllers
{
    [Authorize]
    public class DefaultController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
