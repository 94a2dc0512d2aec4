/*
 * Drives the running site over HTTP as the administrator and checks its university and student
 * management pages. Admin signs in through the ordinary login form and returns a client whose
 * cookies keep that session. PostForm scrapes a page's anti-forgery token so that deletions can be
 * posted. The delete tests create their own rows first and read the database directly through
 * Site.Query. They then show that a plain GET leaves the row listed, while the token-bearing POST
 * removes it.
 */
using System.Text.RegularExpressions;
using static bootStrapExample.Tests.Site;

namespace bootStrapExample.Tests
{
    public class AdminTests
    {
        private static async Task<HttpClient> Admin()
        {
            var client = Visitor();
            var response = await Post(client, "Home/Login", ("Email", "admin@gmail"), ("Password", "admin"));
            // The client follows the login redirect, so the final request URI shows where the
            // admin landed.
            Assert.Equal("/Admin/AdminPage", response.RequestMessage.RequestUri.AbsolutePath);
            Assert.Contains("href=\"/Admin/RegiteredUniversities\"", await response.Content.ReadAsStringAsync());
            return client;
        }

        // Posts the form with this action, and its anti-forgery token, that the page at path shows.
        private static async Task<string> PostForm(HttpClient client, string path, string action)
        {
            var page = await client.GetStringAsync(path);
            // The action path goes into the pattern unescaped; the paths used here contain no
            // regex special characters. Group 1 captures the token value.
            var token = Regex.Match(page, $"action=\"/{action}\" method=\"post\"><input name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            return await Post(client, action, ("__RequestVerificationToken", token)).Text();
        }

        [Fact]
        public async Task RegisteredUniversitiesListsThemAndShowsOne()
        {
            var client = await Admin();
            var list = await client.GetStringAsync("Admin/RegiteredUniversities");
            Assert.Contains("Punjab University", list);
            Assert.Contains("Peshawar University", list);
            var detail = await client.GetStringAsync("Admin/AdminUnivDetail/" + UniversityId("Peshawar University"));
            Assert.Contains("Khyber Pakhtunkhwa", detail);
        }

        [Fact]
        public async Task DeleteRemovesAUniversity()
        {
            var client = await Admin();
            // A throwaway university is inserted directly so that deleting it disturbs no row
            // other tests use; RETURNING gives back its new Id.
            var id = (int)Query("INSERT INTO \"Universities\" (\"Name\", \"Province\", \"Degree\", \"Merit1\", \"Merit2\") VALUES ($1, 'Sindh', 'Medicine', 80, 80) RETURNING \"Id\"", "Closing College");
            await client.GetAsync("Admin/Delete/" + id);
            // A GET alone must leave the university listed.
            Assert.Contains("Closing College", await client.GetStringAsync("Admin/RegiteredUniversities"));
            Assert.DoesNotContain("Closing College", await PostForm(client, "Admin/RegiteredUniversities", "Admin/Delete/" + id));
        }

        [Fact]
        public async Task UserDetailsListsStudentsAndDeleteUserRemovesThem()
        {
            // A fresh student is created so that the deletion hits no other test's account.
            var (_, username) = await Student();
            var client = await Admin();
            Assert.Contains(username, await client.GetStringAsync("Admin/UserDetails"));
            var id = (int)Query("SELECT \"Id\" FROM \"Students\" WHERE \"Username\" = $1", username);
            await client.GetAsync("Admin/DeleteUser/" + id);
            Assert.Contains(username, await client.GetStringAsync("Admin/UserDetails"));
            Assert.DoesNotContain(username, await PostForm(client, "Admin/UserDetails", "Admin/DeleteUser/" + id));
        }

        [Fact]
        public async Task StudentAskingAnAdminPageIsSentToMain()
        {
            var (client, _) = await Student();
            var response = await client.GetAsync("Admin/UserDetails");
            Assert.Equal("/Home/Main", response.RequestMessage.RequestUri.AbsolutePath);
            var named = Visitor();
            var name = "named" + Guid.NewGuid().ToString("N");
            // A student whose full name is admin must still be turned away, so admin rights must
            // not come from the full name.
            await Post(named, "Home/SignUp", ("FullName", "admin"), ("Username", name), ("Password", "secret"));
            await Post(named, "Home/Login", ("Email", name), ("Password", "secret"));
            response = await named.GetAsync("Admin/UserDetails");
            Assert.Equal("/Home/Main", response.RequestMessage.RequestUri.AbsolutePath);
        }

        [Fact]
        public async Task DefaltPageShowsItsFourButtons()
        {
            var page = await Visitor().GetStringAsync("defalt.aspx");
            foreach (var button in new[] { "btnTop", "btnBottom", "btnLeft", "btnRight" })
                Assert.Contains($"id=\"{button}\"", page);
        }
    }
}
