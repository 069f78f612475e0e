using System.Net;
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
