/*
 * xUnit integration tests that drive a teacher account through the site's HTTP endpoints using the
 * Site helpers. Each test has an admin build a fresh class, subject, chapter and topic tree and
 * signs up a new teacher. It then posts forms or reads pages and JSON fields and asserts on the
 * returned markup, path or value. TeacherWithClass is the shared setup for tests that need a
 * teacher already linked to a class-subject.
 */
using Xunit;

namespace Test_MVC.Tests
{
    public class TeacherTests
    {
        // A teacher with a class-subject (AddSTC) of a new tree; returns the teacher's Index page.
        public static async Task<(User Teacher, Tree Tree, string Page)> TeacherWithClass()
        {
            var t = await Site.Tree(await Site.Admin());
            var teacher = await Site.SignUp("Teacher");
            // The page returned by this post is the teacher's Index page, which later steps mine
            // for links.
            var (page, _) = await teacher.Client.Post("/Teacher/AddSTC", ("Class", t.Class), ("Subject", t.Subject));
            return (teacher, t, page);
        }

        [Fact]
        public async Task ClassesStudentsAndClassComments()
        {
            var (teacher, t, page) = await TeacherWithClass();
            var c = teacher.Client;
            // The subject should appear as an option when the teacher asks for the subjects of the
            // class.
            Assert.Contains("<option>" + t.Subject + "</option>", await c.Json("/Teacher/getSubjectName", "data", ("Name", t.Class)));
            Assert.Contains(t.Class + " " + t.Subject + "</a>", page);
            // Site.Link reads the number after "Add_ClassComment/" in the page; the student and
            // class comment endpoints use it as the class-subject id.
            string stc = Site.Link(page, "Add_ClassComment/").ToString();

            var first = await Site.SignUp("Student");
            var second = await Site.SignUp("Student");
            // The name is searched in upper case, so the asserts show that matching ignores case
            // and that only the named student is listed.
            var names = await c.Json("/Teacher/getStudentsName", "data", ("Name", first.Name.ToUpper()), ("stcId", stc));
            Assert.Contains("myFunction(" + first.Id + ")", names);
            Assert.DoesNotContain(second.Name, names);
            Assert.Contains("value=\"" + first.Name + "\"", await c.Json("/Teacher/getStudent", "data", ("UserId", first.Id.ToString())));
            // A student posting to a teacher endpoint ends at /Error/Authenticate.
            Assert.Equal("/Error/Authenticate", (await first.Client.Post("/Teacher/AddSTCStudent", ("member", first.Name), ("STCID", stc))).Path);
            // The flag values asserted here are "0" for an unknown name, "1" for the first student
            // and "2" for the second.
            Assert.Equal("0", await c.Json("/Teacher/AddSTCStudent", "flag", ("member", first.Name + "x"), ("STCID", stc)));
            Assert.Equal("1", await c.Json("/Teacher/AddSTCStudent", "flag", ("member", first.Name), ("STCID", stc)));
            Assert.Equal("2", await c.Json("/Teacher/AddSTCStudent", "flag", ("member", second.Name), ("STCID", stc)));
            // An added student no longer shows in the name search for that class-subject.
            Assert.DoesNotContain(first.Name, await c.Json("/Teacher/getStudentsName", "data", ("Name", "Student"), ("stcId", stc)));

            (page, _) = await c.Post("/Teacher/Add_ClassComment/" + stc, ("Comment", "Homework is due"));
            Assert.Contains(teacher.Name + ": Homework is due", page);
            // The class comment page lists the students in the order they were added.
            Assert.Contains("Students: " + first.Name + ", " + second.Name, page);
        }

        [Fact]
        public async Task LecturesCommentsAndReplies()
        {
            var t = await Site.Tree(await Site.Admin());
            var teacher = await Site.SignUp("Teacher");
            var c = teacher.Client;
            string lecture = Site.Unique("Lecture");
            var form = new[] { ("Class", t.Class), ("SubjectName", t.Subject), ("ChapterName", t.Chapter), ("MainTopicName", t.Topic), ("Name", lecture), ("Description", "my notes") };
            await c.Post("/Teacher/Add_Lecture", form);
            // The same lecture is posted twice, yet the topic page shows its name only once.
            var (page, path) = await c.Post("/Teacher/Add_Lecture", form);
            Assert.Equal("/Teacher/Topic/" + t.TopicId, path);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(page, lecture));
            var mine = await c.Get("/Teacher/getTopic?id=" + Site.Link(page, "getTopic?id=") + "&mainId=" + t.TopicId);
            Assert.Contains(lecture, mine);
            // getTopic shows the teacher's own lecture but not the lecture already in the tree.
            Assert.DoesNotContain(t.Lecture, mine);
            int lectureId = Site.Link(mine, "Teacher/Lecture/");
            Assert.Equal("my notes", await c.Json("/Teacher/getLectureDetail", "Description", ("lectId", lectureId.ToString())));

            // A later chapter whose name is part of the first one's takes the lecture into its own main topic.
            var admin = (await Site.Admin()).Client;
            // Uses the first 11 characters of the chapter name, so that name must be at least 11
            // characters long or Substring throws.
            form[2] = ("ChapterName", t.Chapter.Substring(0, 11));
            form[3] = ("MainTopicName", Site.Unique("Topic"));
            await admin.Post("/Admin/Add_Chapter", ("Class", t.Class), ("Subject", t.Subject), ("Chapter", form[2].Item2), ("Description", "d"), ("chapterNo", "2"));
            await admin.Post("/Admin/Add_MainTopic", form);
            // The post lands on a page that lists the lecture in the new main topic.
            Assert.Contains(lecture, (await c.Post("/Teacher/Add_Lecture", form)).Page);

            (page, path) = await c.Post("/Teacher/Add_Comment/" + lectureId, ("Comment", "Read chapter two"));
            // Commenting on a lecture redirects to the topic the lecture belongs to.
            Assert.Equal("/Teacher/Topic/" + t.TopicId, path);
            page = await c.Get("/Teacher/Lecture/" + lectureId);
            Assert.Contains(teacher.Name + ": Read chapter two", page);
            // The number after id="replies" on the lecture page is the comment's id.
            string comment = Site.Link(page, "id=\"replies").ToString();
            // SubmitReply returns the reply text in its data field.
            Assert.Equal("Done", await c.Json("/Teacher/SubmitReply", "data", ("id", comment), ("Name", "Done")));
            Assert.Contains(teacher.Name + ": Done", await c.Get("/Teacher/Lecture/" + lectureId));
        }

        [Fact]
        public async Task ClassQuizGoesToTheChosenChapter()
        {
            var (teacher, t, page) = await TeacherWithClass();
            var c = teacher.Client;
            // Reads the id after "Teacher/Class/" on the Index page for this class-subject.
            int subClass = Site.Link(page, "Teacher/Class/");
            Assert.Contains(t.Topic, await c.Get("/Teacher/Class/" + subClass));
            var admin = (await Site.Admin()).Client;
            // The second chapter's name holds the first one's.
            string chapter = t.Chapter + "0";
            // The first element that Site.Chapter returns is used below as the new chapter's main
            // topic id.
            int second = (await Site.Chapter(admin, t, chapter, "A", "BC"))[0];
            Assert.Contains("value=\"" + chapter + "\"", await c.Get("/Teacher/SelectChapters/" + subClass));
            page = await c.Get("/Teacher/SelectQuestions/" + subClass + "?chapter=" + chapter);
            Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(page, "name=\"QuestionNo\"").Count);
            // Only the new chapter's three questions are listed, each with a value that starts
            // with the chapter name.
            Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(page, "value=\"" + chapter + " question right").Count);
            Assert.Contains("<option>" + t.Chapter + "</option>", await c.Get("/Teacher/AddQuestions/" + subClass));

            string statement = Site.Unique("Teacher question");
            (page, _) = await c.Post("/Teacher/AddClassQuiz/" + subClass, ("ChapterName", chapter), ("QuestionNo", statement), ("Option_A", "a"), ("Option_B", "b"), ("Option_C", "c"), ("Option_D", "d"), ("Correct", "B"));
            Assert.Contains("Quiz saved", page);
            // The quiz goes only to the chapter with the exact chosen name, not to the earlier
            // chapter whose name it contains.
            Assert.DoesNotContain(statement, await admin.Get("/Admin/Detail_Of_MainTopic/" + t.TopicId));
            Assert.Contains(statement, await admin.Get("/Admin/Detail_Of_MainTopic/" + second));
        }
    }
}
