/*
 * Serves the site's informational pages: each sets a ViewBag message and renders its view, and
 * only Profile loads any data.
 */
using Test_MVC.Models;
using System.Web.Mvc;


namespace Test_MVC.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            ViewBag.Message = "Modify this template to jump-start your ASP.NET MVC application.";

            return View();
        }
        public ActionResult Team()
        {
            // Team and the pages after it share one message text and differ only in the view they
            // render.
            ViewBag.Message = "Your app description page.";

            return View();
        }
        public ActionResult TermsAndConditions()
        {
            ViewBag.Message = "Your app description page.";

            return View();
        }
        public ActionResult PrivatePolicy()
        {
            ViewBag.Message = "Your app description page.";

            return View();
        }
        public ActionResult About()
        {
            ViewBag.Message = "Your app description page.";

            return View();
        }
        public ActionResult FAQ()
        {
            ViewBag.Message = "Your app description page.";

            return View();
        }
        /// <summary>
        /// Creates its own Admin instance to fetch the user by id rather than receiving one through
        /// a constructor.
        /// </summary>
        public ActionResult Profile(int id)
        {
            return View(new Admin().getUser(id));
        }

        public ActionResult View1()
        {
            ViewBag.Message = "Your app description page.";

            return View();
        }
        public ActionResult Contact()
        {
            // Contact is the only informational page besides Index with its own message text.
            ViewBag.Message = "Your contact page.";

            return View();
        }
    }
}
