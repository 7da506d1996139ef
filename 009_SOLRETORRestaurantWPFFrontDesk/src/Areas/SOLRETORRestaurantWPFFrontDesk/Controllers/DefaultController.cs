/*
 * Serves the area's default MVC page by rendering the Index view with no model.
 */
using System.Web.Mvc;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Areas.SOLRETORRestaurantWPFFrontDesk.Controllers
{
    public class DefaultController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
