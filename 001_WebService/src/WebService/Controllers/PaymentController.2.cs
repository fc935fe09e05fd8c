/*
 * Handles the Razorpay post-payment call. It fetches the payment by the id the client supplies
 * and, only when its status is "authorized", captures it for the fetched amount. It then maps the
 * captured payment onto a PaymentExt record and passes it to PaymentInfoInsert, whose response is
 * returned. Any exception is logged, and the caller gets the freshly constructed PaymentResponse.
 */
namespace WebService.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Web.Http;
    using Digifin.Razorpay;
    using DataLayer;
    using Models;
    using WebService.Utils;
    using System.Data.SqlClient;
    using Newtonsoft.Json;

    public partial class PaymentController : BaseController<Models.Order>
    {
        [HttpPost, Route("api/{language_id}/Payment/RazorpayPostPayment")]
        public PaymentResponse RazorpayPostPayment(PaymentRequest paymentRequest)
        {
            PaymentResponse paymentResponse = new PaymentResponse();
            try
            {
                RazorpayClient client = new RazorpayClient(RazorPayKey, RazorPaySecret);
                string Id = paymentRequest.Razorpay_PaymentId;
                Payment payment = client.Payment.Fetch(Id);
                Dictionary<string, object> input = new Dictionary<string, object>();
                // The capture amount is copied from the fetched payment, so the whole authorized
                // amount is captured; a payment fetched with amount 50000 is captured with 50000.
                input.Add("amount", payment.Attributes["amount"]);
                // Any other status skips both capture and insert, so the default response is
                // returned.
                if (payment.Attributes["status"] == "authorized")
                {
                    try
                    {
                        Payment paymentCaptured = payment.Capture(input);
                        Models.PaymentExt paymentExt = new Models.PaymentExt();
                        paymentExt.mmp_Transaction = paymentCaptured.Attributes["id"];
                        paymentExt.Ttype = paymentCaptured.Attributes["method"];
                        paymentExt.Clientcode = paymentRequest.OrderId;
                        paymentExt.Amt = paymentCaptured.Attributes["amount"];
                        if (paymentCaptured.Attributes["method"] == "upi")
                        {
                            // For UPI the bank reference comes from acquirer_data on the fetched
                            // payment, not the captured one. Card payments use card_id instead,
                            // and other methods leave BankTxnId unset.
                            paymentExt.BankTxnId = payment.Attributes["acquirer_data"].Value.upi_transaction_id;
                        }
                        else
                        {
                            if (paymentCaptured.Attributes["method"] == "card")
                            {
                                paymentExt.BankTxnId = paymentCaptured.Attributes["card_id"];
                            }
                        }
                        paymentExt.BankName = "Razorpay";
                        paymentExt.Surcharge = 0;
                        paymentExt.OrderIdBralaLin = paymentRequest.OrderId;
                        // Txnid takes card_id whatever the payment method is.
                        paymentExt.Txnid = paymentCaptured.Attributes["card_id"];
                        paymentExt.F_Code = "t";
                        paymentExt.AtomTxnId = paymentCaptured.Attributes["id"];
                        paymentResponse = PaymentInfoInsert(paymentExt);
                    }
                    catch (Exception ex)
                    {
                        // This inner catch logs capture and insert failures under their own label,
                        // separate from fetch failures caught below.
                        CommonUtils.Log4NetWriteException("Payment PaymentInfoInsert API ", ex, "Log4NetWriteErrorLog");
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.Log4NetWriteException("Payment api.razorpay.com/v1/payments ", ex, "Log4NetWriteErrorLog");
            }
            return paymentResponse;
        }
    }
}
