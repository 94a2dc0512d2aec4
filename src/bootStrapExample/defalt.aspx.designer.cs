namespace BootstrapExample
{
    public partial class defalt
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Button btnTop;

        protected global::System.Web.UI.WebControls.Button btnBottom;

        protected global::System.Web.UI.WebControls.Button btnLeft;

        protected global::System.Web.UI.WebControls.Button btnRight;

        protected global::System.Web.UI.WebControls.Label lblTop;

        protected global::System.Web.UI.WebControls.Label lblBottom;

        protected global::System.Web.UI.WebControls.Label lblLeft;

        protected global::System.Web.UI.WebControls.Label lblRight;
    }
}
