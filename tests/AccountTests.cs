/*
 * Drives the site through HTTP clients to check sign-up, login and the role pages. Each role
 * should land on its own page, a taken name or a wrong password should be refused, and a role page
 * opened by the wrong role or by no one should end on /Error/Authenticate.
 */
using Xunit;

namespace Test_MVC.Tests
{
    public class AccountTests
    {
        [Fact]
        public async Task RegisteredUsersLandOnTheirRolePages()
        {
            var student = await Site.SignUp("Student");
            Assert.Matches("^/Student/Index/[0-9]+$", student.Landing);
            // The landing page must be for this student, so it has to show the student's own name.
            Assert.Contains(student.Name, await student.Client.Get(student.Landing));
            Assert.Equal("/Teacher", (await Site.SignUp("Teacher")).Landing);
            Assert.Matches("^/Parent/Index/[0-9]+$", (await Site.SignUp("Parent")).Landing);
            Assert.Equal("/Admin", (await Site.LogIn("admin", "admin")).Landing);
        }

        [Fact]
        public async Task TakenUserNameIsRefusedAndNotSaved()
        {
            var student = await Site.SignUp("Student");
            var again = await Site.Client().Post("/Account/Register", ("UserName", student.Name), ("Password", "other"), ("Type", "Teacher"));
            Assert.Contains("User name is taken", again.Page);
            // The failed second registration set the password "other"; a login with it stays on
            // the login page, which shows that nothing was saved.
            Assert.Equal("/Account/Login", (await Site.LogIn(student.Name, "other")).Landing);
        }

        [Fact]
        public async Task WrongPasswordIsRefused()
        {
            var student = await Site.SignUp("Student");
            var (page, path) = await Site.Client().Post("/Account/Login", ("UserName", student.Name), ("Password", "wrong"));
            Assert.Contains("Wrong user name or password", page);
            Assert.Equal("/Account/Login", path);
        }

        [Fact]
        public async Task RolePagesSendOtherRolesToAuthenticate()
        {
            var student = await Site.SignUp("Student");
            var teacher = await Site.SignUp("Teacher");
            // A new client carries no login session, so it stands for an anonymous visitor.
            var nobody = new User { Client = Site.Client() };
            foreach (var (user, url) in new[] { (student, "/Admin/ClassTable"), (student, "/Teacher/Index"), (teacher, "/Student/Progress"), (nobody, "/Admin/Index"), (nobody, "/Teacher/Index"), (nobody, "/Student/Index/1") })
            {
                Assert.Equal("/Error/Authenticate", (await user.Client.GetAsync(url)).RequestMessage.RequestUri.AbsolutePath);
            }
        }
    }
}
