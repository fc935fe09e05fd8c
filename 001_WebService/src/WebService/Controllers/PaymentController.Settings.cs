/*
 * Reads Razorpay-named credentials and a URL from application settings into fields of the partial
 * PaymentController, where the class's other members can use them.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Models;
using static System.Net.WebRequestMethods;
using Digifin.Razorpay;
using System.Web.UI;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using log4net;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Configuration;

namespace WebService.Controllers
{
    public partial class PaymentController : BaseController<Order>
    {
        /// <summary>
        /// These instance initializers run each time a controller is constructed. If a key is
        /// missing, calling ToString on null throws a NullReferenceException at that point.
        /// </summary>
        string RazorPayAuthorized = System.Configuration.ConfigurationManager.AppSettings["RazorPayAuthorized"].ToString();
        string RazorPayKey = System.Configuration.ConfigurationManager.AppSettings["RazorPayKey"].ToString();
        string RazorPaySecret = System.Configuration.ConfigurationManager.AppSettings["RazorPaySecret"].ToString();
        string RazorpayWebhookSecret = System.Configuration.ConfigurationManager.AppSettings["RazorpayWebhookSecret"].ToString();

        /// <summary>
        /// Because this field is static, it is read once, when the type initializes. If the key is
        /// missing, the first use of the controller throws a TypeInitializationException.
        /// </summary>
        static string DIYFinalURL = System.Configuration.ConfigurationManager.AppSettings["DIYFinalURL"].ToString();

    }
}
