/*
 * Handles teacher requests: adding lectures, quizzes, comments and replies, joining classes,
 * enrolling students, and building quiz question sets. Most actions first require Session["user"]
 * to hold a UserProfile whose Type is "Teacher", redirecting to the Error controller's
 * Authenticate action otherwise, and then take the teacher's id from Session["Id"]. The static
 * helpers form a chain: a class name becomes an id, then chapters, main topics and lectures are
 * picked by name, each step narrowing the list from the one before. Writes go through a new db
 * instance per action, while most reads go through adrepo and vasrepo. The JSON actions return
 * hand-built HTML fragments with user names HTML-encoded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity.Migrations;
using Test_MVC.Models;
using System.Data;
using System.Data.SqlClient;
using System.Data.Entity;

namespace Test_MVC.Controllers
{
    public class TeacherController : Controller
    {

        /// <summary>
        /// Set from the STC argument in the constructor and used for subject lists, student search
        /// and student enrollment.
        /// </summary>
        IClass vasrepo;
        /// <summary>
        /// Set from the Admin argument and used for the user, lecture, main topic, chapter and
        /// subject class lookups, and for adding a teacher to a class.
        /// </summary>
        IAdmin adrepo;
        public static int publicClassId;
        public static string[] publicChapter;

        public TeacherController(STC repo, Admin ad)
        {
            adrepo = ad;
            vasrepo = repo;
        }


        /// <summary>
        /// Returns the ClassId of the first class whose Name equals c exactly. First throws
        /// InvalidOperationException when no class matches, so an unknown name fails the calling
        /// action.
        /// </summary>
        public static int getId(string c)
        {
            db d = new db();


            return d.Class.First(x => x.Name == c).ClassId;
        }


        /// <summary>
        /// Loads every subject named subjectName and returns the chapters of the first one linked
        /// to classId through SubjectClass. Returns null when no subject has that name or none is
        /// linked to the class.
        /// </summary>
        public static List<Chapter> getChapters(int classId, string subjectName)
        {
            db d = new db();

            List<Subject> Sub = d.Subject.Where(x => x.Name == subjectName).ToList();


            SubjectClass sc = null;


            foreach (Subject v in Sub)
            {
                try
                {
                    // First throws when this subject has no link to the class, and the empty catch
                    // skips it. sc is still null here, because any earlier match would already
                    // have returned.
                    sc = d.SubjectClass.First(x => x.Class_Id == classId && x.Subject_Id == v.SubjectId);
                }
                catch (Exception)
                {
                }
                if (sc != null) return sc.Chapter.ToList();
            }

            return null;
        }



        /// <summary>
        /// Matches the chapter name exactly, ignoring case, and returns the first matching
        /// chapter's main topics, or null. A null list, which getChapters returns when nothing
        /// matches, throws in the foreach.
        /// </summary>
        public static List<MainTopic> getMainTopic(List<Chapter> list, string Name)
        {
            Name = Name.ToLower();

            foreach (Chapter c in list)
            {
                string ss = c.Name.ToLower();
                if (ss == Name)
                {
                    return c.MainTopic.ToList();
                }
            }

            return null;
        }

        /// <summary>
        /// Same case-insensitive exact match as getMainTopic, one level down: returns the first
        /// matching main topic's lectures, or null.
        /// </summary>
        public static List<Lecture> getLecture(List<MainTopic> list, string Name)
        {
            Name = Name.ToLower();

            foreach (MainTopic c in list)
            {
                string ss = c.Name.ToLower();
                if (ss == Name)
                {
                    return c.Lecture.ToList();
                }
            }

            return null;
        }


        /// <summary>
        /// Counts a lecture as already present when it belongs to teacher id and either its
        /// lowercased name contains Name or its Description equals Description (case-sensitive).
        /// Example: an existing "Intro to Algebra" matches a new Name "algebra".
        /// </summary>
        public static bool getSpecificLecture(List<Lecture> list, string Name, string Description, int id)
        {
            Name = Name.ToLower();

            foreach (Lecture c in list)
            {
                if (c.Teacher_Id == id)
                {
                    string ss = c.Name.ToLower();
                    if (ss.Contains(Name) || c.Description == Description)
                        return true;
                }
            }
            return false;
        }






        /// <summary>
        /// Resolves class, chapter and main topic by name, then adds the lecture for the session
        /// teacher unless getSpecificLecture finds a similar one. Either way it redirects to that
        /// main topic's Topic view.
        /// </summary>
        [HttpPost]
        public ActionResult Add_Lecture(String Class, String SubjectName, String ChapterName, String MainTopicName, String Name, String Description)
        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }

            // Get Class Id
            int classId = getId(Class);



            // Int Ids
            db d = new db();
            List<Chapter> chapters = getChapters(classId, SubjectName);
            List<MainTopic> mainTopics = getMainTopic(chapters, ChapterName);
            int Id = (int)Session["Id"];

           
            List<Lecture> lectures = getLecture(mainTopics, MainTopicName);
          
            // This match is case-sensitive, unlike getLecture above, so a MainTopicName that
            // differs only in case finds lectures there but throws here.
            int ID_of_MainTopic = mainTopics.First(x => x.Name == MainTopicName).MainTopicId;

            // if lecture exist dont add it.
            if (!getSpecificLecture(lectures, Name, Description, Id))
            {

                Lecture l = new Lecture();
                l.Name = Name;
                l.Description = Description;
                l.MainTopic_Id = ID_of_MainTopic;
                l.Teacher_Id = Id;
                // Every new lecture gets LectureNo 1. The number is not derived from existing
                // lectures.
                l.LectureNo = 1;
                d.Lecture.Add(l);
                d.SaveChanges();
            }
            // Adds the id to the action name, giving a route such as Topic/12.
            return RedirectToAction("Topic/" + ID_of_MainTopic);

        }





        /// <summary>
        /// Creates one Quiz per QuestionNo entry, reading the options and answer at the same index,
        /// so each parallel array must be at least as long as QuestionNo. Every question goes under
        /// one main topic of the chosen chapter and is then linked to the teacher's
        /// StudentTeacherClass for subject class id.
        /// </summary>
        [HttpPost]
        public ActionResult AddClassQuiz(int id, string[] QuestionNo, string[] Option_A, string[] Option_B, string[] Option_C, string[] Option_D, string[] Correct)
        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }

            int n = QuestionNo.Count();



            string chapName = Request["ChapterName"];
            List<Chapter> list = adrepo.getSubjectClassDetail(id).Chapter.ToList();


            chapName = chapName.ToLower();
            // Stays 0 when no chapter matches, and getChapterDetail is then called with 0.
            int chapterId = 0;

            foreach (Chapter c in list)
            {
                string ss = c.Name.ToLower();
                // The form value may be a comma-separated list. The first chapter in list whose
                // lowercased name is one of its entries, or equals the whole value, wins. Example:
                // "algebra,geometry" picks whichever of those two comes first in list.
                if (chapName.Split(',').Contains(ss) || chapName == ss)
                {
                    chapterId = c.ChapterId;
                    break;
                }
            }



            Chapter ch = adrepo.getChapterDetail(chapterId);


            int teacherId = (int)Session["Id"];

            db d = new db();


            // First throws when this teacher has no StudentTeacherClass for the subject class.
            StudentTeacherClass stc = d.StudentTeacherClass.First(x => x.Teacher_Id == teacherId && x.ClassSubjectId == id);

            // Takes the chapter's first matching main topic. First throws when the chapter has
            // none.
            int maintopicId = ch.MainTopic.First(x => x.Chapter_Id == ch.ChapterId).MainTopicId;
            // maintopic id found 

            List<Quiz> QuizList = new List<Quiz>();


            for (int i = 0; i < n; i++)
            {
                // Add Quiz 

                Quiz q = new Quiz();
                q.Statement = QuestionNo[i];
                q.Option_A = Option_A[i];
                q.Option_B = Option_B[i];
                q.Option_C = Option_C[i];
                q.Option_D = Option_D[i];
                q.Correct = Correct[i];
                q.MainTopic_Id = maintopicId;
                d.Quiz.Add(q);
                QuizList.Add(q);

            }


            // Saved before the ClassQuiz rows are built, so that each Quiz's QuestionId holds the
            // value assigned on save.
            d.SaveChanges();

            foreach (Quiz q in QuizList)
            {
                ClassQuiz cq = new ClassQuiz();
                cq.StudentTeacherClass_Id = stc.StudentTeacherClassId;
                // All questions added in one call share Quiz_No 1.
                cq.Quiz_No = 1;
                cq.Question_Id = q.QuestionId;
                d.ClassQuiz.Add(cq);

            }

            d.SaveChanges();

            return View();
        }


        /// <summary>
        /// Saves the posted Comment text on lecture id, with the session user and the current time,
        /// then redirects to that lecture's main topic.
        /// </summary>
        [HttpPost]
        public ActionResult Add_Comment(int id)

        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }

            Comment c = new Comment();
            // VALUES FROM VIEW.


            String comment = Request["Comment"];
            int LectId = id;
            int UserID = (int)HttpContext.Session["Id"];


            c.Comment1 = comment;
            c.Lecture_Id = LectId;
            c.User_Id = UserID;



            c.When = DateTime.Now;

            db d = new db();
            d.Comment.Add(c);
            d.SaveChanges();


            return RedirectToAction("Topic/" + adrepo.getLectureDetail(LectId).MainTopic_Id);


        }

        public ActionResult Lecture(int id)
        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }

            return View(adrepo.getLectureDetail(id));

        }

        /// <summary>
        /// Stores Name as a reply to comment id from the session user and returns the stored text
        /// as JSON for the page to show.
        /// </summary>
        public JsonResult SubmitReply(int id, string Name)
        {
            
            Reply r = new Reply();
            r.Comment_Id = id;
            r.Reply1 = Name;
            r.User_Id = (int)HttpContext.Session["Id"];
            r.when = DateTime.Now;

            db context = new db();

            context.Reply.Add(r);
            context.SaveChanges();

            return Json(new { data = r.Reply1});



        }


        /// <summary>
        /// Attaches the comment to a StudentTeacherClass rather than a lecture: id goes to
        /// StudentTeacherClass_Id, while Lecture_Id is fixed at 1 and Class at 0.
        /// </summary>
        public ActionResult Add_ClassComment(int id)

        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }


            Comment c = new Comment();
            // VALUES FROM VIEW.
            c.Comment1 = Request["Comment"];

            c.Lecture_Id = 1;
            c.User_Id = (int)HttpContext.Session["Id"];
            c.Class = 0;
            c.StudentTeacherClass_Id = id;
            c.When = DateTime.Now;

            db d = new db();
            d.Comment.Add(c);
            d.SaveChanges();


            // Puts the user id in the route, but Index takes the id from the session either way.
            return RedirectToAction("Index/" + c.User_Id);


        }



        // GET: Teacher
        public ActionResult Index(int id = 9)
        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }

            // The route id and its default of 9 are replaced by the session id, so the view always
            // shows the logged-in teacher.
            id = (int)Session["Id"];
            return View(adrepo.getUser(id));
        }


        public ActionResult AddLecture()
        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }

            return View();
        }


        /// <summary>
        /// Behaves like Index, rendering the session teacher's profile in the shak view.
        /// </summary>
        public ActionResult shak(int id = 9)
        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }


            id = (int)Session["Id"];
            return View(adrepo.getUser(id));

        }





        /// <summary>
        /// Adds the session teacher to the class and subject picked in the select lists built by
        /// getSubjectName, then returns to Index.
        /// </summary>
        public ActionResult AddSTC(String Class, String Subject)
        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }

            int id = (int)Session["Id"];
            adrepo.AddSTC(Class, Subject, id);
            return RedirectToAction("Index/" + id);
        }


        public ActionResult AddSTCStudent(string member, int STCID)
        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }

            // The integer result is passed through unchanged as flag for the calling script to
            // read.
            int success = vasrepo.AddSTCStudents(member, STCID);

            return Json(new { flag = success });
        }


        public JsonResult getLectureDetail(int lectId)
        {

            // Returns only the name and description, calling getLectureDetail once for each field.
            return Json(new { Name = adrepo.getLectureDetail(lectId).Name, Description = adrepo.getLectureDetail(lectId).Description });

        }

        public ActionResult getTopic(int id, int mainId)
        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }

            MainTopic main = adrepo.getMainTopicDetail(mainId);

            List<Lecture> templist = new List<Lecture>();

            foreach (Lecture l in main.Lecture)
            {
                // id comes from the route, not the session, so the list holds the lectures of
                // whichever teacher the caller names.
                if (l.Teacher_Id == id)
                {
                    templist.Add(l);
                }
            }

            return View(templist);
        }
        public ActionResult Topic(int id)
        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }

            return View(adrepo.getMainTopicDetail(id));
        }
        public ActionResult Class(int id)
        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }

            return View(adrepo.getSubjectClassDetail(id));
        }

        public ActionResult SelectChapters(int id)
        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }

            return View(adrepo.getSubjectClassDetail(id));
        }

        /// <summary>
        /// Builds a text input filled with the user's encoded UserName. Its name, member, matches
        /// the parameter AddSTCStudent reads.
        /// </summary>
        public JsonResult getStudent(int UserId)
        {
            String result;
            result = "<input type=\"text\" placeholder=\"Enter email\"";
            result += "value=\"" + HttpUtility.HtmlEncode(adrepo.getUser(UserId).UserName) + "\"";
            result += "style=\"width:80%; \"" +
                         "id=\"member\"" +
                         "name=\"member\" />";

            return Json(new { data = result });
        }

        /// <summary>
        /// Builds a select named Subject with one option per subject vasrepo returns for Name. The
        /// name matches the Subject parameter of AddSTC.
        /// </summary>
        public JsonResult getSubjectName(string Name)
        {
            var Subject = vasrepo.getSubject(Name);
            String result;
            result = "<select id=\"SubjectSelector\"" +
                               "name=\"Subject\" >";
            foreach (var v in Subject)
            {
                result += "<option>" + HttpUtility.HtmlEncode(v.Name) + "</option>";
            }
            result += "</select>";
            return Json(new { data = result });
        }


        /// <summary>
        /// Lists matching students as li items whose click calls the page's myFunction with the
        /// UserId. A null result gives one message item, while an empty list gives an empty ul.
        /// </summary>
        public JsonResult getStudentsName(string Name, int stcId)
        {
            var list = vasrepo.getStudentsName(Name, stcId);
            String result;

            result = "<ul id=\"list\">";

            if (list == null)
            {
                result += "<li >No Name is Available. Again Try.</li>";
            }
            else
            {
                foreach (UserProfile v in list)
                {
                    result += "<li onclick=\"myFunction(" + v.UserId + ")\"" +
                        "id=\"" + HttpUtility.HtmlEncode(v.UserName) + "\"" +
                        "name=\"UserName\">" + HttpUtility.HtmlEncode(v.UserName) + "</li>";
                }
            }
            result += "</ul>";

            return Json(new { data = result });
        }


        /// <summary>
        /// A single Random shared across all requests. SelectQuestions draws from it.
        /// </summary>
        public static Random ran = new Random();



        /// <summary>
        /// Picks questions from the chapters named in chapter and passes them all to the view in
        /// ViewBag.qList. Only the first five question ids are stored in Session["quiz"].
        /// </summary>
        public ActionResult SelectQuestions(int id, string[] chapter)
        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }

            List<Quiz> finalList = new List<Quiz>();
            try
            {

                SubjectClass sc = adrepo.getSubjectClassDetail(id);

                db d = new db();
                List<Chapter> SelectedChapters = new List<Chapter>();

                foreach (String ch in chapter)
                {
                    foreach (Chapter _ch in sc.Chapter)
                    {
                        // Chapter names must match exactly, including case. A name that appears
                        // twice in chapter adds its chapter twice.
                        if (_ch.Name == ch)
                            SelectedChapters.Add(_ch);

                    }
                }

                List<int> ranNumbers = new List<int>();

                int chapters = SelectedChapters.Count();


                // Integer division sets the pass count: 3 chapters give 40 / 3 + 1 = 14 passes,
                // and 1 chapter gives 41. With no chapter matched, dividing by zero throws and the
                // catch below ends the selection.
                for (int i = 0; i < (40 / chapters) + 1; i++)
                {
                    int before = i;

                    // The upper bound shrinks each pass: pass 0 draws 0 to 59, and pass 5 draws 0
                    // to 54. A repeated non-zero value decrements i so the pass is drawn again. A
                    // 0 is never stored, so that pass adds nothing.
                    int ran_int = ran.Next(60 - i);

                    for (int j = 0; j < ranNumbers.Count(); j++)
                    {
                        if (ranNumbers[j] == ran_int && ran_int > 0)
                        {
                            i--;
                            break;
                        }
                    }

                    if (before == i && ran_int != 0)
                        ranNumbers.Add(ran_int);
                }


                List<List<Quiz>> listq = new List<List<Quiz>>();

                foreach (Chapter q in SelectedChapters)
                {
                    List<MainTopic> mainTopicList = q.MainTopic.ToList();

                    foreach (MainTopic obj in mainTopicList)
                    {
                        List<Quiz> uptodateQ = d.Quiz.Where(x => x.MainTopic_Id == obj.MainTopicId).ToList();
                        listq.Add(uptodateQ);
                    }
                }
                // Takes the i-th question from every main topic that has one, for i up to the
                // count of ranNumbers, which interleaves the topics. Example: topics holding 3 and
                // 1 questions give topic1[0], topic2[0], topic1[1], topic1[2].
                for (int i = 0; i < ranNumbers.Count(); i++)
                {
                    for (int j = 0; j < listq.Count(); j++)
                    {
                        if (i < listq[j].Count())
                            finalList.Add(listq[j][i]);
                    }
                }


            }
            catch (Exception) { }


            // Any exception in the block above, including a null chapter array, is swallowed and
            // leaves finalList with whatever it held by then. Math.Min caps the stored ids at five
            // and allows an empty finalList.
            int[] quizId = new int[Math.Min(5, finalList.Count())];

            for (int i = 0; i < quizId.Count(); i++)
            {
                quizId[i] = finalList[i].QuestionId;
            }

            ViewBag.qList = finalList;
            Session["quiz"] = quizId;

            return View();
        }


        public ActionResult AddQuestions(int id)
        {
            UserProfile u = (UserProfile)Session["user"];
            if (u == null || u.Type != "Teacher")
            { return RedirectToAction("Authenticate", "Error"); }

            return View(adrepo.getSubjectClassDetail(id));
        }
    }
}
