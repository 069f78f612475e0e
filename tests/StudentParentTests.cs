/*
 * Checks the student and parent roles on top of teacher classes. A student joins a class, talks in
 * it, studies its lectures and takes its quiz. A parent finds the student, links the student as a
 * child and reads the student's results. StudentWithQuiz builds the shared quiz case, and
 * ResultRow gives the progress row that both roles must see.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Test_MVC.Tests
{
    public class StudentParentTests
    {
        // A student who joined the second of two teachers' classes whose quizzes have the same three questions,
        // and answered it with two right; returns the second class's tree.
        static async Task<(User Student, string Result, Tree Tree)> StudentWithQuiz()
        {
            var quiz = new List<(string, string)>();
            // Each question's text names its right letter, which lets the attempt page be parsed
            // for the answers.
            foreach (char right in "ABC")
            {
                quiz.AddRange(new[] { ("QuestionNo", Site.Unique("Class question right " + right + " ")), ("Option_A", "a"), ("Option_B", "b"), ("Option_C", "c"), ("Option_D", "d"), ("Correct", right.ToString()) });
            }
            (User Teacher, Tree Tree, string Page) taught = default;
            // Both teachers get the same questions, and only the class from the second pass is
            // kept.
            for (int i = 0; i < 2; i++)
            {
                taught = await TeacherTests.TeacherWithClass();
                await taught.Teacher.Client.Post("/Teacher/AddClassQuiz/" + Site.Link(taught.Page, "Teacher/Class/"), quiz.Append(("ChapterName", taught.Tree.Chapter)).ToArray());
            }
            var (_, t, page) = taught;
            var student = await Site.SignUp("Student");
            var (index, _) = await student.Client.Post("/Student/AddSTCStudent", ("member", student.Name), ("STCID", Site.Link(page, "Add_ClassComment/").ToString()));
            var attempt = await student.Client.Get("/Student/AttemptQuiz/" + Site.Link(index, "AttemptQuiz/"));
            // Captures each question's right letter and the name of its radio group, which is the
            // question id.
            var questions = Regex.Matches(attempt, "right ([ABCD]) [^<]*</p>\\s*<p><label><input type=\"radio\" name=\"([0-9]+)\"");
            Assert.Equal(3, questions.Count);
            // The first two answers are right; the third gets D while its right answer is C, so
            // the score is 2 of 3, shown as 66.67 %.
            var answers = questions.Select((q, i) => (q.Groups[2].Value, i < 2 ? q.Groups[1].Value : "D")).ToArray();
            return (student, (await student.Client.Post("/Student/QuizResult", answers)).Page, t);
        }

        /// <summary>
        /// The row that Progress and the parent's result pages must show for the joined class with
        /// two of three right.
        /// </summary>
        static string ResultRow(Tree t) => "<td>" + t.Class + "</td><td>" + t.Subject + "</td><td>2 / 3</td>";

        [Fact]
        public async Task StudentJoinsAClassAndStudies()
        {
            var (teacher, t, page) = await TeacherTests.TeacherWithClass();
            string stc = Site.Link(page, "Add_ClassComment/").ToString();
            await teacher.Client.Post("/Teacher/Add_ClassComment/" + stc, ("Comment", "Welcome"));
            var student = await Site.SignUp("Student");
            var c = student.Client;
            // Joining redirects to the student's own Index, which lists the class with its teacher
            // and the teacher's class comments.
            var (index, path) = await c.Post("/Student/AddSTCStudent", ("member", student.Name), ("STCID", stc));
            Assert.Equal("/Student/Index/" + student.Id, path);
            Assert.Contains(t.Class + " " + t.Subject + "</a> (" + teacher.Name + ")", index);
            Assert.Contains(teacher.Name + ": Welcome", index);
            (index, _) = await c.Post("/Student/Add_ClassComment/" + stc, ("Comment", "Thanks"));
            Assert.Contains(student.Name + ": Thanks", index);
            // A new parent who has not linked this student is still shown "not attempted" for the
            // student before any quiz.
            Assert.Contains("not attempted", await (await Site.SignUp("Parent")).Client.Get("/Parent/IndividualResult/" + student.Id));

            Assert.Contains("/Student/Topic/" + t.TopicId + "\">" + t.Topic, await c.Get("/Student/Class/" + Site.Link(index, "Student/Class/")));
            Assert.Contains("/Student/Lecture/" + t.LectureId + "\">" + t.Lecture, await c.Get("/Student/Topic/" + t.TopicId));
            Assert.Contains("about " + t.Lecture, await c.Get("/Student/Lecture/" + t.LectureId));
            (page, path) = await c.Post("/Student/Add_Comment/" + t.LectureId, ("Comment", "A question"));
            Assert.Equal("/Student/Topic/" + t.TopicId, path);
            string comment = Site.Link(await c.Get("/Student/Lecture/" + t.LectureId), "id=\"replies").ToString();
            // The reply's result field holds markup with the student's name in a link, directly
            // followed by the text.
            var reply = await c.Json("/Student/SubmitReply", "result", ("id", comment), ("Name", "Solved"));
            Assert.Contains(student.Name + "</a>Solved", reply);
            Assert.Contains(student.Name + ": Solved", await c.Get("/Student/Lecture/" + t.LectureId));
        }

        [Fact]
        public async Task ClassQuizScoreIsSavedAsProgress()
        {
            var (student, result, t) = await StudentWithQuiz();
            Assert.Contains("Score: 66.67 %", result);
            Assert.Contains("your answer D, right answer C", result);
            Assert.Contains(ResultRow(t), await student.Client.Get("/Student/Progress"));
        }

        [Fact]
        public async Task ParentLinksAChildAndSeesItsResults()
        {
            var (student, _, t) = await StudentWithQuiz();
            var parent = await Site.SignUp("Parent");
            var c = parent.Client;
            // Eight characters from the fourth on, upper-cased, so the child search must match
            // part of the name and ignore case.
            string part = student.Name.Substring(3, 8).ToUpper();
            Assert.Contains("Parent/Profile/" + student.Id + "\">" + student.Name + "<", await c.Json("/Parent/getChildren", "List", ("Name", part)));
            Assert.Contains("Parent/Request/" + student.Id, await c.Get("/Parent/Profile/" + student.Id));
            var (index, path) = await c.Post("/Parent/Request/" + student.Id);
            Assert.Equal("/Parent/Index/" + parent.Id, path);
            Assert.Contains(student.Name + " <a href=\"/Parent/Profile/" + student.Id, index);
            // Once linked, the child no longer appears in the parent's search.
            Assert.DoesNotContain(student.Name, await c.Json("/Parent/getChildren", "List", ("Name", part)));
            Assert.Contains(ResultRow(t), await c.Get("/Parent/Result/" + student.Id));
            Assert.Contains(ResultRow(t), await c.Get("/Parent/IndividualResult/" + student.Id));
        }
    }
}
