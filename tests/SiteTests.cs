/*
 * Tests exercise the visitor and user pages against seeded rows such as the ads Red mountain bike
 * and Cookery book set and the user seller. For anything they change, they create new users and
 * titles through Browser. Tests that involve two owners use a second Browser, whose separate
 * cookies make it a different logged-in user.
 */
namespace VELRORA.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;
    using System.Text.RegularExpressions;
    using Xunit;

    // A visitor's and a user's jobs, over HTTP against the site on the test database (tests/data.sql).
    public class SiteTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with a Browser that has
        /// no cookies and no login.
        /// </summary>
        private readonly Browser browser = new Browser();

        [Fact]
        public void HomeListsEveryAdWithItsTitleAndPrice()
        {
            string page = browser.Get("/");
            Assert.Contains("Red mountain bike", page);
            Assert.Contains("Price: 250", page);
            Assert.Contains("Cookery book set", page);
            Assert.Contains("Price: 40", page);
        }

        [Fact]
        public void SignUpLeadsToLoginAndTheUserSeesOnlyOwnAds()
        {
            Assert.Contains("action=\"/SignUp/SaveSignUp\"", browser.Get("/SignUp/SignUp"));
            string name = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            browser.Post("/SignUp/SaveSignUp", "UserName", name, "Passward", "secret");
            // A successful sign-up redirects to the login page.
            Assert.Equal("/Home/Login", browser.LastPath);
            browser.Post("/SignUp/SaveSignUp", "UserName", name, "Passward", "other");
            // Signing up the same name a second time stays on SaveSignUp instead of redirecting,
            // so the duplicate is refused.
            Assert.Equal("/SignUp/SaveSignUp", browser.LastPath);
            Assert.Contains("href=\"/SignUp/SignUp\"", browser.Get("/Home/Login"));

            string page = browser.Post("/Home/LoginCheck", "UserName", name, "Passward", "secret");
            Assert.Contains("My ads", page);
            // The page after login lists only this user's ads, and a new user has none, so the
            // seeded ad must be absent.
            Assert.DoesNotContain("Red mountain bike", page);
        }

        [Fact]
        public void LoginSendsTheAdminToAdminIndexAndRefusesAWrongPassword()
        {
            Assert.Contains("action=\"/Home/LoginCheck\"", browser.Get("/Home/Login"));
            Assert.Contains("your password and usermane incorrect try again", browser.Post("/Home/LoginCheck", "UserName", "seller", "Passward", "wrong"));
            string page = browser.Post("/Home/LoginCheck", "UserName", "admin", "Passward", "velrora-admin");
            // Logging in as admin through the user login form ends at the admin index.
            Assert.Equal("/Admin", browser.LastPath);
            Assert.Contains("href=\"/Admin/Posts\"", page);
        }

        [Fact]
        public void LogoutBringsBackAllAds()
        {
            browser.SignUpAndLogIn();
            string page = browser.Post("/Home/Logout");
            Assert.Contains("Red mountain bike", page);
            // After logout the session no longer counts as logged in, so adding a post is refused.
            Assert.Contains("You must Login First", browser.Get("/Home/Addpost"));
        }

        [Fact]
        public void PostingAnAdSavesItsPictureAndListsIt()
        {
            Assert.Contains("You must Login First", browser.Get("/Home/Addpost"));
            string title = Browser.NewTitle();
            // Without a login, both the form and the save are refused.
            Assert.Contains("You must Login First", browser.PostAd(title));
            browser.SignUpAndLogIn();
            Assert.Contains("multipart/form-data", browser.Get("/Home/Addpost"));
            // The file name includes a folder. The check below expects the saved name to be digits
            // followed by pic.png alone, for example 1234pic.png.
            string page = browser.PostAd(title, fileName: "photos/pic.png");
            Assert.Contains(title, page);
            // The page writes the picture as src="\Files\<name>" with backslashes. Each backslash
            // is escaped twice in the pattern: once for C# and once for the regex.
            string picture = Regex.Match(page, "src=\"\\\\Files\\\\(\\d+pic.png)\"").Groups[1].Value;
            // Fetching /Files/<name> must return exactly the three bytes that PostAd uploaded.
            Assert.Equal(new byte[] { 1, 2, 3 }, browser.Send("/Files/" + picture).Content.ReadAsByteArrayAsync().Result);
        }

        /// <summary>
        /// Each row gives a title, a price and the message the form must show. A five-letter title
        /// fails the length check, and the word "ten" fails the price pattern.
        /// </summary>
        [Theory]
        [InlineData("Short", "10", "title should be of length between 6 and 25")]
        [InlineData("Long enough", "ten", "The field Price must match the regular expression")]
        public void PostingAnInvalidAdBringsTheFormBack(string title, string price, string message)
        {
            browser.SignUpAndLogIn();
            string page = browser.PostAd(title, price);
            Assert.Contains(message, page);
            // The invalid ad brings the form back instead of the user's list, so "My ads" is
            // absent.
            Assert.DoesNotContain("My ads", page);
        }

        [Fact]
        public void EditingAnAdSavesItsFieldsAndKeepsOwnerAndPicture()
        {
            // An unknown id answers 404. Send is used here because Get would throw on a 404.
            Assert.Equal(HttpStatusCode.NotFound, browser.Send("/Home/updateAd/999999").StatusCode);
            string title = browser.SignUpAndPostAd();
            int id = browser.AdId(title);
            string form = browser.Get("/Home/updateAd/" + id);
            // The edit form carries the picture path and the owner's Uid in hidden fields, and the
            // update below posts them back unchanged.
            string image = Regex.Match(form, "name=\"Image\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
            string uid = Regex.Match(form, "name=\"Uid\" type=\"hidden\" value=\"(\\d+)\"").Groups[1].Value;
            var other = new Browser();
            other.SignUpAndLogIn();
            var fields = new Dictionary<string, string> { { "Id", id.ToString() }, { "Title", "Not their ad" } };
            // Another logged-in user who posts an update to this ad gets 404, as if the ad did not
            // exist.
            Assert.Equal(HttpStatusCode.NotFound, other.Send("/Home/updateAd/" + id, new FormUrlEncodedContent(fields)).StatusCode);

            string page = browser.Post("/Home/updateAd/" + id, "Id", id.ToString(), "Image", image, "Uid", uid,
                "Category", "Phones", "Title", title + "-new", "Description", "Changed description", "Price", "99");
            Assert.Contains(title + "-new", page);
            Assert.Contains("Price: 99", page);
            // The picture path read from the form still appears on the page, so the image survived
            // the update.
            Assert.Contains("src=\"" + image + "\"", page);
        }

        [Fact]
        public void DeletingAnAdRemovesIt()
        {
            Assert.Equal(HttpStatusCode.NotFound, browser.Send("/Home/Delete/999999").StatusCode);
            string title = browser.SignUpAndPostAd();
            int id = browser.AdId(title);
            // A GET on Delete shows a page naming the ad, while the POST below carries out the
            // delete.
            Assert.Contains(title, browser.Get("/Home/Delete/" + id));
            var other = new Browser();
            other.SignUpAndLogIn();
            // A POST from another user gets 404. The empty StringContent is there only to make
            // Send use POST.
            Assert.Equal(HttpStatusCode.NotFound, other.Send("/Home/Delete/" + id, new StringContent("")).StatusCode);
            string page = browser.Post("/Home/Delete/" + id);
            Assert.Contains("My ads", page);
            Assert.DoesNotContain(title, page);
        }

        [Fact]
        public void BackShowsTheLoggedInUsersAds()
        {
            // Back is refused without a login.
            Assert.Contains("You must Login First", browser.Post("/Home/Back"));
            string title = browser.SignUpAndPostAd();
            string page = browser.Post("/Home/Back");
            Assert.Contains(title, page);
            // Back lists only the logged-in user's ads, so the seeded ad is absent.
            Assert.DoesNotContain("Red mountain bike", page);
        }

        [Fact]
        public void CheckUserNameTellsWhetherANameIsTaken()
        {
            // The answer is the text true for a taken name such as the seeded seller, and false
            // for a free name.
            Assert.Equal("true", browser.Get("/Home/CheckUserName?UserName=seller"));
            Assert.Equal("false", browser.Get("/Home/CheckUserName?UserName=nobody-here"));
        }

        [Fact]
        public void SelectByTitleAnswersTheAdsOfThatTitle()
        {
            // Answers the JSON of the ads with this exact title and leaves out ads with other
            // titles.
            string json = browser.Get("/Home/selectByTitle?title=Red mountain bike");
            Assert.Contains("\"Title\":\"Red mountain bike\"", json);
            Assert.Contains("\"Price\":\"250\"", json);
            Assert.DoesNotContain("Cookery", json);
            // A title with no ads gives an empty body rather than an empty JSON array.
            Assert.Equal("", browser.Get("/Home/selectByTitle?title=No such title"));
        }

        [Fact]
        public void AboutIsShownFromHomeAndAdmin()
        {
            Assert.Contains("About VELRORA", browser.Get("/Home/About"));
            // /Admin/SignIn shows the same About text as the home About page.
            Assert.Contains("About VELRORA", browser.Get("/Admin/SignIn"));
        }
    }
}
