/*
 * Helpers the tests share for reaching the site over HTTP and querying PostgreSQL directly. Each
 * Visitor is a separate cookie session, Student builds a signed-in one, and Query runs a single
 * parameterised SQL statement that returns one value.
 */
using System.Net;
using Npgsql;

namespace bootStrapExample.Tests
{
    // The running application (started by ./test) and its database.
    public static class Site
    {
        /// <summary>
        /// Each call gets its own cookie container, so clients never share a session. The handler
        /// follows redirects by default, which the tests rely on when they check the final URI.
        /// </summary>
        public static HttpClient Visitor() => new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        {
            BaseAddress = new Uri($"http://127.0.0.1:{Environment.GetEnvironmentVariable("PORT") ?? "8080"}/")
        };

        public static async Task<HttpResponseMessage> Post(HttpClient client, string path, params (string Name, string Value)[] fields) =>
            await client.PostAsync(path, new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Name, f.Value))));

        public static async Task<string> Text(this Task<HttpResponseMessage> response) => await (await response).Content.ReadAsStringAsync();

        // Signs up a new student and signs them in; returns the client and the student's username (also their full name's suffix).
        public static async Task<(HttpClient Client, string Username)> Student()
        {
            var client = Visitor();
            // The letter s plus ten hex digits of a new GUID gives a name unlikely to clash
            // between tests.
            var username = "s" + Guid.NewGuid().ToString("N").Substring(0, 10);
            await Post(client, "Home/SignUp", ("FullName", "Student " + username), ("Username", username), ("Password", "secret"));
            // The login form's Email field takes the username.
            Assert.Contains("Welcome, Student " + username, await Post(client, "Home/Login", ("Email", username), ("Password", "secret")).Text());
            return (client, username);
        }

        public static object Query(string sql, params object[] values)
        {
            using var connection = new NpgsqlConnection("Host=127.0.0.1;Database=guide2student;Username=guide2student;Password=guide2student");
            connection.Open();
            using var command = new NpgsqlCommand(sql, connection);
            // The parameters have no names, so they bind to $1, $2 and so on in the order given.
            foreach (var value in values) command.Parameters.Add(new NpgsqlParameter { Value = value });
            // ExecuteScalar returns the first column of the first row, or null when there are no
            // rows.
            return command.ExecuteScalar();
        }

        public static int UniversityId(string name) => (int)Query("SELECT \"Id\" FROM \"Universities\" WHERE \"Name\" = $1", name);
    }
}
