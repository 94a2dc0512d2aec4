/*
 * Exercises the student-facing Home pages of the running site: sign-up and login, the searches,
 * merit suggestions, university details, applying and messaging. Most tests start from
 * Site.Student, which signs in a new, uniquely named student. They check the returned HTML for
 * expected text, and they read or change rows directly through Site.Query. The university names,
 * provinces and degrees checked are ones the tests expect to find in the database.
 */
using static bootStrapExample.Tests.Site;

namespace bootStrapExample.Tests
{
    public class HomeTests
    {
        [Fact]
        public async Task MainPageLinksTheDegreesFromTheDatabase()
        {
            var page = await Visitor().GetStringAsync("/");
            Assert.Contains("Sign up", page);
            // Degree names are URL-encoded in the links, so the space in Computer Science appears
            // as %20.
            Assert.Contains("href=\"/Home/SearchDegree?Degree=Computer%20Science\"", page);
            Assert.Contains("href=\"/Home/SearchDegree?Degree=Engineering\"", page);
        }

        [Fact]
        public async Task SignUpStoresTheStudentAndCheckUsernameFindsThem()
        {
            var (_, username) = await Student();
            // CheckUsername answers with the bare text true or false; prefixing unknown gives a
            // name that was never registered.
            Assert.Equal("true", await Visitor().GetStringAsync("Home/CheckUsername?Username=" + username));
            Assert.Equal("false", await Visitor().GetStringAsync("Home/CheckUsername?Username=unknown" + username));
            // SignUpDate is stored as text in day/month/year form, so it is compared with today's
            // date formatted the same way.
            Assert.Equal(DateTime.Today.ToString("dd/MM/yyyy"), Query("SELECT \"SignUpDate\" FROM \"Students\" WHERE \"Username\" = $1", username));
            // The stored password must differ from the plain text typed at sign-up.
            Assert.NotEqual("secret", Query("SELECT \"Password\" FROM \"Students\" WHERE \"Username\" = $1", username));
        }

        [Fact]
        public async Task WrongPasswordIsRefusedAndLogoutEndsTheSession()
        {
            var (client, username) = await Student();
            // A separate signed-out client tries the wrong password, leaving the student's own
            // session untouched for the logout check.
            Assert.Contains("invalid username/password", await Post(Visitor(), "Home/Login", ("Email", username), ("Password", "wrong")).Text());
            Assert.Contains("Sign up", await client.GetStringAsync("Home/Logout"));
            Assert.DoesNotContain("Welcome", await client.GetStringAsync("Home/Index"));
        }

        [Fact]
        public async Task SignedOutVisitorAskingAStudentPageGetsTheMainPage()
        {
            // Without a session, the student page falls back to the main page instead of the
            // university list.
            var page = await Visitor().GetStringAsync("Home/SearchProvince?Province=All");
            Assert.Contains("Sign up", page);
            Assert.DoesNotContain("Punjab University", page);
        }

        [Fact]
        public async Task SearchesListMatchingUniversities()
        {
            var (client, _) = await Student();
            // Search matches on part of the name, so Lahore finds the institute but not Karachi
            // University.
            var byName = await client.GetStringAsync("Home/Search?search=Lahore");
            Assert.Contains("Lahore Institute of Technology", byName);
            Assert.DoesNotContain("Karachi University", byName);
            var byProvince = await client.GetStringAsync("Home/SearchProvince?Province=Sindh");
            Assert.Contains("Karachi University", byProvince);
            Assert.DoesNotContain("Punjab University", byProvince);
            var all = await client.GetStringAsync("Home/SearchProvince?Province=All");
            Assert.Contains("Karachi University", all);
            Assert.Contains("Punjab University", all);
            var byDegree = await client.GetStringAsync("Home/SearchDegree?Degree=Engineering");
            Assert.Contains("Peshawar University", byDegree);
            Assert.DoesNotContain("Karachi University", byDegree);
        }

        [Fact]
        public async Task SuggestedUniversitiesAreThoseUnderTheStudentsAverage()
        {
            var (client, _) = await Student();
            Assert.Contains("name=\"Inter-1\"", await client.GetStringAsync("Home/CalculateMerit"));
            // The marks 78 and 82 average to 80. Among Punjab's Computer Science universities, the
            // test expects Punjab University to qualify at that average and Lahore Institute of
            // Technology not to.
            var page = await Post(client, "Home/SuggestedUniv", ("Province", "Punjab"), ("Degree", "Computer Science"), ("Inter-1", "78"), ("Inter-2", "82")).Text();
            Assert.Contains("Punjab University", page);
            Assert.DoesNotContain("Lahore Institute of Technology", page);
        }

        [Fact]
        public async Task UnivDetailShowsTheUniversityAndLinksToApplyAndMessage()
        {
            var (client, _) = await Student();
            var id = UniversityId("Karachi University");
            var page = await client.GetStringAsync("Home/UnivDetail/" + id);
            Assert.Contains("Sindh", page);
            Assert.Contains($"href=\"/Home/Apply/{id}\"", page);
            Assert.Contains($"href=\"/Home/SendMessage/{id}\"", page);
        }

        [Fact]
        public async Task ApplyStoresTheApplication()
        {
            var (client, username) = await Student();
            // A plain GET on the Apply link is enough to record the application.
            await client.GetStringAsync("Home/Apply/" + UniversityId("Karachi University"));
            // The application's Username column holds the student's full name, Student plus the
            // username, not the username itself.
            Assert.Equal("Karachi University", Query("SELECT \"UniversityName\" FROM \"Applies\" WHERE \"Username\" = $1", "Student " + username));
        }

        [Fact]
        public async Task MessagesAreSentAndOnlyRepliedOnesAreListed()
        {
            var (client, username) = await Student();
            Assert.Contains("name=\"uniName\" value=\"Karachi University\"", await client.GetStringAsync("Home/SendMessage/" + UniversityId("Karachi University")));
            // Two messages go out; only the first gets a reply, written straight into its Inboxes
            // row below.
            await Post(client, "Home/SendIt", ("uniName", "Karachi University"), ("Message", "Is there a hostel?"));
            await Post(client, "Home/SendIt", ("uniName", "Karachi University"), ("Message", "When do classes start?"));
            Query("UPDATE \"Inboxes\" SET \"Reply\" = 'Yes, there is' WHERE \"Sender\" = $1 AND \"Receiver\" = $2 AND \"Message\" = $3",
                "Student " + username, "Karachi University", "Is there a hostel?");
            var page = await client.GetStringAsync("Home/Message");
            Assert.Contains("Yes, there is", page);
            Assert.DoesNotContain("When do classes start?", page);
            await Post(Visitor(), "Home/SendIt", ("uniName", "Karachi University"), ("Message", "Signed out " + username));
            // ExecuteScalar yields null when no row matches, so a signed-out SendIt must have
            // stored nothing.
            Assert.Null(Query("SELECT \"Id\" FROM \"Inboxes\" WHERE \"Message\" = $1", "Signed out " + username));
        }

        [Fact]
        public async Task ContactUsIsShownToStudents()
        {
            var (client, _) = await Student();
            Assert.Contains("<h1>Contact us</h1>", await client.GetStringAsync("Home/ContactUs"));
        }
    }
}
