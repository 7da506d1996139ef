using System.Web.Mvc;
using System.Web.Security;
using SOLRETOR.Restaurant.DomainService;

namespace SOLRETOR.Restaurant.Web.Controllers
{
    /// <summary>
    /// Forms sign-in against the users of the database (app_user). The password stays in
    /// Session["PW"], where the front desk checks it before an order is confirmed.
    /// </summary>
    public class AccountController : Controller
    {
        public ActionResult LogOn()
        {
            return View();
        }

        [HttpPost]
        public ActionResult LogOn(string userCode, string password, string returnUrl)
        {
            if (new SOLRETORRestaurantDomainServiceWeb().ValidateUser(userCode, password))
            {
                FormsAuthentication.SetAuthCookie(userCode, false);
                Session["PW"] = password;
                return Redirect(Url.IsLocalUrl(returnUrl) ? returnUrl : "~/");
            }
            ModelState.AddModelError("", "用户名或密码错误。");
            return View();
        }

        public ActionResult LogOff()
        {
            FormsAuthentication.SignOut();
            Session.Abandon();
            return RedirectToAction("LogOn");
        }
    }
}
