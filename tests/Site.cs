using System.Net;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Test_MVC.Tests
{
    public class User
    {
        public HttpClient Client;
        public string Name;
        public string Landing;
        public int Id => int.Parse(Landing.Split('/').Last());
    }

    // A class with one subject, chapter, main topic, lecture and five questions, added through the admin's forms.
    public class Tree
    {
        public string Class, Subject, Chapter, Topic, Lecture;
        public int ClassId, SubjectId, ChapterId, TopicId, LectureId;
        public int[] Questions;
    }

    // Drives the running site (base address in SITE) with one cookie session per client.
    public static class Site
    {
        public static HttpClient Client()
        {
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer() };
            return new HttpClient(handler) { BaseAddress = new Uri(Environment.GetEnvironmentVariable("SITE") ?? "http://127.0.0.1:8080"), Timeout = TimeSpan.FromMinutes(5) };
        }

        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        public static async Task<User> LogIn(string name, string password)
        {
            var client = Client();
            var (_, path) = await client.Post("/Account/Login", ("UserName", name), ("Password", password));
            return new User { Client = client, Name = name, Landing = path };
        }

        // Registers a new user of that type through Account/Register and logs it in.
        public static async Task<User> SignUp(string type)
        {
            string name = Unique(type);
            await Client().Post("/Account/Register", ("UserName", name), ("Email", name + "@example.com"), ("Password", "pw"), ("ContactNo", "0300"), ("Country", "Pakistan"), ("Type", type));
            return await LogIn(name, "pw");
        }

        public static Task<User> Admin() => LogIn("admin", "admin");

        public static int Id(string path) => int.Parse(path.Split('/').Last());

        public static int Link(string page, string before) => Ids(page, before).First();

        // Posts to a JSON endpoint and returns one string property of its answer.
        public static async Task<string> Json(this HttpClient client, string url, string property, params (string Name, string Value)[] form)
        {
            return System.Text.Json.JsonDocument.Parse((await client.Post(url, form)).Page).RootElement.GetProperty(property).ToString();
        }

        // Each question's statement names its right letter: "... right B".
        public static async Task<Tree> Tree(User admin)
        {
            var t = new Tree { Class = Unique("Class"), Subject = Unique("Subject"), Chapter = Unique("Chapter"), Topic = Unique("Topic"), Lecture = Unique("Lecture") };
            var c = admin.Client;
            await c.Post("/Admin/Add_Class", ("Class", t.Class), ("Description", "about " + t.Class));
            t.ClassId = Id((await c.Post("/Admin/Add_Subject", ("Class", t.Class), ("Subject", t.Subject), ("Description", "about " + t.Subject))).Path);
            t.SubjectId = Link(await c.Get("/Admin/Detail_Of_Class/" + t.ClassId), "Detail_Of_Subject/");
            await c.Post("/Admin/Add_Chapter", ("Class", t.Class), ("Subject", t.Subject), ("Chapter", t.Chapter), ("Description", "about " + t.Chapter), ("chapterNo", "1"));
            t.ChapterId = Id((await c.Post("/Admin/Add_MainTopic", ("Class", t.Class), ("SubjectName", t.Subject), ("ChapterName", t.Chapter), ("MainTopicName", t.Topic), ("Description", "about " + t.Topic))).Path);
            t.TopicId = Id((await c.Post("/Admin/Add_Lecture", ("Class", t.Class), ("SubjectName", t.Subject), ("ChapterName", t.Chapter), ("MainTopicName", t.Topic), ("Name", t.Lecture), ("Description", "about " + t.Lecture))).Path);
            var topic = await Questions(c, t.TopicId, t.Topic, "ABCDA");
            t.LectureId = Link(topic, "Detail_Of_Lecture/");
            t.Questions = Ids(topic, "Detail_Of_Question/");
            return t;
        }

        // Adds a question a letter to the main topic, named by its text and its right letter; returns the main topic's admin page.
        public static async Task<string> Questions(HttpClient c, int topicId, string text, string rights)
        {
            var form = new List<(string, string)> { ("MainTopic_Id", topicId.ToString()) };
            foreach (char right in rights)
            {
                form.AddRange(new[] { ("Statement", text + " question right " + right), ("Option_A", "a"), ("Option_B", "b"), ("Option_C", "c"), ("Option_D", "d"), ("Correct", right.ToString()) });
            }
            await c.Post("/Admin/Add_Questions", form.ToArray());
            return await c.Get("/Admin/Detail_Of_MainTopic/" + topicId);
        }

        public static int[] Ids(string page, string before) => Regex.Matches(page, Regex.Escape(before) + "([0-9]+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();

        // Adds a second chapter to the tree's subject with a main topic for each string of right letters, and in it
        // a question a letter named after the chapter; returns the main topics' ids.
        public static async Task<int[]> Chapter(HttpClient c, Tree t, string chapter, params string[] topics)
        {
            await c.Post("/Admin/Add_Chapter", ("Class", t.Class), ("Subject", t.Subject), ("Chapter", chapter), ("Description", "second"), ("chapterNo", "2"));
            var ids = new List<int>();
            foreach (string rights in topics)
            {
                var (page, _) = await c.Post("/Admin/Add_MainTopic", ("Class", t.Class), ("SubjectName", t.Subject), ("ChapterName", chapter), ("MainTopicName", Unique("Topic")), ("Description", "second"));
                ids.Add(Ids(page, "Detail_Of_MainTopic/").Max());
                await Questions(c, ids.Last(), chapter, rights);
            }
            return ids.ToArray();
        }

        public static async Task<string> Get(this HttpClient client, string url)
        {
            return await (await client.GetAsync(url)).Content.ReadAsStringAsync();
        }

        // Posts a form and follows the redirect; returns the page and the path it landed on.
        public static async Task<(string Page, string Path)> Post(this HttpClient client, string url, params (string Name, string Value)[] form)
        {
            var response = await client.PostAsync(url, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Name, f.Value))));
            return (await response.Content.ReadAsStringAsync(), response.RequestMessage.RequestUri.AbsolutePath);
        }
    }
}
