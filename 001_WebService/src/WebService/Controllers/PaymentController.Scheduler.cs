/*
 * Finishes a Razorpay payment on a scheduled call. It fetches the payment by id, captures it when
 * its status is authorized, and copies the captured payment's attributes into a PaymentExt record.
 * That record is then posted as JSON to the PaymentInfoInsert endpoint under the configured
 * baseApiUrl. Each stage has its own try/catch that writes to a log. The method hands back the
 * PaymentResponse created at its start, and nothing it reads from the insert call reaches the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.Http;
using Models;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using WebService.Models;
using Digifin.Razorpay;
using WebService.Utils;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
namespace WebService.Controllers
{
    public partial class PaymentController : BaseController<Order>
    {
        /// <summary>
        /// Both parameters are simple strings, so Web API binds them from the URI, such as the
        /// query string, not from the request body.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/Payment/RazorpayPostPaymentScheduller")]
        public PaymentResponse RazorpayPostPaymentScheduller(string razorpay_paymentId, string OrderIdBralaLin)
        {
            PaymentResponse _objPaymentResponse = new PaymentResponse();

            CommonUtils.WriteLogFile("Razorpayscheduller_request:- ", razorpay_paymentId + "__" + OrderIdBralaLin);

            try
            {
                using (var client = new HttpClient())
                {

                    var _objPaymentModel = new PaymentExt();
                    var payment = (Payment)null;
                    // Razorpay is called with the controller's key and secret, and Fetch reads the
                    // payment's current state before any capture.
                    RazorpayClient razorpay = new RazorpayClient(RazorPayKey, RazorPaySecret);

                    Payment paymentIs = razorpay.Payment.Fetch(razorpay_paymentId);
                    Dictionary<String, Object> options = new Dictionary<String, Object>();
                    // The capture uses the full fetched amount, so the whole authorized sum is
                    // captured and never a part of it.
                    options.Add("amount", paymentIs.Attributes["amount"]); // Amount in paise

                    // Capture runs only for an authorized payment, and from here on the payment
                    // variable holds the capture result.
                    if (paymentIs.Attributes["status"] == "authorized")
                    {
                        CommonUtils.WriteLogFile("Razorpayscheduller_request:- ", razorpay_paymentId + "__" + OrderIdBralaLin + "__authorized");
                        // capture the payment
                         payment = paymentIs.Capture(options);
                    }

                    try
                    {
                        _objPaymentModel.mmp_Transaction = payment.Attributes["order_id"];
                        _objPaymentModel.Ttype = payment.Attributes["method"];
                        // A random number is appended to the order id, so repeated runs for one
                        // order produce different client codes.
                        _objPaymentModel.Clientcode = OrderIdBralaLin + CommonUtils.GetRandomNo();
                        // Razorpay amounts are in paise, so dividing by 100m gives rupees as a
                        // decimal; for example, 49950 becomes 499.50.
                        _objPaymentModel.Amt = payment.Attributes["amount"] / 100m;
                        _objPaymentModel.BankName = "Razorpay";
                        _objPaymentModel.Surcharge = Decimal.Zero;
                        _objPaymentModel.OrderIdBralaLin = OrderIdBralaLin;
                        

                        //log start
                        CommonUtils.WriteLogFile("Razorpayscheduller_response:- ", razorpay_paymentId + "__" + OrderIdBralaLin + "__" + _objPaymentModel);

                        //log End

                        string StringResponse = JsonConvert.SerializeObject(paymentIs);
                        // The fetched payment, taken before capture, is serialized and written to
                        // the payment log with a null exception.
                        CommonUtils.Log4NetWriteException(StringResponse, null, "PelviLinBOPaymentExceptionLog");
                        // The transaction ids depend on the payment method. For any method besides
                        // these four, BankTxnId and Txnid stay unset.
                        if(payment.Attributes["method"] == "upi")
                        {
                            _objPaymentModel.BankTxnId = _objPaymentModel.Ttype;
                            // The UPI reference number is taken from the dynamic acquirer_data of
                            // the fetched payment, and Value unwraps the JSON token.
                            _objPaymentModel.Txnid = paymentIs.Attributes["acquirer_data"].rrn.Value;
                        }
                        else if(payment.Attributes["method"] == "card")
                        {
                            _objPaymentModel.BankTxnId = payment.Attributes["card_id"];
                            _objPaymentModel.Txnid = payment.Attributes["card_id"];
                        }
                        else if (payment.Attributes["method"] == "wallet")
                        {
                            _objPaymentModel.BankTxnId = payment.Attributes["id"];
                            _objPaymentModel.Txnid = payment.Attributes["id"];
                            // For wallets, BankName is overwritten with the wallet name in place
                            // of the default Razorpay.
                            _objPaymentModel.BankName = payment.Attributes["wallet"];
                        }
                        else if (payment.Attributes["method"] == "netbanking")
                        {
                            // Netbanking takes its transaction id from acquirer_data and its bank
                            // name from the captured payment, and leaves BankTxnId unset.
                            _objPaymentModel.Txnid = paymentIs.Attributes["acquirer_data"].bank_transaction_id.Value;
                            _objPaymentModel.BankName = payment.Attributes["bank"];
                        }
                        _objPaymentModel.F_Code = "t";
                        _objPaymentModel.AtomTxnId = payment.Attributes["id"];
                        // The capture status is copied into three status fields.
                        _objPaymentModel.AuthStatus = payment.Attributes["status"];
                        _objPaymentModel.TransactionStatus = payment.Attributes["status"];
                        _objPaymentModel.TransactionMode = payment.Attributes["method"];
                        _objPaymentModel.TransactionMessage = payment.Attributes["status"];
                        CommonUtils.WriteLogFile("Razorpayscheduller_response_2:- ", razorpay_paymentId + "__" + OrderIdBralaLin + "__" + _objPaymentModel);

                    }
                    catch (Exception ex)
                    {
                        // If any attribute mapping fails, the error is logged and the method
                        // returns before anything is posted.
                        CommonUtils.Log4NetWriteException("PaymentRequest.aspx:RazorpayPostPayment_For_scheduller ", ex, "PelviLinBOPaymentExceptionLog");
                        return _objPaymentResponse;
                    }

                    try
                    {
                        // A missing baseApiUrl setting makes ToString throw, and the catch below
                        // logs that.
                        String BaseUrl = System.Configuration.ConfigurationManager.AppSettings["baseApiUrl"].ToString();
                        JavaScriptSerializer js = new JavaScriptSerializer();
                        var response = string.Empty;
                        PaymentResponse insertResponse = new PaymentResponse();

                        using (var _client = new HttpClient())
                        {
                            js = new JavaScriptSerializer();

                            _client.BaseAddress = new Uri(BaseUrl);
                            _client.DefaultRequestHeaders.Accept.Clear();
                            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                            // The call blocks on the async post so the method stays synchronous.
                            var httpResponse = _client.PostAsJsonAsync("api/en/Payment/PaymentInfoInsert", _objPaymentModel).Result;

                            // A non-success status code is not logged; the body is read and
                            // deserialized only on success.
                            if (httpResponse.IsSuccessStatusCode)
                            {
                                response = httpResponse.Content.ReadAsStringAsync().Result;
                                insertResponse = js.Deserialize<PaymentResponse>(response);

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed insert is logged, and the method still falls through to the
                        // common return.
                        CommonUtils.Log4NetWriteException("WebServer PaymentResponse API Exception ", ex, "Log4NetWriteErrorLog");
                        
                    }
                 }
                
            }
            catch (Exception ex)
            {
                // This outer catch handles failures in the fetch and capture steps before mapping
                // begins.
                CommonUtils.Log4NetWriteException("PaymentRequest.aspx:RazorpayPostPayment ", ex, "PelviLinBOPaymentExceptionLog");
            }
            return _objPaymentResponse;
        }
    }
}
