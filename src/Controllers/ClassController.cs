/*
 * Serves the class catalogue. Read actions pass an id to the injected repository and render what
 * it returns. Comment, reply and search actions build records or results themselves through a new
 * db context. Comment and reply both take the user id from session key "Id" as an int.
 */
using System;
using Test_MVC.Models;
using System.Linq;
using System.Web.Mvc;
using System.Collections.Generic;
using System.Web.Security;


namespace Test_MVC.Controllers
{
    public class ClassController : Controller
    {

        IAdmin vasrepo;
        
        /// <summary>
        /// The repository arrives as the concrete Admin type but is kept only through IAdmin.
        /// </summary>
        public ClassController(Admin repo)
        {
            vasrepo = repo;
        }
        //
        // GET: /Class/
        
        public ActionResult Index()
        {
            return View();
        }
        

        [HttpPost]

        public ActionResult Add_Comment(int id)
        {
            string comment = Request["Comment"];
            int LectureId = id;
            int UserId = (int)HttpContext.Session["Id"];
            Comment c = new Comment();
            c.Comment1 = comment;
            c.Lecture_Id = LectureId;
            c.User_Id = UserId;
            c.When = DateTime.Now;
            db d = new db();
            d.Comment.Add(c);
            d.SaveChanges();
            
            // Appending the id to the action name sends the browser back to the Topic page of the
            // lecture just commented on.
            return RedirectToAction("Topic/" + LectureId);
            
        }

        /// <summary>
        /// Saves a reply to comment id with the text in Name, then echoes that text back as JSON so
        /// the page can show it without reloading.
        /// </summary>
        public JsonResult SubmitReply(int id, String Name)
        {
            Reply r = new Reply();
            r.Comment_Id = id;
            r.User_Id = (int)HttpContext.Session["Id"];
            r.when = DateTime.Now;
            r.Reply1 = Name;
            db d = new db();
            d.Reply.Add(r);
            d.SaveChanges();
            return Json(new { Name = r.Reply1 });
        }
        public ActionResult Lecture(int id)
        {
            return View(vasrepo.getLectureDetail(id));
        }

        public ActionResult Search(string Search)
        {
            
            // Matching is a case-insensitive substring test on Description, only over lectures
            // whose Teacher_Id is null; the matches go to Session for the view, not into the
            // model.
            Search = Search.ToLower();
            List<Lecture> allLecture = new db().Lecture.Where(x=>x.Teacher_Id==null).ToList();
            List<Lecture> resultLecture = new List<Lecture>();
            foreach (Lecture item in allLecture)
            {
                string x = item.Description.ToLower();
                if (x.Contains(Search))
                {
                    resultLecture.Add(item);
                }
            }
            Session["searchResultLectureList"] = resultLecture;
            return View();
            
        }

        public ActionResult Of(int id)
        {
            return View(vasrepo.getClassDetail(id));
        }

        public ActionResult Subject(int id)
        {
            return View(vasrepo.getSubjectDetail(id));

        }

        public ActionResult Chapter(int id)
        {
            return View(vasrepo.getChapterDetail(id));
        }

        public ActionResult Topic(int id)
        {
            return View(vasrepo.getLectureDetail(id));
        }
    }
}
