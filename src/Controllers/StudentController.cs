/*
 * Serves the student pages of an MVC site, plus one teacher page. Nearly every action first reads
 * the UserProfile kept in Session["user"] and sends the caller to Error/Authenticate unless its
 * Type matches: "Teacher" for shak and "Student" for the others. Lookups go through the two
 * repository fields set in the constructor, while comments, replies and quiz results are written
 * straight to new db contexts. The current user's id is read from Session["Id"]. The quiz needs a
 * fixed order of calls: AttemptQuiz stores the question ids in Session["quiz"], and QuizResult
 * reads that array to grade the submitted form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Test_MVC.Models;

namespace Test_MVC.Controllers
{
    public class StudentController : Controller
    {
        IAdmin adrepo;
        IClass vasrepo;
        /// <summary>
        /// The concrete Admin and STC instances are kept only through their IAdmin and IClass
        /// interfaces.
        /// </summary>
        public StudentController(Admin ad, STC obj)
        {
            adrepo = ad;
            vasrepo = obj;
        }
        public ActionResult shak(int id = 9)
        {
            UserProfile uc = (UserProfile)Session["user"];

            if (uc == null || uc.Type != "Teacher")
            {
                return RedirectToAction("Authenticate", "Error");
            }
            // The id argument and its default are always replaced here, so the view always gets
            // the logged-in user's record.
            id = (int)Session["Id"];
            return View(adrepo.getUser(id));
        }

        [HttpPost]
        public ActionResult Add_Comment(int id)
        {
            UserProfile uc = (UserProfile)Session["user"];

            if (uc == null || uc.Type != "Student")
            {
                return RedirectToAction("Authenticate", "Error");
            }
            // Comment1 comes from the posted form field "Comment", and the timestamp is local
            // server time.
            Comment comment = new Comment()
            {
                Comment1 = Request["Comment"],
                Lecture_Id = id,
                User_Id = (int)HttpContext.Session["Id"],
                When = System.DateTime.Now
            };
            (new db() { Comment = { comment } }).SaveChanges();
            // Goes back to the topic that owns the lecture. For example, a lecture whose
            // MainTopic_Id is 4 redirects to "Topic/4".
            return RedirectToAction("Topic/" + adrepo.getLectureDetail(id).MainTopic_Id);
        }

        /// <summary>
        /// Reads no Session["user"] and checks no role. The int cast of Session["Id"] runs before
        /// anything is saved.
        /// </summary>
        public JsonResult SubmitReply(int id, string Name)
        {
            Reply obj = new Reply()
            {
                Comment_Id = id,
                Reply1 = Name,
                User_Id = (int)HttpContext.Session["Id"],
                when = System.DateTime.Now
            };
            (new db() { Reply = { obj } }).SaveChanges();
            // The user name and the reply text are both HTML-encoded before they are joined into
            // the markup. The name is looked up through a second context, and First throws if no
            // profile matches.
            string result = "<div style=\"margin-left:0%\"><p><img src=\"../../Content/images/\" width=\" 40px\" height=\"40px\" /> <a style=\"margin-right:3%\">" + HttpUtility.HtmlEncode(new db().UserProfile.First(x => x.UserId == obj.User_Id).UserName) + "</a>" + HttpUtility.HtmlEncode(obj.Reply1) + "</p> </div><hr />";
            // The client receives the fragment in the "result" property.
            return Json(new { result = result });
        }

        public ActionResult Lecture(int id)
        {
            UserProfile uc = (UserProfile)Session["user"];

            if (uc == null || uc.Type != "Student")
            {
                return RedirectToAction("Authenticate", "Error");
            }
            return View(adrepo.getLectureDetail(id));
        }

        public ActionResult Add_ClassComment(int id)
        {
            UserProfile uc = (UserProfile)Session["user"];

            if (uc == null || uc.Type != "Student")
            {
                return RedirectToAction("Authenticate", "Error");
            }
            // Lecture_Id and Class are fixed values here. The route id links the comment to a
            // StudentTeacherClass.
            Comment obj = new Comment()
            {
                Comment1 = Request["Comment"],
                Lecture_Id = 1,
                User_Id = (int)HttpContext.Session["Id"],
                Class = 0,
                StudentTeacherClass_Id = id,
                When = System.DateTime.Now
            };
            (new db() { Comment = { obj } }).SaveChanges();
            // Returns to the commenter's own Index page.
            return RedirectToAction("Index/" + obj.User_Id);
        }

        public ActionResult Index(int id)
        {
            UserProfile uc = (UserProfile)Session["user"];

            if (uc == null || uc.Type != "Student")
            {
                return RedirectToAction("Authenticate", "Error");
            }
            return View(adrepo.getUser(id));
        }

        public ActionResult QuizResult()
        {
            UserProfile uc = (UserProfile)Session["user"];

            if (uc == null || uc.Type != "Student")
            {
                return RedirectToAction("Authenticate", "Error");
            }
            // Question ids, in the order AttemptQuiz stored them.
            int[] array = (int[])Session["quiz"];

            string[] answer = new string[array.Count()];
            for (int i = 0; i < answer.Count(); i++)
            {
                // Each answer is read from the form field named after its question id. For
                // example, question 12 is read from Request["12"], and a missing field gives null.
                answer[i] = Request[array[i] + ""];
            }
            int result = 0;
            List<Quiz> l = new List<Quiz>();
            for (int i = 0; i < array.Count(); i++)
            {
                Quiz q = adrepo.getQuestionDetail(array[i]);
                // This is an exact string match, so a null answer never matches a non-null
                // Correct.
                if (q.Correct == answer[i])
                {
                    result++;
                }
                l.Add(q);
            }
            // Gives a percentage: 3 correct out of 4 gives 75.0. With an empty array this is 0/0
            // in double arithmetic, which gives NaN.
            double r = (double)result / array.Count() * 100;
            Session["result"] = r;
            Session["userAns"] = answer;
            Session["resultList"] = l;
            // A Result row is saved only when there is at least one question.
            if (array.Count() > 0)
            {
                int first = array[0];
                db d = new db();
                // The ClassQuiz row is found through the first question's id. ObtainedMarks holds
                // the raw count of correct answers, not the percentage.
                d.Result.Add(new Result() { ObtainedMarks = result, TotalMarks = array.Count(), ClassQuiz_Id = d.ClassQuiz.First(x => x.Question_Id == first).ClassQuizId, Student_Id = uc.UserId });
                d.SaveChanges();
            }
            return View(l);
        }

        public ActionResult AttemptQuiz(int id)
        {
            UserProfile uc = (UserProfile)Session["user"];

            if (uc == null || uc.Type != "Student")
            {
                return RedirectToAction("Authenticate", "Error");
            }
            db d = new db();
            // Any exception, such as First finding no StudentTeacherClass, is swallowed and the
            // view still renders. In that case Session["quiz"] keeps whatever it held before.
            try
            {

                StudentTeacherClass stc = d.StudentTeacherClass.First(x => x.StudentTeacherClassId == id);

                // Only rows with Quiz_No == 1 are used. The list l and the id array keep the same
                // order, so index i in QuizResult refers to the same question.
                List<ClassQuiz> cq = stc.ClassQuiz.Where(x => x.Quiz_No == 1).ToList();
                List<Quiz> l = new List<Quiz>();
                foreach (var item in cq)
                {
                    Quiz q = d.Quiz.First(x => x.QuestionId == item.Question_Id);
                    l.Add(q);
                }
                int[] array = new int[l.Count()];
                ViewBag.qList = l;
                for (int i = 0; i < l.Count; i++)
                {
                    array[i] = l[i].QuestionId;
                }
                Session["quiz"] = array;
            }
            catch (Exception)
            {
            }

            return View();
        }
        public ActionResult AddSTCStudent(string member, int STCID)
        {
            UserProfile uc = (UserProfile)Session["user"];

            if (uc == null || uc.Type != "Student")
            {
                return RedirectToAction("Authenticate", "Error");
            }
            // member and STCID are passed to the repository unchanged. The student is then sent
            // back to their own Index page.
            vasrepo.AddSTCStudents(member, STCID);
            return RedirectToAction("Index/" + uc.UserId);
        }

        public ActionResult Topic(int id)
        {
            UserProfile uc = (UserProfile)Session["user"];

            if (uc == null || uc.Type != "Student")
            {
                return RedirectToAction("Authenticate", "Error");
            }
            return View(adrepo.getMainTopicDetail(id));
        }

        public ActionResult Class(int id)
        {
            UserProfile uc = (UserProfile)Session["user"];

            if (uc == null || uc.Type != "Student")
            {
                return RedirectToAction("Authenticate", "Error");
            }
            return View(adrepo.getSubjectClassDetail(id));
        }
        public ActionResult Progress()
        {
            UserProfile uc = (UserProfile)Session["user"];

            if (uc == null || uc.Type != "Student")
            {
                return RedirectToAction("Authenticate", "Error");
            }
            return View();
        }
    }
}
