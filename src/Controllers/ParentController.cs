/*
 * Handles the parent's side of the site: profiles, finding children by name, recording
 * parent-child links, and choosing whose results the result views show. The signed-in parent's id
 * is read from session key "Id", and the chosen child's id is passed to the views through session
 * key "ChildId".
 */
using Test_MVC.Models;
using System.Web;
using System.Web.Mvc;
using System.Collections.Generic;

namespace Test_MVC.Controllers
{
    public class ParentController : Controller
    {
        IAdmin adrepo;
        public ParentController(Admin ad)
        {
            adrepo = ad;
        }
        //
        // GET: /Parent/

        public ActionResult Index(int id)
        {
            return View(adrepo.getUser(id));
        }

        /// <summary>
        /// Returns an HTML list fragment inside JSON: a null lookup yields one notice item and an
        /// empty list yields an empty ul; names are HTML-encoded, while ids are ints and go in as
        /// they are.
        /// </summary>
        public JsonResult getChildren(string Name)
        {
            int id = (int)Session["Id"];

            List<UserProfile> l = adrepo.getChilds(Name, id);

            string k = "<ul id=\"list\">";
            if (l == null)
            {
                k += "<li >No Name is Available. Again Try.</li>";
            }
            else
            {
                foreach (UserProfile t in l)
                {
                    k += "<li><a href=\"../../Parent/Profile/" + t.UserId + "\">" + HttpUtility.HtmlEncode(t.UserName) + "</a></li>";
                }
            }
            k += "</ul>";
            return Json(new { List = k });
        }

        public ActionResult Result(int id)
        {
            Session["ChildId"] = id;
            return View();
        }

        public ActionResult IndividualResult(int id)
        {
            Session["ChildId"] = id;
            return View();
        }

        public ActionResult Profile(int id)
        {
            return View(adrepo.getUser(id));
        }

        /// <summary>
        /// Saves a Parent row linking the session user to child id, then redirects to that parent's
        /// Index page.
        /// </summary>
        public ActionResult Request(int id)
        {
            Test_MVC.Models.Parent obj = new Test_MVC.Models.Parent();
            obj.Child_Id = id;
            obj.ParentId = (int)Session["Id"]; 
            db d = new db();
            d.Parent.Add(obj);
            d.SaveChanges();

            return RedirectToAction("Index/"+obj.ParentId);
        }
    }
}
