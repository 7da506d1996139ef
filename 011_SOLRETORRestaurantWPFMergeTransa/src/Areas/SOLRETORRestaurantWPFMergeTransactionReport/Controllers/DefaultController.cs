/*
 * Serves one web page for this area through a single action that renders its default view.
 */
using System;

using MvcContrib.PortableAreas;
using System.Web.Mvc;
using MvcContrib.UI.InputBuilder;

using SOLRETOR.Restaurant.DomainService.Interface;
using SOLRETOR.Restaurant.ReadModel.Entities;
using Microsoft.Practices.ServiceLocation;


namespace SOLRETOR.Restaurant.WPF.MergeTransactionReport.Areas.SOLRETORRestaurantWPFMergeTransactionReport.Controllers
{
    /// <summary>
    /// Unauthenticated requests are turned away before Index runs.
    /// </summary>
    [AuthorizeAttribute]
    public class DefaultController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }

    

}
