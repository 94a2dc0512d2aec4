/*
 * Serves admin pages that list, show and delete universities and students from the
 * Guide2StudentEntities3 context. Each data action first requires the session value under "uname"
 * to equal "admin", and otherwise redirects to Home's Main action; AdminPage and Messages render
 * their views without that check. Each action creates its own context. The two delete actions
 * accept only POSTs that pass anti-forgery validation, save at once, then redirect back to the
 * matching list.
 */
using bootStrapExample.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace bootStrapExample.Controllers
{
    public class AdminController : Controller
    {
        // GET: Admin
        public ActionResult AdminPage()
        {
            return View();
        }

        public ActionResult RegiteredUniversities()
        {

            string sessionValue = (string)Session["uname"];
            // The null check runs before Equals, so a missing session entry leads to the redirect
            // instead of calling Equals on null.
            if (Session["uname"] != null&&sessionValue.Equals("admin"))
            {
                Guide2StudentEntities3 g = new Guide2StudentEntities3();
                return View(g.Universities.ToList());
            }
            else
            { return RedirectToAction("Main", "Home"); }
        }
        public ActionResult UserDetails()
        {
            string sessionValue = (string)Session["uname"];
            if (Session["uname"] != null&&sessionValue.Equals("admin"))
            {
                Guide2StudentEntities3 g = new Guide2StudentEntities3();
                return View(g.Students.ToList());
            }
            else
            { return RedirectToAction("Main", "Home"); }
        }
        public ActionResult Messages()
        { return View(); }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            string sessionValue = (string)Session["uname"];
            if (Session["uname"] != null && sessionValue.Equals("admin"))
            {
                Guide2StudentEntities3 g = new Guide2StudentEntities3();
                // First throws when no university has this id, so an unknown id ends in an error
                // rather than a redirect. The entity is loaded from the same context that later
                // removes and saves it.
                University uni = g.Universities.First(x => x.Id == id);
                g.Universities.Remove(uni);
                g.SaveChanges();
                return RedirectToAction("RegiteredUniversities");

            }
            else
            { return RedirectToAction("Main", "Home"); }

        }


        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteUser(int id)
        {
            string sessionValue = (string)Session["uname"];
            if (Session["uname"] != null && sessionValue.Equals("admin"))
            {
                Guide2StudentEntities3 g = new Guide2StudentEntities3();
                Student stud = g.Students.First(x => x.Id == id);
                g.Students.Remove(stud);
                g.SaveChanges();
                return RedirectToAction("UserDetails");

            }
            else
            { return RedirectToAction("Main", "Home"); }

        }
        public ActionResult AdminUnivDetail(int id)
        {
            string sessionValue = (string)Session["uname"];
            if (Session["uname"] != null && sessionValue.Equals("admin"))
            {
                Guide2StudentEntities3 g = new Guide2StudentEntities3();
                // This is the same lookup as in Delete: an unknown id throws instead of showing an
                // empty detail view.
                return View(g.Universities.First(x => x.Id == id));

            }
            else
            { return RedirectToAction("Main", "Home"); }

        }
    }
}
