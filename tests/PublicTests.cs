/*
 * Walks the public pages as an anonymous visitor: class browsing down to a lecture, lecture
 * search, comments with replies, and the practice quiz and its scoring. Content comes from admin
 * trees and teacher posts. The assertions match link markup, so they also check that each link
 * points to the right id.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Test_MVC.Tests
{
    public class PublicTests
    {
        [Fact]
        public async Task BrowseFromClassesToALecture()
        {
            var t = await Site.Tree(await Site.Admin());
            var c = Site.Client();
            Assert.Contains("/Class/Of/" + t.ClassId + "\">" + t.Class, await c.Get("/Class/Index"));
            Assert.Contains("/Class/Subject/" + t.SubjectId + "\">" + t.Subject, await c.Get("/Class/Of/" + t.ClassId));
            Assert.Contains("/Class/Chapter/" + t.ChapterId + "\">" + t.Chapter, await c.Get("/Class/Subject/" + t.SubjectId));
            var chapter = await c.Get("/Class/Chapter/" + t.ChapterId);
            Assert.Contains(t.Topic, chapter);
            // Lectures are linked through /Class/Topic with the lecture id, not the main topic id.
            Assert.Contains("/Class/Topic/" + t.LectureId + "\">" + t.Lecture, chapter);
            Assert.Contains("about " + t.Lecture, await c.Get("/Class/Topic/" + t.LectureId));
        }

        [Fact]
        public async Task SearchFindsTheAdminsLecturesByDescription()
        {
            var t = await Site.Tree(await Site.Admin());
            var teacher = await Site.SignUp("Teacher");
            string own = Site.Unique("Lecture");
            await teacher.Client.Post("/Teacher/Add_Lecture", ("Class", t.Class), ("SubjectName", t.Subject), ("ChapterName", t.Chapter), ("MainTopicName", t.Topic), ("Name", own), ("Description", "about " + t.Lecture));
            // The search term drops the first two characters and is upper-cased, so the match must
            // be by part of the text and ignore case.
            var found = await Site.Client().Get("/Class/Search?Search=" + t.Lecture.Substring(2).ToUpper());
            Assert.Contains("/Class/Topic/" + t.LectureId + "\">" + t.Lecture, found);
            // The teacher's lecture has the same description but must not be found, so search
            // lists only the admin's lectures.
            Assert.DoesNotContain(own, found);
            var other = await Site.Tree(await Site.Admin());
            Assert.DoesNotContain(other.Lecture, found);
            // An empty search term lists every admin lecture.
            var all = await Site.Client().Get("/Class/Search?Search=");
            Assert.Contains(t.Lecture, all);
            Assert.Contains(other.Lecture, all);
        }

        [Fact]
        public async Task LoggedInUserCommentsAndReplies()
        {
            var t = await Site.Tree(await Site.Admin());
            var student = await Site.SignUp("Student");
            var (page, path) = await student.Client.Post("/Class/Add_Comment/" + t.LectureId, ("Comment", "Nice lecture"));
            Assert.Equal("/Class/Topic/" + t.LectureId, path);
            Assert.Contains(student.Name + ": Nice lecture", page);
            string comment = Site.Link(page, "id=\"replies").ToString();
            // The reply call answers with JSON whose Name field echoes the reply text.
            Assert.Equal("Agreed", await student.Client.Json("/Class/SubmitReply", "Name", ("id", comment), ("Name", "Agreed")));
            Assert.Contains(student.Name + ": Agreed", await Site.Client().Get("/Class/Lecture/" + t.LectureId));
        }

        [Fact]
        public async Task PracticeQuizOfTheChosenChapterScoresInPercent()
        {
            var admin = await Site.Admin();
            var t = await Site.Tree(admin);
            string chapter = Site.Unique("Chapter");
            await Site.Chapter(admin.Client, t, chapter, "A", "BCD");
            int subClass = Site.Link(await admin.Client.Get("/Admin/UpdateChapter/" + t.ChapterId), "name=\"SubjectClassId\" value=\"");
            var c = Site.Client();
            Assert.Contains("/Quiz/AttemptQuiz/", await c.Get("/Quiz/Index"));
            // The practice quiz is opened by the chapter's SubjectClassId, with the chapter name
            // as a query value.
            var attempt = await c.Get("/Quiz/AttemptQuiz/" + subClass + "?chapter=" + chapter);
            var ids = Regex.Matches(attempt, "name=\"([0-9]+)\" value=\"A\"").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(4, ids.Length);
            Assert.Equal(4, Regex.Matches(attempt, chapter + " question right").Count);
            // Posting no answers must score 0 %, and the result page names each question's right
            // answer, which is read back in page order.
            var (empty, _) = await c.Post("/Quiz/QuizResult");
            Assert.Contains("Score: 0 %", empty);
            var rights = Regex.Matches(empty, "right answer ([ABCD])").Select(m => m.Groups[1].Value).ToArray();
            // Each letter maps to a different letter, so the mapped answer is always wrong.
            var wrong = new Dictionary<string, string> { { "A", "B" }, { "B", "C" }, { "C", "D" }, { "D", "A" } };
            // The first three answers are right and the fourth is wrong, so the score is 3 of 4,
            // which is 75 %.
            var answers = ids.Select((id, i) => (id, i < 3 ? rights[i] : wrong[rights[i]])).ToArray();
            Assert.Contains("Score: 75 %", (await c.Post("/Quiz/QuizResult", answers)).Page);
        }
    }
}
