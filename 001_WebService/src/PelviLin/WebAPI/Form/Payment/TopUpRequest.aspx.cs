/*
 * On first load, builds a wallet top-up payment: a random number becomes the local order
 * reference, and when the Razorpay setting is true the razorpay element is shown and
 * RazorpayPostPayment runs. No Razorpay order is created here. Instead, CreateTopUpOrder fetches
 * the order id, amount and domain from the backend wallets API, using walletID and userID from the
 * query string. The amount is then scaled by 100, and an initial "in transit" payment record is
 * posted to the API. Page fields carry the values between calls, and errors are logged and
 * swallowed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Digifin.Razorpay;
using System.Configuration;
using System.Security.Cryptography;
using System.Net.Http;
using System.Net.Http.Headers;
using Models;
using System.Web.Script.Serialization;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using Utils = WebService.Utils;


namespace PelviLin.WebAPI.Form.Payment

{
    public partial class TopUpRequest : System.Web.UI.Page
    {
        public string IsRazorpay = ConfigurationManager.AppSettings["EnableRazorpay"];
        public string RazorpayKey = ConfigurationManager.AppSettings["RazorPayKey"];
        public string RazorPaySecret = ConfigurationManager.AppSettings["RazorPaySecret"];
        /// <summary>
        /// Return address. CreateTopUpOrder replaces it with a domain-specific version when the
        /// top-up lookup succeeds; otherwise the raw setting stays.
        /// </summary>
        public string ReturnWalletURL = ConfigurationManager.AppSettings["ReturnWalletURL"];
        public string APIBaseUrl = ConfigurationManager.AppSettings["APIBaseUrl"];
        public string APIBaseUrlRazorpay = ConfigurationManager.AppSettings["APIBaseUrlRazorpay"];
        public string orderId = string.Empty;
        public string ClientName = string.Empty;
        public string EmailId = string.Empty;
        public string Contact = string.Empty;
        /// <summary>
        /// Whole amount from the top-up order until RazorpayPostPayment multiplies it by 100.
        /// </summary>
        public int Amount = 0;
        public string OrderIdRewardKart = string.Empty;
        public string ApplicationSource = string.Empty;
        public string OrderId = string.Empty;
        public string Domain = string.Empty;
        public string UserID = string.Empty;
        public string CampaignID = string.Empty;


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {

                // The local reference comes from a random number, not the query string, so each
                // first load starts a new reference.
                OrderIdRewardKart = Convert.ToString(Utils.CommonUtils.GetRandomNo());
                OrderId = OrderIdRewardKart;

                if (Convert.ToBoolean(IsRazorpay))
                {
                    razorpay.Visible = true;
                    RazorpayPostPayment();
                }
            }
        }

     /// <summary>
     /// GETs the top-up order for the query's walletID and userID and copies id, amount and
     /// domainName into the page fields. A missing query value becomes an empty slot in the URL,
     /// since String.Format renders null as empty. On a non-success status or an exception, fields
     /// not yet assigned keep their previous values.
     /// </summary>
     public void CreateTopUpOrder()
        {
            string walletID  = Request.QueryString["walletID"];
            string userID = Request.QueryString["userID"];
            UserID = userID;
            CampaignID = Request.QueryString["campaignID"];
            string domainName = string.Empty;
            string baseApiUrl = ConfigurationManager.AppSettings["baseApiUrl"].ToString();
            try
            {
                using (var httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new Uri(baseApiUrl);
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    var response = httpClient.GetAsync(String.Format("api/en/wallets/top-up-order?walletID={0}&userID={1}", walletID, userID)).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        string json = response.Content.ReadAsStringAsync().Result;
                        dynamic topUpOrder = JsonConvert.DeserializeObject(json);

                        orderId = topUpOrder.id;
                        Amount = topUpOrder.amount;
                        domainName = topUpOrder.domainName;
                        string ReturnWalletRZURL = ConfigurationManager.AppSettings["ReturnWalletURL"].ToString();
                        // Every occurrence of the text "domain" in the setting is replaced, e.g.
                        // "domain/wallet" with domainName "shop" becomes "shop/wallet".
                        ReturnWalletRZURL = ReturnWalletRZURL.Replace("domain", domainName);
                        ReturnWalletURL = ReturnWalletRZURL;
                    }
                    else
                    {
                        Utils.CommonUtils.Log4NetWriteException("Order_ExceprionAPI Exception ", new Exception(response.Content.ToString()), "Log4NetWriteErrorLog");
                    }

                }
            }
            catch (Exception Ex)
            {
                Utils.CommonUtils.Log4NetWriteException("Order_ExceprionAPI Exception ", Ex, "Log4NetWriteErrorLog");

            }

        }
        public void RazorpayPostPayment()
        {
            try
            {
                // Receipt-style number: the random reference followed by a second random number,
                // stored as Ttype and Clientcode.
                string Orderno = OrderIdRewardKart + Utils.CommonUtils.GetRandomNo();

                // Must run before the scaling below, because it sets orderId and the whole Amount
                // that line multiplies, e.g. 250 becomes 25000.
                CreateTopUpOrder();
                Amount = Amount * 100;

                /****Insert Payment Initial Status API******/

                if (!string.IsNullOrEmpty(OrderIdRewardKart))
                {

                    try
                    {
                        Models.PaymentExt p = new Models.PaymentExt();
                        p.OrderIdRewardKart = OrderIdRewardKart;
                        p.Ttype = Orderno;
                        p.Clientcode = Orderno;
                        // The backend top-up order id, or empty if CreateTopUpOrder failed before
                        // setting it.
                        p.mmp_Transaction = orderId;
                        p.F_Code = "i";
                        // Amount is a multiple of 100 after the scaling, so the integer division
                        // recovers the whole amount exactly: 25000 gives 250.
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
                                // Posts the pending record to the same insert endpoint the order
                                // page uses. A non-success status is skipped without logging.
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
