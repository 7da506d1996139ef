/*
 * An MVC controller that is open only to authorized requests and whose single action returns the
 * default view.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace SOLRETOR.Restaurant.WPF.ItemManagement.Areas.SOLRETORRestaurantWPFItemManagement.Controllers
{
    [AuthorizeAttribute]
    public class DefaultController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
