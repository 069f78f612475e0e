/*
 * Handles sign-in and sign-up through an IAccount repository. A login with unknown credentials
 * redisplays the form with a message. A known login is sent to the Index action of the controller
 * named after the account type. Registration refuses a taken user name and otherwise saves the
 * user and goes to the login page.
 */
using System.Web.Mvc;
using Test_MVC.Models;

namespace Test_MVC.Controllers
{
    public class AccountController : Controller
    {
        IAccount accrepo;

        public AccountController(Account repo)
        {
            accrepo = repo;
        }

        public ActionResult Login()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Login(UserProfile user)
        {
            // A null type means the name and password did not match an account; any other value
            // must also be a controller name, because it is used as one below.
            string type = accrepo.validateUserProfile(user);
            if (type == null)
            {
                ViewBag.Message = "Wrong user name or password";
                return View();
            }
            if (type == "Admin" || type == "Teacher")
            {
                return RedirectToAction("Index", type);
            }
            // Other types get the session's Id value added to the action. For example, type
            // "Student" with Id 7 gives /Student/Index/7, while Admin and Teacher drop the default
            // Index and land on /Admin or /Teacher.
            return RedirectToAction("Index/" + Session["Id"], type);
        }

        public ActionResult Register()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Register(UserProfile user)
        {
            // A true answer means the name is already in use, so nothing is saved.
            if (accrepo.checkUserAvailability(user.UserName))
            {
                ViewBag.Message = "User name is taken";
                return View();
            }
            accrepo.saveUserProfile(user);
            return RedirectToAction("Login");
        }
    }
}
