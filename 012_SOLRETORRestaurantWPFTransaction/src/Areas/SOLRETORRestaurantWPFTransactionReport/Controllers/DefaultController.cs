/*
 * Returns the area's default view, and the Authorize attribute limits it to signed-in users.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace SOLRETOR.Restaurant.WPF.TransactionReport.Areas.SOLRETORRestaurantWPFTransactionReport.Controllers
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
