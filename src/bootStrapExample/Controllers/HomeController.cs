/*
 * Serves the student-facing pages of a university guide: sign-up, sign-in, browsing and searching
 * universities, estimating merit, applying, and messaging. Session["uname"] is the shared state
 * that ties the actions together. Login sets it to "admin" or to the student's FullName, Main and
 * Logout clear it, and most actions serve their page only when it is non-null and not "admin",
 * otherwise rendering Main. Each action opens its own Guide2StudentEntities3 context. Most also
 * fill ViewBag.dept with the distinct Degree values of all universities before choosing a view.
 */
using bootStrapExample.Models;
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;

namespace bootStrapExample.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// The student home page. A visitor who is not signed in, or the admin session, gets the
        /// Main view rendered instead, but the session itself is left untouched.
        /// </summary>
        public ActionResult Index()
        {
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            // All University rows are loaded into memory by ToList, so the Select and Distinct
            // that follow run in memory and not in the database.
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            String uname = (String)Session["uname"];
            if (Session["uname"] != null && uname != "admin")
            {
                return View();
            }
            return View("Main");
        }

        /// <summary>
        /// Clears Session["uname"], so visiting Main signs out whoever was signed in.
        /// </summary>
        public ActionResult Main()
        {
            Session["uname"] = null;
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            return View();
        }

        /// <summary>
        /// A student who is already signed in is shown Index instead of the sign-in form.
        /// </summary>
        public ActionResult SignIn()
        {
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            String uname = (String) Session["uname"];
            if (Session["uname"] != null && uname != "admin")
            {
                return View("Index");
            }
            return View();
        }

        /// <summary>
        /// The admin credentials from AppSettings are checked first, so they win even if a student
        /// has the same username. A student signs in only if a Student row has that Username and
        /// Crypto.VerifyHashedPassword accepts the password against the hash stored by SignUp. Any
        /// other input re-renders SignIn with an error.
        /// </summary>
        public ActionResult Login()
        {
            ViewBag.error = "";
            // The missing-field values fall back to "" so that the Equals calls below never run on
            // null.
            string username = Request["Email"] ?? "";
            string password = Request["Password"] ?? "";
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            Student user = guide2StudentEntities3.Students.FirstOrDefault(x => x.Username.Equals(username));
            if (username.Equals(ConfigurationManager.AppSettings["AdminUsername"]) && password.Equals(ConfigurationManager.AppSettings["AdminPassword"]))
            {
                Session["uname"] = "admin";
                return RedirectToAction("AdminPage", "Admin");
            }
            else if (user != null && user.Username.Equals(username) && Crypto.VerifyHashedPassword(user.Password, password))
            {
                // The session holds the student's FullName, not the Username, and later actions
                // such as Apply, Message and SendIt use this value as the student's identity.
                Session["uname"] = user.FullName;
                return View("Index");
            }
            ViewBag.error = "invalid username/password";
            return View("SignIn");
        }

        public ActionResult Logout()
        {
            Session["uname"] = null;
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            return View("Main");
        }

        /// <summary>
        /// Registers a new student, but only when nobody is signed in. A signed-in user just gets
        /// Main.
        /// </summary>
        public ActionResult SignUp(Student std)
        {
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            if (Session["uname"] == null)
            {
                // A full name of "admin" is refused because Login stores FullName in the session,
                // and a session value of "admin" is what every action treats as the admin.
                if (std.FullName == "admin")
                {
                    ViewBag.error = "This full name cannot be used";
                    return View("SignUpPage");
                }
                // The date is stored as text in day/month/year form with two-digit day and month;
                // for example, the fifth of March becomes "05/03/" followed by the four-digit
                // year.
                std.SignUpDate = DateTime.Today.ToString("dd/MM/yyyy");
                // Replaces the plain password with the salted hash that Login later checks with
                // Crypto.VerifyHashedPassword.
                std.Password = Crypto.HashPassword(std.Password);
                guide2StudentEntities3.Students.Add(std);
                guide2StudentEntities3.SaveChanges();
                return View("Main");
            }
            return View("Main");
        }

        public ActionResult SignUpPage()
        {
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            if (Session["uname"] == null)
            {
                return View();
            }
            return View("Index");
        }

        public ActionResult ContactUs()
        {
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            String uname = (String)Session["uname"];
            if (Session["uname"] != null && uname != "admin")
            {
                return View();
            }
            return View("Main");
        }

        public ActionResult CalculateMerit()
        {
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            String uname = (String)Session["uname"];
            if (Session["uname"] != null && uname != "admin")
            {
                return View();
            }
            return View("Main");
        }

        /// <summary>
        /// Compares the student's average of the two intermediate marks with each university's
        /// average of Merit1 and Merit2. It keeps universities whose Province and Degree contain
        /// the chosen values and whose average is strictly below the student's.
        /// </summary>
        public ActionResult SuggestedUniv()
        {
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            String uname = (String)Session["uname"];
            if (Session["uname"] != null && uname != "admin")
            {
                var province = Request["Province"];
                var degree = Request["Degree"];
                // int.Parse throws if a mark field is missing or is not a whole number.
                var inter1 = int.Parse(Request["Inter-1"]);
                var inter2 = int.Parse(Request["Inter-2"]);
                // Integer division truncates, for example marks 85 and 90 give (175)/2 = 87, not
                // 87.5.
                var merit = (inter1 + inter2) / 2;
                var result = guide2StudentEntities3.Universities.ToList().Where(x => x.Province.Contains(province) && x.Degree.Contains(degree)
                && ((x.Merit1 + x.Merit2) / 2) < merit);
                return View(result);
            }
            return View("Main");
        }

        /// <summary>
        /// "All" returns every university. Any other value keeps universities whose Province
        /// contains it as a case-sensitive substring. If the Province parameter is missing, it is
        /// null and the Equals call throws.
        /// </summary>
        public ActionResult SearchProvince(String Province)
        {
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            String uname = (String)Session["uname"];
            if (Session["uname"] != null && uname != "admin")
            {
                if (Province.Equals("All"))
                {
                    return View(guide2StudentEntities3.Universities.ToList());
                }
                var universities = guide2StudentEntities3.Universities.ToList().Where(x => x.Province.Contains(Province));
                return View(universities);
            }
            return View("Main");
        }

        public ActionResult UnivDetail(int id)
        {
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            String uname = (String)Session["uname"];
            if (Session["uname"] != null && uname != "admin")
            {
                // First throws if no university has this id.
                return View(guide2StudentEntities3.Universities.First(x => x.Id == id));
            }
            return View("Main");
        }

        public ActionResult Search()
        {
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            String uname = (String)Session["uname"];
            if (Session["uname"] != null && uname != "admin")
            {
                var search = Request["search"];
                // A university matches if the term appears in any one of Province, Degree or Name.
                // The filter runs in memory after ToList, so matching is case-sensitive.
                var result = guide2StudentEntities3.Universities.ToList().Where(x => x.Province.Contains(search) || x.Degree.Contains(search) || x.Name.Contains(search));
                return View(result);
            }
            return View("Main");
        }

        public ActionResult SearchDegree(String Degree)
        {
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            String uname = (String)Session["uname"];
            if (Session["uname"] != null && uname != "admin")
            {
                var universities = guide2StudentEntities3.Universities.ToList().Where(x => x.Degree.Contains(Degree));
                return View(universities);
            }
            return View("Main");
        }

        /// <summary>
        /// Records an application using the university's Name and the session's FullName, not their
        /// ids.
        /// </summary>
        public ActionResult Apply(int id)
        {
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            // The university is looked up before the session check, so an unknown id throws even
            // for a visitor who is not signed in.
            University univ = guide2StudentEntities3.Universities.First(x => x.Id == id);
            String username = (String)Session["uname"];
            if (Session["uname"] != null && username != "admin")
            {
                Apply apply = new Apply();
                apply.UniversityName = univ.Name;
                apply.Username = username;
                guide2StudentEntities3.Applies.Add(apply);
                guide2StudentEntities3.SaveChanges();
                return View("Index");
            }
            return View("Main");
        }

        public ActionResult Message()
        {
            String username = (String)Session["uname"];
            if (Session["uname"] != null && username != "admin")
            {
                Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
                ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
                // Shows only messages this student sent that have a non-null Reply. Messages
                // created by SendIt leave Reply unset, so they appear here only after a reply has
                // been stored.
                var message = guide2StudentEntities3.Inboxes.ToList().Where(x => x.Sender.Equals(username) && x.Reply != null);
                return View(message);
            }
            return View("Main");
        }

        public ActionResult SendIt(String uniName)
        {
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            // The receiver is read from the posted uniName form field.
            var to = Request["uniName"];
            String username = (String)Session["uname"];
            if (Session["uname"] != null && username != "admin")
            {
                var message = Request["Message"];
                Inbox inbox = new Inbox();
                inbox.Sender = username;
                inbox.Receiver = to;
                inbox.Message = message;
                guide2StudentEntities3.Inboxes.Add(inbox);
                guide2StudentEntities3.SaveChanges();
                return View("Index");
            }
            return View("Main");
        }

        /// <summary>
        /// Loads the university with this id, presumably as the target of the message form that
        /// posts to SendIt. First throws if the id does not exist.
        /// </summary>
        public ActionResult SendMessage(int id)
        {
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            ViewBag.dept = guide2StudentEntities3.Universities.ToList().Select(x => x.Degree).Distinct();
            return View(guide2StudentEntities3.Universities.First(x => x.Id == id));
        }

        /// <summary>
        /// Returns JSON true when the Username is already taken and false when it is free.
        /// SingleOrDefault throws if more than one student shares the name.
        /// </summary>
        public JsonResult CheckUsername()
        {
            var Username = Request["Username"];
            Guide2StudentEntities3 guide2StudentEntities3 = new Guide2StudentEntities3();
            var student = guide2StudentEntities3.Students.Where(x => x.Username.Equals(Username)).SingleOrDefault();
            if (student == null)
            {
                return Json(false, JsonRequestBehavior.AllowGet);
            }
            return Json(true, JsonRequestBehavior.AllowGet);
        }
    }
}
