/*
 * Serves the admin area of the site: pages that only render views, actions that add, update or
 * delete classes, subjects, chapters, main topics, lectures, quiz questions, comments, replies,
 * student links and users, and JSON endpoints that check names or build dropdown markup. Almost
 * every action first reads the UserProfile stored in Session["user"] and sends anyone who is not
 * an Admin to Error/Authenticate. Most writes go through the IAdmin repository in vasrepo.
 * Name-to-id lookups and parent-id lookups open a new db context directly, usually just before the
 * repository call. After a change, each action redirects to the parent record's detail page by
 * appending the parent's id to the action name.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;
using Test_MVC.Models;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace Test_MVC.Controllers
{
    /// <summary>
    /// Every action here repeats its own admin check, so a new action gets no protection unless it
    /// copies that check.
    /// </summary>
    public class AdminController : Controller
    {
        /// <summary>
        /// Repository for most create, read, update and delete work. It is set once in the
        /// constructor and shared by all actions of this controller instance.
        /// </summary>
        IAdmin vasrepo;

        /// <summary>
        /// The constructor asks for the concrete Admin type but stores it through the IAdmin
        /// interface. Whatever builds controllers must be able to supply an Admin.
        /// </summary>
        public AdminController(Admin repo)
        {
            this.vasrepo = repo;
        }

        public ActionResult Index()
        {
            // The session value is cast directly to UserProfile. A missing entry gives null, and
            // null is rejected together with any Type other than the exact string "Admin".
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                // Non-admins are redirected to the Authenticate action of the Error controller
                // instead of getting an error status.
                return RedirectToAction("Authenticate", "Error");
            }
            return View();
        }

        public ActionResult Comments()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }
            return View();
        }

        /// <summary>
        /// Renders the replies page for one comment. The comment id reaches the view only through
        /// ViewBag.ID.
        /// </summary>
        public ActionResult Replies(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            ViewBag.ID = id;
            return View();
        }
        #region Tables

        public ActionResult TeacherTable()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        public ActionResult StudentTable()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        public ActionResult ParentTable()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        /// <summary>
        /// Deletes through the repository and returns to the class list. Any cleanup of dependent
        /// rows is left to vasrepo.DeleteClass.
        /// </summary>
        public ActionResult DeleteClass(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            vasrepo.DeleteClass(id);
            return RedirectToAction("ClassTable");
        }

        /// <summary>
        /// Same admin check and delete pattern as DeleteClass, returning to the comments page.
        /// </summary>
        public ActionResult DeleteComment(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            vasrepo.DeleteComment(id);
            return RedirectToAction("Comments");
        }

        /// <summary>
        /// Deletes one reply and goes back to the replies page of the comment it belonged to.
        /// </summary>
        public ActionResult DeleteReply(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            // The parent comment id must be read before the delete, because the reply row can no
            // longer be found afterwards. Find returns null for an unknown id, so reading
            // Comment_Id then throws.
            int commentId = new db().Reply.Find(id).Comment_Id;
            vasrepo.DeleteReply(id);
            // Appending the id to the action name puts it in the generated URL as a path segment,
            // for example Replies/42 for comment 42.
            return RedirectToAction("Replies/" + commentId);
        }

        /// <summary>
        /// Here id is the STCStudents row to remove, and stc is the group whose student list is
        /// shown afterwards.
        /// </summary>
        public ActionResult DeleteStudent(int id, int stc)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            db context = new db();
            // First throws when no row has this STCStudentId, so an unknown id ends the request
            // before anything is removed. This delete bypasses the repository and saves through
            // its own context.
            STCStudents s = context.STCStudents.First(x => x.STCStudentId == id);
            context.STCStudents.Remove(s);
            context.SaveChanges();
            return RedirectToAction("Students/"+stc,"Admin");
        }
        /// <summary>
        /// Renders the student list of one group. The group id reaches the view as ViewBag.STCID.
        /// </summary>
        public ActionResult Students(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            ViewBag.STCID = id;
            return View();
        }

        /// <summary>
        /// Deletes through vasrepo.DeleteSTC and returns to the overview of all groups.
        /// </summary>
        public ActionResult DeleteStudentTeacherClass(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            vasrepo.DeleteSTC(id);
            return RedirectToAction("Detail_Of_StudentTeacherClass");
        }

        /// <summary>
        /// Deletes a user through the repository. The empty action name makes the redirect target
        /// this controller's default action.
        /// </summary>
        public ActionResult DeleteUser(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            vasrepo.DeleteUser(id);
            return RedirectToAction("");
        }

        public ActionResult DeleteSubject(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            db context = new db();
            // A subject can be linked to several classes through SubjectClass. First takes
            // whichever link the query returns first, so the redirect goes to that class's detail
            // page. A subject with no link throws here, before anything is deleted.
            int classId = context.SubjectClass.First(x => x.Subject_Id == id).Class_Id;
            vasrepo.DeleteSubject(id);
            return RedirectToAction("Detail_Of_Class/" + classId);
        }

        public ActionResult DeleteChapter(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            db context = new db();
            // Reads the chapter's subject through its SubjectClass navigation property before the
            // delete so the redirect can still reach the subject page.
            int subjectId = context.Chapter.Find(id).SubjectClass.Subject_Id;
            vasrepo.DeleteChapter(id);
            return RedirectToAction("Detail_Of_Subject/" + subjectId);
        }

        public ActionResult DeleteMainTopic(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            db context = new db();
            // The parent chapter id is captured first, because the main topic row is gone after
            // the repository delete.
            int chapterId = context.MainTopic.Find(id).Chapter_Id;
            vasrepo.DeleteMainTopic(id);
            return RedirectToAction("Detail_Of_Chapter/" + chapterId);
        }

        public ActionResult DeleteLecture(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            db context = new db();
            // Same pattern one level down: the main topic id is read from the lecture before it is
            // deleted.
            int mainTopicId = context.Lecture.Find(id).MainTopic_Id;
            vasrepo.DeleteLecture(id);
            return RedirectToAction("Detail_Of_MainTopic/" + mainTopicId);
        }

        /// <summary>
        /// Returns a bare JSON true or false from vasrepo.checkClassAvailability. AllowGet lets the
        /// result be fetched with a plain GET request. This endpoint does no session check.
        /// </summary>
        public JsonResult CheckClassName(string Name)
        {
            var check = vasrepo.checkClassAvailability(Name);
            if (check)
                return Json(true, JsonRequestBehavior.AllowGet);
            else
                return Json(false,JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Availability check for a subject name within a named class. The boolean comes straight
        /// from the repository.
        /// </summary>
        public JsonResult CheckSubjectName(string Subject,string Class_Name)
        {
            var check = vasrepo.checkSubjectAvailability(Subject, Class_Name);
            if (check)
                return Json(true, JsonRequestBehavior.AllowGet);
            else
                return Json(false, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Availability check for a chapter name, scoped by subject name and class name.
        /// </summary>
        public JsonResult CheckChapterName(string Name,string Subject_Name,string Class_Name)
        {
            var check = vasrepo.checkChapterAvailability(Name, Subject_Name, Class_Name);
            if (check)
                return Json(true, JsonRequestBehavior.AllowGet);
            else
                return Json(false, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Availability check for a main topic name, scoped by its chapter, subject and class
        /// names.
        /// </summary>
        public JsonResult CheckMainTopicName(string Name,string Chapter_Name, string Subject_Name, string Class_Name)
        {
            var check = vasrepo.checkMainTopicAvailability(Name,Chapter_Name,Subject_Name,Class_Name);
            if (check)
                return Json(true, JsonRequestBehavior.AllowGet);
            else
                return Json(false, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Availability check for a lecture name, scoped by the full chain of parent names.
        /// </summary>
        public JsonResult CheckLectureName(string Name,string MainTopic_Name, string Chapter_Name, string Subject_Name, string Class_Name)
        {
            var check = vasrepo.checkLectureAvailability(Name, MainTopic_Name, Chapter_Name, Subject_Name, Class_Name);
            if (check)
                return Json(true, JsonRequestBehavior.AllowGet);
            else
                return Json(false, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds a select element listing the subjects the repository returns for a class name. It
        /// is returned as the html property of a JSON object so client script can insert it.
        /// Without AllowGet, MVC rejects GET requests to this action, so callers must POST.
        /// </summary>
        public JsonResult getSubjectName(string Name)
        {
            var list = vasrepo.getSubject(Name);
            string data = "<select id=\"SubjectSelector\"name=\"SubjectName\" >";
            foreach (Subject sub in list)
            {
                // Subject names are HTML-encoded. The integer SubjectId is inserted as is into the
                // onclick call, so choosing option 3 runs ChapterSelect(3).
                data += "<option onclick=\"ChapterSelect(" + sub.SubjectId + ")\">" + HttpUtility.HtmlEncode(sub.Name) + "</option>";
            }
            data += "</select>";
            return Json(new { html = data });
        }

        /// <summary>
        /// Lists the chapters of one subject in one class. The class is resolved by name, and the
        /// subject by the ID passed from ChapterSelect.
        /// </summary>
        public JsonResult getChapterName(string Name,int ID)
        {
            int classId = getId(Name);
            db context = new db();
            // First throws when this class and subject are not linked, so the request fails
            // instead of returning an empty list.
            var subjectClass = context.SubjectClass.First(x=>x.Class_Id==classId && x.Subject_Id==ID);
            string data = "<select id=\"ChapterSelector\"name=\"ChapterName\" >";
            foreach (Chapter ch in subjectClass.Chapter)
            {
                // Each option calls MainTopicSelect with its chapter id, which then calls
                // getMainTopic below with that id.
                data += "<option onclick=\"MainTopicSelect(" + ch.ChapterId + ")\">" + HttpUtility.HtmlEncode(ch.Name) + "</option>";
            }
            data += "</select>";
            return Json(new { html = data });
        }

        /// <summary>
        /// Last step of the dropdown chain. The options carry only encoded names and no click
        /// handler, so the chain ends here.
        /// </summary>
        public JsonResult getMainTopic(int ID)
        {
            var chapter = vasrepo.getChapterDetail(ID);
            string data = "<select id=\"MainTopicSelector\"name=\"MainTopicName\" >";
            foreach (MainTopic m in chapter.MainTopic)
            {
                data += "<option>" + HttpUtility.HtmlEncode(m.Name) + "</option>";
            }
            data += "</select>";
            return Json(new { html = data });
        }
        #endregion

        #region Data

        /// <summary>
        /// The pages in this region only check the admin session and render their views. Any data
        /// they show comes from elsewhere.
        /// </summary>
        public ActionResult Display()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View();
        }

        public ActionResult Users()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View();
        }

        public ActionResult Add()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View();
        }
        #endregion

        #region Mail
        /// <summary>
        /// Mail pages follow the same pattern: an admin check and then the view, with no model
        /// passed.
        /// </summary>
        public ActionResult Compose()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View();
        }
        public ActionResult MailBox()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View();
        }

        public ActionResult ReadMail()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }
        #endregion

        /// <summary>
        /// The table and add-form pages below render views without a model after the admin check.
        /// </summary>
        public ActionResult ClassTable()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        public ActionResult SubjectTable()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        public ActionResult ChapterTable()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        public ActionResult MainTopicTable()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        public ActionResult LectureTable()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        public ActionResult AddClass()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        public ActionResult AddSubject()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        public ActionResult AddChapter()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        public ActionResult AddMainTopic()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        public ActionResult AddLecture()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        public ActionResult AddQuiz()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        public ActionResult AddQuestions()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View();
        }

        // ADD FUNCTIONS

        public ActionResult Add_Class(string Class, string Description)
        {
            // Add_Class is the target of the add-class form. After the admin check it hands the
            // name and description to the repository and returns to the class list.
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            vasrepo.AddClass(Class, Description);
            return RedirectToAction("ClassTable");
        }

        /// <summary>
        /// Adds a subject under a class named by the form and then shows that class's detail page.
        /// </summary>
        public ActionResult Add_Subject(string Class, string Subject, string Description)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            vasrepo.AddSubject(Class, Subject, Description);

            // The class is looked up again by exact name to get the id for the redirect. If no
            // class has that name, First throws after the subject has already been added.
            return RedirectToAction("Detail_Of_Class/" + new db().Class.First(x => x.Name == Class).ClassId);
        }

        /// <summary>
        /// Resolves a subject name to an id within one class. Several subjects can share a name, so
        /// each candidate is tested for a SubjectClass link to classId. Example: subjects 3 and 7
        /// are both named Math, and class 2 links only to 7, so the result is 7. It returns 0 when
        /// no candidate is linked.
        /// </summary>
        public static int getSubID(int classId, string name)
        {
            db context = new db();
            var list = context.Subject.Where(x=>x.Name==name).ToList();
            foreach (Subject v in list)
            {
                
                SubjectClass s = context.SubjectClass.FirstOrDefault(x => x.Class_Id == classId && x.Subject_Id == v.SubjectId);
                if (s != null)
                    return v.SubjectId;
            }
            return 0;
        }

        public ActionResult Add_Chapter(string Class, string Subject, string Chapter, string Description,int chapterNo)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            // getId throws when the class name is unknown. getSubID instead returns 0 for an
            // unknown subject, and that 0 is passed on to AddChapter.
            int classId = getId(Class);
            int subjectId = getSubID(classId, Subject);

            vasrepo.AddChapter(classId, subjectId, Chapter, Description,chapterNo);
            // Unlike the other add actions, this one renders the view again instead of
            // redirecting.
            return View();
        }

        /// <summary>
        /// Exact, case-sensitive match on the class name. First throws when no class matches, which
        /// ends any action that calls it.
        /// </summary>
        public static int getId(string name)
        {
            return new db().Class.First(x => x.Name == name).ClassId;
        }

        /// <summary>
        /// Finds the chapters of the subject with this name that is linked to classId, checking
        /// same-named subjects in turn as getSubID does. Each First that finds no link throws, and
        /// the empty catch leaves s null so the loop moves to the next candidate. It returns null
        /// when no candidate is linked.
        /// </summary>
        public static List<Chapter> getChapters(int classId, string subjectName)
        {
            db context = new db();
            var list = context.Subject.Where(x => x.Name == subjectName).ToList();
            foreach (Subject v in list)
            {
                SubjectClass s = null;
                try
                {
                    s = context.SubjectClass.First(x => x.Class_Id == classId && x.Subject_Id == v.SubjectId);
                }
                catch (Exception)
                {
                }
                if (s != null)
                    return s.Chapter.ToList();
            }
            return null;
        }

        /// <summary>
        /// Case-insensitive match: both sides are lowercased, so "Algebra" finds a chapter stored
        /// as "ALGEBRA". It returns the first matching chapter's main topics, or null when none
        /// matches.
        /// </summary>
        public static List<MainTopic> getMainTopic(List<Chapter> list, string Name)
        {
            Name = Name.ToLower();
            foreach (Chapter c in list)
            {
                string s = c.Name.ToLower();
                if (s == Name)
                    return c.MainTopic.ToList();
            }
            return null;
        }

        /// <summary>
        /// Same case-insensitive match as the overload above, but it returns the chapter id, or 0
        /// when none matches. Add_MainTopic relies on that 0.
        /// </summary>
        public static int getChapterId(List<Chapter> list, string Name)
        {
            Name = Name.ToLower();
            foreach (Chapter c in list)
            {
                string s = c.Name.ToLower();
                if (s == Name)
                    return c.ChapterId;
            }
            return 0;
        }

        /// <summary>
        /// Case-insensitive name match over main topics. It returns the matching topic's lectures,
        /// or null when none matches.
        /// </summary>
        public static List<Lecture> getLecture(List<MainTopic> list, string Name)
        {
            Name = Name.ToLower();
            foreach (MainTopic c in list)
            {
                string s = c.Name.ToLower();
                if (s == Name)
                    return c.Lecture.ToList();
            }
            return null;
        }

        /// <summary>
        /// Duplicate test for a new lecture. The name test is a lowercased substring test, while
        /// the description test is exact and case-sensitive. Example: an existing lecture "Intro to
        /// Algebra" makes the new name "algebra" count as a duplicate, as does any lecture whose
        /// Description is identical.
        /// </summary>
        public static bool getSpecificLecture(List<Lecture> list, string Name,string Description)
        {
            Name = Name.ToLower();
            foreach (Lecture c in list)
            {
                string s = c.Name.ToLower();
                if (s.Contains(Name) || c.Description==Description)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Add_Lecture walks from class name to subject, chapter and main topic using the helpers
        /// above, then inserts the lecture unless a similar one already exists. Each step depends
        /// on the previous one having found a match.
        /// </summary>
        [HttpPost]
        public ActionResult Add_Lecture(string Class, string SubjectName, string ChapterName, string MainTopicName, string Name, string Description)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            int ClassId = getId(Class);

            var context = new db();

            var chapters = getChapters(ClassId, SubjectName);

            var topiclist = getMainTopic(chapters, ChapterName);

            var list = getLecture(topiclist, MainTopicName);

            // The main topic id comes from an exact, case-sensitive comparison, while getLecture
            // matched without regard to case. The two lookups can disagree on a name that differs
            // only in case.
            int mainTopicId = topiclist.First(x => x.Name == MainTopicName).MainTopicId;

            // The insert is skipped without any message when getSpecificLecture finds a similar
            // lecture. The redirect below happens either way.
            if (!getSpecificLecture(list, Name, Description))
            {
                Lecture l = new Lecture();
                l.Name = Name;
                l.Description = Description;
                l.MainTopic_Id = mainTopicId;
                // Every lecture inserted here gets LectureNo 1, whatever lectures the topic
                // already has.
                l.LectureNo = 1;
                context.Lecture.Add(l);
                context.SaveChanges();
            }
            return RedirectToAction("Detail_Of_MainTopic/" + mainTopicId);
        }

        /// <summary>
        /// Add_MainTopic resolves the chapter by class, subject and chapter names and inserts the
        /// topic only when a chapter was found.
        /// </summary>
        [HttpPost]
        public ActionResult Add_MainTopic(string Class, string SubjectName, string ChapterName, string MainTopicName, string Description)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            int ClassId = getId(Class);

            var context = new db();

            var chapters = getChapters(ClassId, SubjectName);

            int chapterId = getChapterId(chapters, ChapterName);

            // A chapter id of 0 means no chapter matched, so nothing is saved. The redirect then
            // goes to Detail_Of_Chapter/0.
            if (chapterId != 0)
            {
                MainTopic m = new MainTopic();
                m.Name = MainTopicName;
                m.Description = Description;
                m.Chapter_Id = chapterId;
                // As with lectures, MainTopicNo is always set to 1 here.
                m.MainTopicNo = 1;
                context.MainTopic.Add(m);
                context.SaveChanges();
            }
            return RedirectToAction("Detail_Of_Chapter/" + chapterId);
        }

        public ActionResult Add_Quiz()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View();
        }

        /// <summary>
        /// The form posts one array per field, and entry i of each array belongs to question i.
        /// Statement decides how many questions there are. Every other array needs at least that
        /// many entries, or the indexing throws.
        /// </summary>
        public ActionResult Add_Questions(int MainTopic_Id, string[] Statement, string[] Option_A, string[] Option_B, string[] Option_C, string[] Option_D, string[] Correct)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            string[][] questions = new string[Statement.Length][];
            for (int i = 0; i < Statement.Length; i++)
            {
                // Each row keeps a fixed order: statement, options A to D, then the correct
                // answer. Example: with two statements, questions[1] holds Statement[1],
                // Option_A[1] through Option_D[1] and Correct[1].
                questions[i] = new string[] { Statement[i], Option_A[i], Option_B[i], Option_C[i], Option_D[i], Correct[i] };
            }
            vasrepo.AddQuiz(MainTopic_Id, questions, 1);

            return View();
        }

        // UPDATE

        public ActionResult UpdateClass(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            
            // UpdateClass loads the class through the repository as the edit form's model. The
            // Update_Class action below saves the posted form.
            return View(vasrepo.getClassDetail(id));
        }

        public ActionResult UpdateSubject(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            
            // Edit forms for subjects, chapters, main topics, lectures and questions follow the
            // same pattern, each loading its record by id.
            return View(vasrepo.getSubjectDetail(id));
        }

        public ActionResult UpdateChapter(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View(vasrepo.getChapterDetail(id));
        }

        public ActionResult UpdateMainTopic(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View(vasrepo.getMainTopicDetail(id));
        }

        public ActionResult UpdateLecture(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View(vasrepo.getLectureDetail(id));
        }

        public ActionResult UpdateQuiz()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View();
        }

        public ActionResult UpdateQuestion(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            
            return View(vasrepo.getQuestionDetail(id));
            
        }

        //DETAIL
       
        public ActionResult Detail_Of_StudentTeacherClass()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View();
        }

        /// <summary>
        /// Parent, teacher and student detail pages all load the same kind of record through
        /// vasrepo.getUser. The views differ, not the lookup.
        /// </summary>
        public ActionResult Detail_Of_Parent(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View(vasrepo.getUser(id));
        }

        /// <summary>
        /// The detail pages below are the redirect targets of the add, delete and update actions.
        /// Each loads its record through the matching repository getter.
        /// </summary>
        public ActionResult Detail_Of_Class(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View(vasrepo.getClassDetail(id));
        }

        public ActionResult Detail_Of_Subject(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View(vasrepo.getSubjectDetail(id));
        }

        public ActionResult Detail_Of_Chapter(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View(vasrepo.getChapterDetail(id));
        }

        public ActionResult Detail_Of_MainTopic(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View(vasrepo.getMainTopicDetail(id));
        }

        public ActionResult Detail_Of_Lecture(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View(vasrepo.getLectureDetail(id));
        }

        public ActionResult Detail_Of_Quiz()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View();
        }

        public ActionResult Detail_Of_Question(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }


            return View(vasrepo.getQuestionDetail(id));
        }

        public ActionResult Detail_Of_Teacher(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View(vasrepo.getUser(id));
        }

        public ActionResult Detail_Of_Student(int id)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            return View(vasrepo.getUser(id));
        }

        // UPDATE FUNCTIONS

        public ActionResult Update_Class(Class obj)
        {
            // Update_Class receives a model-bound Class from the posted form, saves it through the
            // repository and reloads its detail page. The redirect uses the id posted with the
            // form, so that id must identify the edited row.
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            vasrepo.updateClass(obj);
            return RedirectToAction("Detail_Of_Class/" + obj.ClassId);
        }

        public ActionResult Update_Subject(Subject obj)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            // Same save-then-show pattern for subjects, keyed by the posted SubjectId.
            vasrepo.updateSubject(obj);
            return RedirectToAction("Detail_Of_Subject/" + obj.SubjectId);
        }

        public ActionResult Update_Chapter(Chapter obj)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            // Chapters use the same pattern, keyed by the posted ChapterId.
            vasrepo.updateChapter(obj);
            return RedirectToAction("Detail_Of_Chapter/" + obj.ChapterId);
        }

        public ActionResult Update_MainTopic(MainTopic obj)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            // Main topics use the same pattern, keyed by MainTopicId.
            vasrepo.updateMainTopic(obj);
            return RedirectToAction("Detail_Of_MainTopic/" + obj.MainTopicId);
        }

        public ActionResult Update_Lecture(Lecture obj)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }

            // Lectures use the same pattern, keyed by LectureId.
            vasrepo.updateLecture(obj);
            return RedirectToAction("Detail_Of_Lecture/" + obj.LectureId);
        }

        public ActionResult Update_Quiz()
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }
            

            return View();
        }

        /// <summary>
        /// Questions are bound as Quiz objects, and the redirect uses the posted QuestionId.
        /// </summary>
        public ActionResult Update_Question(Quiz obj)
        {
            UserProfile UP = (UserProfile)(Session["user"]);
            if (UP == null || UP.Type != "Admin")
            {
                return RedirectToAction("Authenticate", "Error");
            }
            

            vasrepo.updateQuestion(obj);
            return RedirectToAction("Detail_Of_Question/" + obj.QuestionId);
        }
    }
}
