/*
 * Checks the admin's user side: the index, display, user and add pages, the tables and detail
 * pages for teachers, students and parents, and the moderation pages. The tests build teacher
 * classes, students, parents, comments and replies through their own clients, then view and delete
 * them with an admin client. Each delete must return to its list without the deleted entry.
 */
using Xunit;

namespace Test_MVC.Tests
{
    public class AdminUserTests
    {
        [Fact]
        public async Task AdminPagesOpen()
        {
            var admin = await Site.Admin();
            var t = await Site.Tree(admin);
            var c = admin.Client;
            Assert.Contains("/Admin/Detail_Of_StudentTeacherClass", await c.Get("/Admin/Index"));
            var display = await c.Get("/Admin/Display");
            Assert.Contains("<h3>" + t.Class + "</h3>", display);
            Assert.Contains("<li>" + t.Subject + "</li>", display);
            var student = await Site.SignUp("Student");
            var users = await c.Get("/Admin/Users");
            Assert.Contains("Detail_Of_Student/" + student.Id + "\">" + student.Name, users);
            // The user list links students but never an admin detail page.
            Assert.DoesNotContain("Detail_Of_Admin", users);
            Assert.Contains("/Admin/AddQuiz", await c.Get("/Admin/Add"));
            foreach (var page in new[] { "Compose", "MailBox", "ReadMail" })
            {
                // These pages must open as they are, with no redirect away from the requested
                // path.
                Assert.Equal("/Admin/" + page, (await c.GetAsync("/Admin/" + page)).RequestMessage.RequestUri.AbsolutePath);
            }
        }

        [Fact]
        public async Task UserTablesDetailsAndDelete()
        {
            // TeacherWithClass returns the teacher, the content tree and a page whose
            // Add_ClassComment link carries the id of the teacher's class, which joins use as
            // STCID.
            var (teacher, t, page) = await TeacherTests.TeacherWithClass();
            var student = await Site.SignUp("Student");
            await student.Client.Post("/Student/AddSTCStudent", ("member", student.Name), ("STCID", Site.Link(page, "Add_ClassComment/").ToString()));
            var parent = await Site.SignUp("Parent");
            await parent.Client.Post("/Parent/Request/" + student.Id);
            var c = (await Site.Admin()).Client;
            var teachers = await c.Get("/Admin/TeacherTable");
            Assert.Contains(teacher.Name, teachers);
            Assert.DoesNotContain(student.Name, teachers);
            var students = await c.Get("/Admin/StudentTable");
            Assert.Contains("Detail_Of_Student/" + student.Id, students);
            Assert.DoesNotContain(teacher.Name, students);
            Assert.Contains("Detail_Of_Parent/" + parent.Id, await c.Get("/Admin/ParentTable"));
            // The table is searched from the teacher's name onward, so the first Detail_Of_Teacher
            // link found is this teacher's.
            Assert.Contains(t.Class + " " + t.Subject, await c.Get("/Admin/Detail_Of_Teacher/" + Site.Link(teachers.Substring(teachers.IndexOf(teacher.Name)), "Detail_Of_Teacher/")));
            Assert.Contains(t.Class + " " + t.Subject, await c.Get("/Admin/Detail_Of_Student/" + student.Id));
            Assert.Contains("<li>" + student.Name + "</li>", await c.Get("/Admin/Detail_Of_Parent/" + parent.Id));

            // Deleting a user redirects to /Admin and also drops the user from every parent's list
            // of children.
            Assert.Equal("/Admin", (await c.Post("/Admin/DeleteUser/" + student.Id)).Path);
            Assert.DoesNotContain(student.Name, await c.Get("/Admin/StudentTable"));
            Assert.DoesNotContain(student.Name, await c.Get("/Admin/Detail_Of_Parent/" + parent.Id));
        }

        [Fact]
        public async Task CommentsRepliesAndTheirDeletes()
        {
            var t = await Site.Tree(await Site.Admin());
            var student = await Site.SignUp("Student");
            string text = Site.Unique("Comment");
            var (page, _) = await student.Client.Post("/Class/Add_Comment/" + t.LectureId, ("Comment", text));
            // The comment id is the number that follows id="replies in the lecture page.
            string comment = Site.Link(page, "id=\"replies").ToString();
            await student.Client.Post("/Class/SubmitReply", ("id", comment), ("Name", "first reply"));
            await student.Client.Post("/Class/SubmitReply", ("id", comment), ("Name", "second reply"));
            var c = (await Site.Admin()).Client;
            Assert.Contains("Replies/" + comment, await c.Get("/Admin/Comments"));
            var replies = await c.Get("/Admin/Replies/" + comment);
            Assert.Contains("second reply", replies);
            // The first DeleteReply link on the page belongs to the first reply, so only that
            // reply must disappear.
            var (after, path) = await c.Post("/Admin/DeleteReply/" + Site.Link(replies, "DeleteReply/"));
            Assert.Equal("/Admin/Replies/" + comment, path);
            Assert.DoesNotContain("first reply", after);
            Assert.Contains("second reply", after);
            (after, path) = await c.Post("/Admin/DeleteComment/" + comment);
            Assert.Equal("/Admin/Comments", path);
            Assert.DoesNotContain(text, after);
        }

        [Fact]
        public async Task TeacherClassesStudentsAndTheirDeletes()
        {
            var (teacher, t, page) = await TeacherTests.TeacherWithClass();
            string stc = Site.Link(page, "Add_ClassComment/").ToString();
            var first = await Site.SignUp("Student");
            var second = await Site.SignUp("Student");
            await teacher.Client.Post("/Teacher/AddSTCStudent", ("member", first.Name), ("STCID", stc));
            await teacher.Client.Post("/Teacher/AddSTCStudent", ("member", second.Name), ("STCID", stc));
            var c = (await Site.Admin()).Client;
            Assert.Contains("Students/" + stc, await c.Get("/Admin/Detail_Of_StudentTeacherClass"));
            var students = await c.Get("/Admin/Students/" + stc);
            Assert.Contains(second.Name, students);
            // The first DeleteStudent link is the first student who joined; the link's id plus the
            // stc query name one membership to remove.
            var (after, path) = await c.Post("/Admin/DeleteStudent?id=" + Site.Link(students, "DeleteStudent?id=") + "&stc=" + stc);
            Assert.Equal("/Admin/Students/" + stc, path);
            Assert.DoesNotContain(first.Name, after);
            Assert.Contains(second.Name, after);
            (after, path) = await c.Post("/Admin/DeleteStudentTeacherClass/" + stc);
            Assert.Equal("/Admin/Detail_Of_StudentTeacherClass", path);
            Assert.DoesNotContain("Students/" + stc + "\"", after);
            // Deleting the whole teacher class also removes it from the remaining student's
            // details.
            Assert.DoesNotContain(t.Class, await c.Get("/Admin/Detail_Of_Student/" + second.Id));
        }
    }
}
