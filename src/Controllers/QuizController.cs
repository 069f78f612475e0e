/*
 * Builds and scores quizzes. AttemptQuiz gathers questions from the chosen chapters of a subject
 * class and stores the first five ids in session key "quiz". QuizResult must follow it: it reads
 * that array back, compares each posted answer with the question's Correct value, and keeps the
 * score and details in session.
 */
using System;
using Test_MVC.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace Test_MVC.Controllers
{
    public class QuizController : Controller
    {
        /// <summary>
        /// Static, so every request draws from one shared random sequence.
        /// </summary>
        public static Random ran = new Random();

        IAdmin adrepo;

        public QuizController(Admin ad)
        {
            adrepo = ad;
        }
                

        [HttpPost]
        public ActionResult QuizResult()
        {
            int[] arr = (int[])Session["quiz"];
            String[] ansArray = new String[arr.Count()];
            for (int i = 0; i < ansArray.Count(); i++)
            {
                // Each answer is read from the form field named after its question's id.
                ansArray[i] = Request[arr[i] + ""];
            }
            int count = 0;
            List<Quiz> resultList = new List<Quiz>();
            for (int x = 0; x < arr.Count(); x++)
            {
                Quiz q = adrepo.getQuestionDetail(arr[x]);
                if (q.Correct == ansArray[x])
                {
                    count++;
                }
                resultList.Add(q);
            }
            // Percentage correct, e.g. 3 of 5 gives 60; an empty array gives 0/0, which is NaN for
            // a double.
            double result = (double)count / arr.Count() * 100;
            Session["result"] = result;
            Session["userAns"] = ansArray;
            Session["resultList"] = resultList;
            return View(resultList);
        }
        //
        // GET: /Quiz/

        public ActionResult Index()
        {
           // Picks the first SubjectClass whose SubClassId equals its 1-based position, e.g. ids
           // 3,2 pick the second; if none matches, an empty SubjectClass is shown.
           int count=1;
           List<SubjectClass> l = new db().SubjectClass.ToList();
            SubjectClass c = new SubjectClass();
            foreach (SubjectClass item in l)
            {
                if (item.SubClassId == count++)
                {
                    c = item;
                    break;
                }
            }
            
            return View(c);
        }

        public ActionResult AttemptQuiz(int id, String[] chapter)
        {
            List<Quiz> quizList = new List<Quiz>();
            try
            {
            SubjectClass sc = adrepo.getSubjectClassDetail(id);
            db d = new db();
            List<Chapter> chapterList = new List<Chapter>();
            foreach (String item in chapter)
            {
                foreach (Chapter cc in sc.Chapter)
                {
                    if (cc.Name == item)
                    {
                        chapterList.Add(cc);
                    }
                }
            }
            {
                List<int> lst = new List<int>();

                // Runs 40 / chapters + 1 rounds, e.g. 21 for two chapters; a repeated positive
                // draw steps x back to redraw, and a zero draw uses up a round without being
                // added.
                for (int x = 0; x < 40 / chapterList.Count() + 1; x++)
                {
                    int i = x;
                    int val = ran.Next(60 - x);

                    for (int j = 0; j < lst.Count(); j++)
                    {
                        if ((lst[j] == val) && (val>0))
                        {
                            x--;
                            break;
                        }
                    }

                    if ((i == x) && (val!=0))
                    {
                        lst.Add(val);
                    }
                }

                List<List<Quiz>> bigList = new List<List<Quiz>>();
                foreach (Chapter ch in chapterList)
                {
                    List<MainTopic> listMT = ch.MainTopic.ToList();
                    foreach (MainTopic obj in listMT)
                    {
                        List<Quiz> listQZ = d.Quiz.Where(x => x.MainTopic_Id == obj.MainTopicId).ToList();
                        bigList.Add(listQZ);
                    }
                }
                // Round q takes the q-th question of each main topic that has one, so topics A (3
                // questions) and B (1) over two rounds give A0, B0, A1.
                for (int q = 0; q < lst.Count(); q++)
                {
                    for (int w = 0; w < bigList.Count(); w++)
                    {
                        if (q < bigList[w].Count())
                            quizList.Add(bigList[w][q]);
                    }
                }
            }
            }
            catch (Exception)
            {
                
            }
            // An exception above, such as dividing by zero when no chapter name matches, keeps
            // quizList as far as it got, and at most its first five ids are stored.
            int[] arr = new int[Math.Min(5, quizList.Count())];
            for (int x = 0; x < arr.Count(); x++)
            {
                arr[x] = quizList[x].QuestionId;
            }
            ViewBag.qList = quizList;
            Session["quiz"] = arr;
            return View();
        }
    }
}
