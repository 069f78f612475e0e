/*
 * Renders the general error page and the authentication error page, each without a model.
 */
using System;
using System.Web.Mvc;

namespace Test_MVC.Controllers
{
    public class ErrorController : Controller
    {
        //
        // GET: /Error/

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Authenticate()
        {
            return View();
        }
    }
}
