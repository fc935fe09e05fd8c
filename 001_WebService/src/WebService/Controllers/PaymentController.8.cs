using DataLayer;
using Digifin.Razorpay;
using Microsoft.SqlServer.Server;
using Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using System.Net.Http;
using System.Security.Cryptography;
using System.Web;
using System.Web.Configuration;
using System.Web.Http;
using System.Web.UI;
using WebService.Utils;
namespace WebService.Controllers
{
    public partial class PaymentController : BaseController<Order>
    {
    }
}
