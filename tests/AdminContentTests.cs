/*
 * Checks the admin's content tree of class, subject, chapter, main topic, lecture and questions
 * end to end. It adds items, looks them up by name, lists them as select options, updates them and
 * deletes them. Most tests start from Site.Tree, which adds one full branch and returns its names
 * and ids. Further posts then probe cases where names repeat or overlap between branches.
 */
using Xunit;

namespace Test_MVC.Tests
{
    public class AdminContentTests
    {
        [Fact]
        public async Task AddsEachLevelAndShowsItInItsTableAndParent()
        {
            var admin = await Site.Admin();
            var t = await Site.Tree(admin);
            var c = admin.Client;
            // Each new item must appear in the admin table for its level and on its parent's
            // detail page.
            Assert.Contains(t.Class, await c.Get("/Admin/ClassTable"));
            Assert.Contains(t.Subject, await c.Get("/Admin/Detail_Of_Class/" + t.ClassId));
            Assert.Contains(t.Chapter, await c.Get("/Admin/Detail_Of_Subject/" + t.SubjectId));
            Assert.Contains(t.Chapter, await c.Get("/Admin/ChapterTable"));
            Assert.Contains(t.Topic, await c.Get("/Admin/Detail_Of_Chapter/" + t.ChapterId));
            Assert.Contains(t.Lecture, await c.Get("/Admin/LectureTable"));
            // The tree carries five questions; the second has B as its correct option, and one
            // question's text names the topic followed by "question right C".
            Assert.Equal(5, t.Questions.Length);
            Assert.Contains("Correct: B", await c.Get("/Admin/Detail_Of_Question/" + t.Questions[1]));
            Assert.Contains(t.Topic + " question right C", await c.Get("/Admin/Detail_Of_Quiz"));

            // A second class with a subject of the same name: the chapter goes under the second class's subject.
            string second = Site.Unique("Class"), chapter = Site.Unique("Chapter");
            await c.Post("/Admin/Add_Class", ("Class", second), ("Description", "second"));
            // The returned page is the second class's detail page, and its Detail_Of_Subject link
            // gives the new subject's id. That id is used below because it differs from
            // t.SubjectId even though the name is the same.
            var (secondClass, _) = await c.Post("/Admin/Add_Subject", ("Class", second), ("Subject", t.Subject), ("Description", "same name"));
            await c.Post("/Admin/Add_Chapter", ("Class", second), ("Subject", t.Subject), ("Chapter", chapter), ("Description", "second"), ("chapterNo", "1"));
            Assert.Contains(chapter, await c.Get("/Admin/Detail_Of_Subject/" + Site.Link(secondClass, "Detail_Of_Subject/")));
            // The chapter must be filed under the subject of the named class only, not under the
            // older subject with the same name.
            Assert.DoesNotContain(chapter, await c.Get("/Admin/Detail_Of_Subject/" + t.SubjectId));

            // A later chapter whose name is part of the first one's gets its own main topic and lecture.
            string part = t.Chapter.Substring(0, 11), lecture = Site.Unique("Lecture");
            await c.Post("/Admin/Add_Chapter", ("Class", t.Class), ("Subject", t.Subject), ("Chapter", part), ("Description", "d"), ("chapterNo", "2"));
            var form = new[] { ("Class", t.Class), ("SubjectName", t.Subject), ("ChapterName", part), ("MainTopicName", Site.Unique("Topic")), ("Description", "d") };
            // Adding a main topic under the shorter name must not redirect to the first chapter's
            // detail page, so chapter names are matched exactly and not by containment.
            Assert.NotEqual("/Admin/Detail_Of_Chapter/" + t.ChapterId, (await c.Post("/Admin/Add_MainTopic", form)).Path);
            Assert.Contains(lecture, (await c.Post("/Admin/Add_Lecture", form.Append(("Name", lecture)).ToArray())).Page);
        }

        [Fact]
        public async Task CheckNamesAnswerTrueForTakenNames()
        {
            var admin = await Site.Admin();
            var t = await Site.Tree(admin);
            var c = admin.Client;
            // A taken name must answer "true"; the same name with "x" appended must answer
            // "false". The parent names sent with each check are always the real ones from the
            // tree.
            foreach (var taken in new[] { true, false })
            {
                string suffix = taken ? "" : "x";
                Assert.Equal(taken ? "true" : "false", (await c.Post("/Admin/CheckClassName", ("Name", t.Class + suffix))).Page);
                Assert.Equal(taken ? "true" : "false", (await c.Post("/Admin/CheckSubjectName", ("Subject", t.Subject + suffix), ("Class_Name", t.Class))).Page);
                Assert.Equal(taken ? "true" : "false", (await c.Post("/Admin/CheckChapterName", ("Name", t.Chapter + suffix), ("Subject_Name", t.Subject), ("Class_Name", t.Class))).Page);
                Assert.Equal(taken ? "true" : "false", (await c.Post("/Admin/CheckMainTopicName", ("Name", t.Topic + suffix), ("Chapter_Name", t.Chapter), ("Subject_Name", t.Subject), ("Class_Name", t.Class))).Page);
                Assert.Equal(taken ? "true" : "false", (await c.Post("/Admin/CheckLectureName", ("Name", t.Lecture + suffix), ("MainTopic_Name", t.Topic), ("Chapter_Name", t.Chapter), ("Subject_Name", t.Subject), ("Class_Name", t.Class))).Page);
            }

            // Chapters, then main topics, are added until a main topic has the id of a chapter of the subject: a lecture
            // checked under a main topic name that the chapter lacks is not looked for in that main topic.
            string chapter = t.Chapter, topic = null, lecture = Site.Unique("Lecture");
            // Worked example: with ChapterId 10 and TopicId 12, the first loop adds chapters for
            // id 10, 11 and 12 and stops at 13. The second loop then runs only for next 13 and
            // adds one main topic.
            int id = t.ChapterId;
            for (; id <= t.TopicId; id++)
            {
                await c.Post("/Admin/Add_Chapter", ("Class", t.Class), ("Subject", t.Subject), ("Chapter", chapter = Site.Unique("Chapter")), ("Description", "d"), ("chapterNo", "2"));
            }
            for (int next = t.TopicId + 1; next <= id; next++)
            {
                await c.Post("/Admin/Add_MainTopic", ("Class", t.Class), ("SubjectName", t.Subject), ("ChapterName", chapter), ("MainTopicName", topic = Site.Unique("Topic")), ("Description", "d"));
            }
            await c.Post("/Admin/Add_Lecture", ("Class", t.Class), ("SubjectName", t.Subject), ("ChapterName", chapter), ("MainTopicName", topic), ("Name", lecture), ("Description", "d"));
            // The lecture exists under the last topic, but it is checked under the topic name
            // "none", which that chapter lacks, so the answer must be "false".
            Assert.Equal("false", (await c.Post("/Admin/CheckLectureName", ("Name", lecture), ("MainTopic_Name", "none"), ("Chapter_Name", chapter), ("Subject_Name", t.Subject), ("Class_Name", t.Class))).Page);
        }

        [Fact]
        public async Task SelectsListTheChildrenOfTheChoice()
        {
            var admin = await Site.Admin();
            var t = await Site.Tree(admin);
            // The subject options call ChapterSelect with the subject id and show the name as
            // their text, and chapter options do the same with MainTopicSelect.
            var subjects = await admin.Client.Json("/Admin/getSubjectName", "html", ("Name", t.Class));
            Assert.Contains("ChapterSelect(" + t.SubjectId + ")\">" + t.Subject + "<", subjects);
            var chapters = await admin.Client.Json("/Admin/getChapterName", "html", ("Name", t.Class), ("ID", t.SubjectId.ToString()));
            Assert.Contains("MainTopicSelect(" + t.ChapterId + ")\">" + t.Chapter + "<", chapters);
            Assert.Contains("<option>" + t.Topic + "</option>", await admin.Client.Json("/Admin/getMainTopic", "html", ("ID", t.ChapterId.ToString())));

            // Names with markup come back as text.
            var c = admin.Client;
            // The name holds <, > and &. The expected text is the HTML-encoded name between the
            // closing and opening brackets of its tag, so a raw name in the markup would fail the
            // match.
            string name = Site.Unique("Grade <5> & "), text = ">" + System.Net.WebUtility.HtmlEncode(name) + "<";
            await c.Post("/Admin/Add_Subject", ("Class", t.Class), ("Subject", name), ("Description", "d"));
            await c.Post("/Admin/Add_Chapter", ("Class", t.Class), ("Subject", t.Subject), ("Chapter", name), ("Description", "d"), ("chapterNo", "2"));
            // The Add_MainTopic redirect path ends in the new chapter's id, which getMainTopic
            // needs below.
            int chapter = Site.Id((await c.Post("/Admin/Add_MainTopic", ("Class", t.Class), ("SubjectName", t.Subject), ("ChapterName", name), ("MainTopicName", name), ("Description", "d"))).Path);
            Assert.Contains(text, await c.Json("/Admin/getSubjectName", "html", ("Name", t.Class)));
            Assert.Contains(text, await c.Json("/Admin/getChapterName", "html", ("Name", t.Class), ("ID", t.SubjectId.ToString())));
            Assert.Contains(text, await c.Json("/Admin/getMainTopic", "html", ("ID", chapter.ToString())));
        }

        [Fact]
        public async Task UpdatesChangeTheNameAndKeepTheRest()
        {
            var admin = await Site.Admin();
            var t = await Site.Tree(admin);
            var c = admin.Client;
            // The class update returns the class detail page, which must show the new name and
            // still list the subject under it.
            var page = (await c.Post("/Admin/Update_Class", ("ClassId", t.ClassId.ToString()), ("Name", t.Class + "u"), ("Description", "new"))).Page;
            Assert.Contains(t.Class + "u", page);
            Assert.Contains(t.Subject, page);
            page = (await c.Post("/Admin/Update_Subject", ("SubjectId", t.SubjectId.ToString()), ("Name", t.Subject + "u"), ("Description", "new"))).Page;
            Assert.Contains(t.Chapter, page);
            var chapter = await c.Get("/Admin/UpdateChapter/" + t.ChapterId);
            // The chapter update also needs the SubjectClassId, which is read from the hidden
            // field of the chapter's edit form.
            page = (await c.Post("/Admin/Update_Chapter", ("ChapterId", t.ChapterId.ToString()), ("SubjectClassId", Site.Link(chapter, "name=\"SubjectClassId\" value=\"").ToString()), ("Name", t.Chapter + "u"), ("Description", "new"), ("ChapterNo", "3"))).Page;
            Assert.Contains("Chapter number: 3", page);
            Assert.Contains(t.Chapter + "u", await c.Get("/Admin/Detail_Of_Subject/" + t.SubjectId));
            page = (await c.Post("/Admin/Update_MainTopic", ("MainTopicId", t.TopicId.ToString()), ("MainTopicNo", "1"), ("Chapter_Id", t.ChapterId.ToString()), ("Name", t.Topic + "u"), ("Description", "new"))).Page;
            Assert.Contains(t.Lecture, page);
            // An empty Teacher_Id is posted with the lecture update, and the update must still go
            // through.
            page = (await c.Post("/Admin/Update_Lecture", ("LectureId", t.LectureId.ToString()), ("LectureNo", "1"), ("MainTopic_Id", t.TopicId.ToString()), ("Teacher_Id", ""), ("Name", t.Lecture + "u"), ("Description", "new"))).Page;
            Assert.Contains(t.Lecture + "u", page);
            Assert.Contains(t.Lecture + "u", await c.Get("/Admin/Detail_Of_MainTopic/" + t.TopicId));
            // The question update changes the statement, option D and the correct letter; the
            // result page must show the new option D text.
            page = (await c.Post("/Admin/Update_Question", ("QuestionId", t.Questions[0].ToString()), ("MainTopic_Id", t.TopicId.ToString()), ("Statement", "changed"), ("Option_A", "a"), ("Option_B", "b"), ("Option_C", "c"), ("Option_D", "d2"), ("Correct", "D"))).Page;
            Assert.Contains("D: d2", page);
            Assert.Contains("changed", await c.Get("/Admin/Detail_Of_MainTopic/" + t.TopicId));
        }

        [Fact]
        public async Task DeletesLandOnTheParentAndTakeTheChildren()
        {
            var admin = await Site.Admin();
            var t = await Site.Tree(admin);
            var c = admin.Client;
            // Each delete redirects to the detail page of the deleted item's parent, and the item
            // must be gone from it.
            var (page, path) = await c.Post("/Admin/DeleteLecture/" + t.LectureId);
            Assert.Equal("/Admin/Detail_Of_MainTopic/" + t.TopicId, path);
            Assert.DoesNotContain(t.Lecture, page);
            (page, path) = await c.Post("/Admin/DeleteMainTopic/" + t.TopicId);
            Assert.Equal("/Admin/Detail_Of_Chapter/" + t.ChapterId, path);
            Assert.DoesNotContain(t.Topic, page);
            // Deleting the main topic also removes its questions from the quiz list.
            Assert.DoesNotContain(t.Topic, await c.Get("/Admin/Detail_Of_Quiz"));
            (page, path) = await c.Post("/Admin/DeleteChapter/" + t.ChapterId);
            Assert.Equal("/Admin/Detail_Of_Subject/" + t.SubjectId, path);
            Assert.DoesNotContain(t.Chapter, page);
            (page, path) = await c.Post("/Admin/DeleteSubject/" + t.SubjectId);
            Assert.Equal("/Admin/Detail_Of_Class/" + t.ClassId, path);
            Assert.DoesNotContain(t.Subject, page);

            var other = await Site.Tree(admin);
            string kept = Site.Unique("Class");
            await c.Post("/Admin/Add_Class", ("Class", kept), ("Description", "kept"));
            // The kept class gets a subject with the same name as the other tree's subject, so the
            // class delete below must tell the two apart.
            var (keptClass, _) = await c.Post("/Admin/Add_Subject", ("Class", kept), ("Subject", other.Subject), ("Description", "kept"));
            (page, path) = await c.Post("/Admin/DeleteClass/" + other.ClassId);
            Assert.Equal("/Admin/ClassTable", path);
            Assert.DoesNotContain(other.Class, page);
            // Deleting a class also removes the chapters of its subjects.
            Assert.DoesNotContain(other.Chapter, await c.Get("/Admin/ChapterTable"));
            var subjects = await c.Get("/Admin/SubjectTable");
            // The closing quote stops an id such as 4 from matching a link to 41; the same-named
            // subject of the kept class must remain.
            Assert.DoesNotContain("Detail_Of_Subject/" + other.SubjectId + "\"", subjects);
            Assert.Contains("Detail_Of_Subject/" + Site.Link(keptClass, "Detail_Of_Subject/") + "\"", subjects);
        }
    }
}
