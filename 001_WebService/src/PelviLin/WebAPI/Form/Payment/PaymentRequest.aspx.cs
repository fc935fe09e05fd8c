/*
 * On first load, reads an order reference from the query string and, when the Razorpay setting is
 * true, shows the razorpay element and prepares a payment. GetPlanbasedamount fetches the price
 * from the backend API. The price is scaled by 100 and passed to the Razorpay client, which
 * creates an order whose id lands in orderId. An initial "in transit" payment record is then
 * posted back to the API. Page fields carry state between these steps, so RazorpayPostPayment
 * needs OrderId and OrderIdRewardKart set first, and every failure is logged and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Digifin.Razorpay;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Models;
using System.Web.Script.Serialization;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Utils = WebService.Utils;


namespace PelviLin.WebAPI.Form.Payment

{
    public partial class PaymentRequest : System.Web.UI.Page
    {
        /// <summary>
        /// Settings are read once per page instance. A missing EnableRazorpay gives null, which
        /// Convert.ToBoolean turns into false, while any text other than true or false (in any
        /// case) throws.
        /// </summary>
        public string IsRazorpay = ConfigurationManager.AppSettings["EnableRazorpay"];
        public string RazorpayKey = ConfigurationManager.AppSettings["RazorPayKey"];
        public string RazorPaySecret = ConfigurationManager.AppSettings["RazorPaySecret"];
        public string ReturnDIYURL = ConfigurationManager.AppSettings["ReturnDIYURL"];
        public string APIBaseUrl = ConfigurationManager.AppSettings["APIBaseUrl"];
        public string APIBaseUrlRazorpay = ConfigurationManager.AppSettings["APIBaseUrlRazorpay"];
        /// <summary>
        /// Razorpay order id. It stays empty if order creation fails, and that empty value is still
        /// written to the initial payment record.
        /// </summary>
        public string orderId = string.Empty;
        public string ClientName = string.Empty;
        public string EmailId = string.Empty;
        public string Contact = string.Empty;
        /// <summary>
        /// Amount in hundredths of the backend price, e.g. a price of "499" gives 49900. It stays 0
        /// if the price lookup returns nothing.
        /// </summary>
        public int Amount = 0;
        public string OrderIdRewardKart = string.Empty;
        public string ApplicationSource = string.Empty;
        public string OrderId = string.Empty;
        public string Domain = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET does the work, so a postback does not create a second Razorpay
            // order for the same view.
            if (!Page.IsPostBack)
            {
                OrderIdRewardKart = Request.QueryString["OrderId"];
                ApplicationSource = Request.QueryString["ApplicationSource"];

                // Without an OrderId query value nothing is prepared and the page renders as its
                // markup defines.
                if (!string.IsNullOrEmpty(OrderIdRewardKart))
                {
                    OrderId = OrderIdRewardKart;

                    if (Convert.ToBoolean(IsRazorpay))
                    {
                        razorpay.Visible = true;
                        RazorpayPostPayment();
                    }
                }
            }
        }



        /// <summary>
        /// Returns the HMAC-SHA256 of the UTF-8 text under the UTF-8 key as lowercase hex. Each of
        /// the 32 hash bytes becomes two characters, so the result is always 64 characters.
        /// </summary>
        public string GetHMACSHA256(string text, string key)
        {
            UTF8Encoding encoder = new UTF8Encoding();

            byte[] hashValue;
            byte[] keybytes = encoder.GetBytes(key);
            byte[] messageBytes = encoder.GetBytes(text);

            HMACSHA256 hmacsha256 = new HMACSHA256(keybytes);
            string hexDigest = "";
            hashValue = hmacsha256.ComputeHash(messageBytes);
            foreach (byte x in hashValue)
            {
                hexDigest += string.Format("{0:x2}", x);
            }

            return hexDigest;
        }

     /// <summary>
     /// Posts a PaymentExt carrying only the OrderId field to the shopping-cart price endpoint and
     /// expects the body to be a JSON string, e.g. the body "\"499\"" yields "499". Returns an
     /// empty string on a non-success status or any exception.
     /// </summary>
     public string GetPlanbasedamount(string ReferenceNumber)
     {
        string baseApiUrl = ConfigurationManager.AppSettings["baseApiUrl"].ToString();
        string jsonContent = string.Empty;


        try
        {
          
            var serializer = new JavaScriptSerializer();

            Models.PaymentExt p = new Models.PaymentExt();
                p.OrderIdRewardKart = OrderId;
                using (var httpClient = new HttpClient())
                {

                    serializer = new JavaScriptSerializer();
                    httpClient.BaseAddress = new Uri(baseApiUrl);
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // .Result blocks the request thread until the remote call completes.
                    var response = httpClient.PostAsJsonAsync("api/en/Payment/GetShoppingCartbasedPrice", p).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        string json = response.Content.ReadAsStringAsync().Result;
                        jsonContent = serializer.Deserialize<string>(json);

                        
                    }

                }
        
        }
        catch (Exception ex)
        {
            Utils.CommonUtils.Log4NetWriteException("PaymentRequest.aspx:GetPlanbasedamount ", ex, "Log4NetWriteErrorLog");
        }
        return jsonContent;
     }
   
   public void RazorpayPostPayment()
   {
      try
      {
         // Receipt sent to Razorpay and later stored as Ttype and Clientcode: the order reference
         // followed by a random number.
         string Orderno = OrderIdRewardKart + Utils.CommonUtils.GetRandomNo();
         var amountrespose = GetPlanbasedamount(OrderId);
         if (amountrespose != "")
         {
            // Convert.ToInt32 throws on a non-integer price such as "499.50". The outer catch logs
            // it, and neither the Razorpay order nor the initial record is created.
            Amount = Convert.ToInt32(amountrespose) * 100;
         }

            

         Dictionary<string, object> input = new Dictionary<string, object>();
         input.Add("amount", Amount);
         input.Add("currency", "INR");
         input.Add("receipt", Orderno);
         input.Add("payment_capture", 0);
         // Sets process-wide TLS versions before the client is built, so the order call can
         // negotiate TLS 1.2.
         ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
         RazorpayClient client = new RazorpayClient(RazorpayKey, RazorPaySecret);
         try
         {
            // A failure here is only logged. Execution continues to the insert with orderId still
            // empty.
            var order = client.Order.Create(input);
            orderId = order["id"].ToString();
         }
         catch (Exception ex)
         {
            Utils.CommonUtils.Log4NetWriteException("Order_ExceprionAPI Exception ", ex, "Log4NetWriteErrorLog");
         }

         /****Insert Payment Initial Status API******/

         if (!string.IsNullOrEmpty(OrderIdRewardKart))
         {

            try
            {
               Models.PaymentExt p = new Models.PaymentExt();
               p.OrderIdRewardKart = OrderIdRewardKart;
               p.Ttype = Orderno;
               p.Clientcode = Orderno;
               p.mmp_Transaction = orderId;
               p.F_Code = "i";
               // Amount is always a multiple of 100 at this point, so the integer division is
               // exact: 49900 gives 499.
               p.Amt = Convert.ToDecimal(Amount / 100); ;
               p.Surcharge = 0;
               p.Txnid = "NA";
               p.TransactionStatus = "in transit";
               p.TransactionMessage = "in transit";

               try
               {
                  string baseApiUrl = ConfigurationManager.AppSettings["baseApiUrl"].ToString();

                  var serializer = new JavaScriptSerializer();
                  string jsonContent = string.Empty;
                  Models.PaymentResponse paymentResponse = new Models.PaymentResponse();


                  using (var httpClient = new HttpClient())
                  {

                     serializer = new JavaScriptSerializer();
                     httpClient.BaseAddress = new Uri(baseApiUrl);
                     httpClient.DefaultRequestHeaders.Accept.Clear();
                     httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                     // Records the pending attempt. A non-success status is passed over without
                     // logging.
                     var response = httpClient.PostAsJsonAsync("api/en/Payment/PaymentInfoInsert", p).Result;
                     if (response.IsSuccessStatusCode)
                     {
                        jsonContent = response.Content.ReadAsStringAsync().Result;
                        paymentResponse = serializer.Deserialize<PaymentResponse>(jsonContent);
                     }
                  }

               }
               catch (Exception ex)
               {
                  Utils.CommonUtils.Log4NetWriteException("WebServer PaymentResponse API Exception ", ex, "Log4NetWriteErrorLog");
               }
            }
            catch (Exception ex)
            {
               Utils.CommonUtils.Log4NetWriteException("WebServer PaymentRequest Exception - insert payment initial request :-" + OrderIdRewardKart, ex, "Log4NetWriteErrorLog");
            }
         }

      }
      catch (Exception ex)
      {
         Utils.CommonUtils.Log4NetWriteException("PaymentRequest.aspx:RazorpayPostPayment ", ex, "Log4NetWriteErrorLog");
      }

   }
}
}
