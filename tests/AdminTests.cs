/*
 * Each test drives the site as the admin through its own Browser, which keeps the login cookie
 * between calls. The deletion tests first create a new user and ad through a second Browser, so
 * the names they look for exist only because of that test.
 */
namespace VELRORA.Tests
{
    using System.Text.RegularExpressions;
    using Xunit;

    // The admin's jobs, over HTTP against the site on the test database.
    public class AdminTests
    {
        private readonly Browser admin = new Browser();

        /// <summary>
        /// Loads the login form and checks that it posts to LoginCheck. It then submits the name
        /// admin with the given password and returns the page that the redirects end on.
        /// </summary>
        private string LogIn(string passward)
        {
            Assert.Contains("action=\"/Admin/LoginCheck\"", admin.Get("/Admin/Login"));
            return admin.Post("/Admin/LoginCheck", "UserName", "admin", "Passward", passward);
        }

        [Fact]
        public void AdminLogsInToIndexWithItsPages()
        {
            // A wrong password answers with this message instead of the admin index.
            Assert.Contains("your password and usermane incorrect try again", LogIn("wrong"));
            string page = LogIn("velrora-admin");
            foreach (string action in new[] { "User", "Posts", "Reports", "AdminProfile" })
            {
                Assert.Contains("href=\"/Admin/" + action + "\"", page);
            }
            Assert.Contains("<h2>Reports</h2>", admin.Get("/Admin/Reports"));
            Assert.Contains("<h2>Admin profile</h2>", admin.Get("/Admin/AdminProfile"));
        }

        [Fact]
        public void DeletingAUserRemovesTheUserAndTheirAds()
        {
            var user = new Browser();
            string name = user.SignUpAndLogIn();
            string title = Browser.NewTitle();
            user.PostAd(title);

            LogIn("velrora-admin");
            // Reads the user's Id from the admin user table, where an Id cell is followed by the
            // name cell. The name is "user" plus hex digits, so it needs no escaping in the
            // pattern.
            string id = Regex.Match(admin.Get("/Admin/User"), "<td>(\\d+)</td>\\s*<td>" + name + "</td>").Groups[1].Value;
            // A fresh Browser has no login cookie, so the delete must be refused.
            Assert.Contains("You must Login First", new Browser().Post("/Admin/Delete/" + id));
            string page = admin.Post("/Admin/Delete/" + id);
            // The seeded seller is still listed while the deleted user is gone, and their ad is
            // also gone from the home page.
            Assert.Contains("<td>seller</td>", page);
            Assert.DoesNotContain(name, page);
            Assert.DoesNotContain(title, admin.Get("/"));
        }

        [Fact]
        public void DeletingAPostRemovesItFromEveryList()
        {
            var user = new Browser();
            string title = user.SignUpAndPostAd();

            // The admin Browser has not logged in yet, so DeletePost is refused. AdId is read
            // through the user's Browser.
            Assert.Contains("You must Login First", admin.Post("/Admin/DeletePost/" + user.AdId(title)));
            LogIn("velrora-admin");
            Assert.Contains(title, admin.Get("/Admin/Posts"));
            string page = admin.Post("/Admin/DeletePost/" + user.AdId(title));
            // The page after the delete is the post list: a seeded ad remains and the deleted one
            // does not.
            Assert.Contains("Red mountain bike", page);
            Assert.DoesNotContain(title, page);
            Assert.DoesNotContain(title, admin.Get("/"));
        }
    }
}
