using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

namespace BootstrapExample
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// Runs once per application domain start, not per request or user.
        /// </summary>
        protected void Application_Start(object sender, EventArgs e)
        {

        }
    }
}
