namespace PelviLin.WebAPI.Form.Payment
{
    public partial class PaymentRequest
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl razorpay;
    }
}
