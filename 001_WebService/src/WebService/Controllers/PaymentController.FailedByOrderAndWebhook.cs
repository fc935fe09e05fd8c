/*
 * Two Razorpay endpoints on the payment controller. The first fetches a gateway order by its id
 * and records it through PaymentInfoInsert, returning that result. The second receives webhook
 * events and checks the x-razorpay-signature header against an HMAC-SHA256 of the raw request
 * body, keyed with RazorpayWebhookSecret. Only after that check does it ask VerifyPaymentStatus
 * about the order's reference number, and it hands an authorized payment whose status is "N" to
 * RazorpayPostPaymentScheduller. Both methods catch every exception and log it instead of passing
 * it to the caller.
 */
using log4net;
using Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Threading;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.UI;
using Digifin.Razorpay;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using WebService.Utils;

namespace WebService.Controllers
{
    public partial class PaymentController : BaseController<global::Models.Order>
    {
        [HttpPost]
        [Route("api/{language_id}/Payment/RazorpayFailedPaymentByOrderId")]
        public PaymentResponse RazorpayFailedPaymentByOrderId(string razorpay_OrderId, string OrderId)
        {
            // Stays an empty response if the fetch or the insert throws, so the caller gets a
            // blank object rather than an error.
            global::Models.PaymentResponse objpaymentResponse = new global::Models.PaymentResponse();
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    PaymentExt objPaymentInfo = new PaymentExt();
                    RazorpayClient client = new RazorpayClient(RazorPayKey, RazorPaySecret);
                    // Fetches the order from the gateway with the configured key and secret. A bad
                    // id or a network failure throws into the catch below.
                    var orderAPI = client.Order.Fetch(razorpay_OrderId);

                    // The gateway keeps amounts in the smallest currency unit, so dividing by 100
                    // gives the main unit: 49900 becomes 499.00.
                    objPaymentInfo.Amt = orderAPI.Attributes["amount"] / 100M;
                    objPaymentInfo.Ttype = orderAPI.Attributes["entity"];
                    // Clientcode and mmp_Transaction each call GetRandomNo separately, so the two
                    // may carry different suffixes after the same OrderId.
                    objPaymentInfo.Clientcode = OrderId + CommonUtils.GetRandomNo();
                    objPaymentInfo.BankName = "Razorpay";
                    objPaymentInfo.Surcharge = 0.00M;
                    objPaymentInfo.OrderIdBralaLin = OrderId;
                    objPaymentInfo.mmp_Transaction = OrderId + CommonUtils.GetRandomNo();
                    objPaymentInfo.F_Code = "f";
                    objPaymentInfo.AtomTxnId = orderAPI.Attributes["id"];
                    objPaymentInfo.AuthStatus = orderAPI.Attributes["status"];
                    objPaymentInfo.TransactionStatus = orderAPI.Attributes["status"];
                    objPaymentInfo.TransactionMode = orderAPI.Attributes["entity"];
                    objPaymentInfo.TransactionMessage = orderAPI.Attributes["entity"];

                    objpaymentResponse = PaymentInfoInsert(objPaymentInfo);

                }
            }
            catch (Exception ex)
            {
                CommonUtils.Log4NetWriteException("PaymentRequest.aspx:RazorpayPostPayment ", ex, "PelviLinBOPaymentExceptionLog");
            }
            return objpaymentResponse;
        }

        [HttpPost]
        [Route("api/{language_id}/Payment/RazorpayWebHookEvent")]
        public void RazorpayWebHookEvent(global::Models.WebhookRequest request)
        {
            try
            {

                // GetValues throws when the header is absent, so such a request goes to the catch
                // and is only logged.
                IEnumerable<string> headerValues = Request.Headers.GetValues("x-razorpay-signature");
                var signature = headerValues.FirstOrDefault();
                using (HMACSHA256 hmac = new HMACSHA256(System.Text.Encoding.UTF8.GetBytes(RazorpayWebhookSecret)))
                {
                    // The gateway signs the body as it was sent, with the webhook's secret.
                    System.IO.Stream body = HttpContext.Current.Request.InputStream;
                    // Model binding has already read the stream to build request, so the stream is
                    // rewound. Hashing from its end would cover no bytes and could never match.
                    body.Position = 0;
                    // The hash becomes lowercase hex without separators, to compare with the
                    // header value. A mismatch or a missing signature ends the request with only a
                    // log line.
                    string expected = BitConverter.ToString(hmac.ComputeHash(body)).Replace("-", "").ToLowerInvariant();
                    if (signature != expected)
                    {
                        CommonUtils.Log4NetWriteInformation("RazorpayWebHookEvent: the signature does not match the body", "PelviLinBOPaymentExceptionLog");
                        return;
                    }
                }

                // Blocks the request thread for six seconds before the status lookup.
                System.Threading.Thread.Sleep(6000);

                string jsonstring = JsonConvert.SerializeObject(request);

                // The reference number in the payment's notes ties the event to a local order.
                // Only when VerifyPaymentStatus returns "N" is anything done.
                string status = VerifyPaymentStatus(request.payload.payment.entity.notes.ReferenceNumber);

                if (status == "N")
                {
                    if (request.payload.payment.entity.status == "authorized")
                    {
                        // Only authorized payments are passed on, with the gateway payment id and
                        // the reference number. Events with other statuses are accepted and
                        // dropped.
                        RazorpayPostPaymentScheduller(request.payload.payment.entity.id, request.payload.payment.entity.notes.ReferenceNumber);
                    }

                    string jsonstring1 = JsonConvert.SerializeObject(request);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.Log4NetWriteException("Web APi DIY Controller : RazorpayWebHookEvent Exception :- ", ex, "PelviLinBOPaymentExceptionLog");

            }
        }

    }
}
