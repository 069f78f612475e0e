/*
 * Checks the pages that need no login: the home, about and contact messages, the error pages and a
 * user profile. Every request uses a new anonymous client.
 */
using Xunit;

namespace Test_MVC.Tests
{
    public class HomeTests
    {
        [Fact]
        public async Task InfoPagesShowTheirMessages()
        {
            var client = Site.Client();
            Assert.Contains("Modify this template to jump-start your ASP.NET MVC application.", await client.Get("/"));
            Assert.Contains("Your app description page.", await client.Get("/Home/About"));
            Assert.Contains("Your contact page.", await client.Get("/Home/Contact"));
        }

        [Fact]
        public async Task ErrorPages()
        {
            var client = Site.Client();
            Assert.Contains("You are not allowed to see that page", await client.Get("/Error/Authenticate"));
            // A profile id with no user does not return the profile. The request ends on /Error,
            // which shows a general error message.
            var failed = await client.GetAsync("/Home/Profile/999999");
            Assert.Equal("/Error", failed.RequestMessage.RequestUri.AbsolutePath);
            Assert.Contains("An error occurred", await failed.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task ProfileShowsTheUser()
        {
            // Profile 1 is the admin account, so the page must show "admin" as its heading.
            var page = await Site.Client().Get("/Home/Profile/1");
            Assert.Contains("<h2>admin</h2>", page);
            Assert.Contains("admin@example.com", page);
        }
    }
}
