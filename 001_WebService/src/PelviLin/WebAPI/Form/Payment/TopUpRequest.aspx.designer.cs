namespace PelviLin.WebAPI.Form.Payment
{
    public partial class TopUpRequest
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl razorpay;
    }
}
