/*
 * Drives the site over HTTP for the tests, with xUnit's parallel running turned off so tests run
 * one at a time against the one site and database. Each Browser wraps one HttpClient whose default
 * handler keeps cookies and follows redirects. So a login carries into later calls, and each call
 * returns the final page. Send records the final path in LastPath.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VELRORA.Tests
{
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Text.RegularExpressions;

    // The site as site.sh serves it, seen through one browser: cookies kept, redirects followed.
    public class Browser
    {
        /// <summary>
        /// The site address comes from SITE_URL, or else the local default, and paths are resolved
        /// against it.
        /// </summary>
        private readonly HttpClient client = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080") };

        public string LastPath { get; private set; }

        public HttpResponseMessage Send(string path, HttpContent form = null)
        {
            // With a form the request is a POST, and without one it is a GET. Blocking on Result
            // finishes each request before the next begins.
            HttpResponseMessage response = form == null ? client.GetAsync(path).Result : client.PostAsync(path, form).Result;
            // After redirects, RequestMessage is the last request sent, so this is the final
            // page's path, for example /Home/Login after a sign-up.
            LastPath = response.RequestMessage.RequestUri.AbsolutePath;
            return response;
        }

        public string Get(string path)
        {
            return Read(Send(path));
        }

        public string Post(string path, params string[] fields)
        {
            // Pairs the fields as name, value, name, value. For ("UserName", "admin", "Passward",
            // "x") the indexes 0 and 1 give two entries. An odd last field is dropped, and a
            // repeated name makes ToDictionary throw.
            var pairs = Enumerable.Range(0, fields.Length / 2).ToDictionary(i => fields[2 * i], i => fields[2 * i + 1]);
            return Read(Send(path, new FormUrlEncodedContent(pairs)));
        }

        public string PostAd(string title, string price = "120", string category = "Phones", string fileName = "pic.png")
        {
            // Sends the ad as multipart form data, with a three-byte file under Image in the way
            // an upload form posts it.
            var form = new MultipartFormDataContent();
            form.Add(new StringContent(category), "Category");
            form.Add(new StringContent(title), "Title");
            form.Add(new StringContent("Described well enough"), "Description");
            form.Add(new StringContent(price), "Price");
            form.Add(new ByteArrayContent(new byte[] { 1, 2, 3 }), "Image", fileName);
            return Read(Send("/Home/SaveAd", form));
        }

        // Signs up a user under a new name and logs in as that user.
        public string SignUpAndLogIn()
        {
            // Eight hex characters of a new Guid give a name that earlier runs are unlikely to
            // have used.
            string name = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Post("/SignUp/SaveSignUp", "UserName", name, "Passward", "secret");
            Post("/Home/LoginCheck", "UserName", name, "Passward", "secret");
            return name;
        }

        // Signs up, logs in and posts an ad under a new title.
        public string SignUpAndPostAd()
        {
            SignUpAndLogIn();
            string title = NewTitle();
            PostAd(title);
            return title;
        }

        public static string NewTitle()
        {
            return "Ad-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public int AdId(string title)
        {
            // Asks selectByTitle for the ad's JSON and takes the first "Id" number in it. With no
            // match, the empty group makes int.Parse throw.
            return int.Parse(Regex.Match(Get("/Home/selectByTitle?title=" + title), "\"Id\":(\\d+)").Groups[1].Value);
        }

        private static string Read(HttpResponseMessage response)
        {
            // A non-success status throws here, so Get and Post return only pages that loaded;
            // tests that expect 404 call Send.
            response.EnsureSuccessStatusCode();
            return response.Content.ReadAsStringAsync().Result;
        }
    }
}
