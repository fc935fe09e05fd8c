/*
 * Fetches a Razorpay payment by id and, only when its status is "failed", copies its amount,
 * method, ids and error code into a PaymentExt and passes it to PaymentInfoInsert, whose result is
 * returned. Payments in any other status, and any exception, yield the empty default response.
 */
using Digifin.Razorpay;
using Models;
using System;
using System.Collections.Generic;
using System.Web.Http;
using WebService.Utils;

namespace WebService.Controllers
{
    public partial class PaymentController : BaseController<Order>
    {
        #region RazorPay

        [HttpPost, Route("api/{language_id}/Payment/RazorpayFailedPayment")]
        public PaymentResponse RazorpayFailedPayment(string razorpay_paymentId, string OrderId)
        {
            // Returned unchanged when the payment is not failed or an exception is caught.
            var response = new PaymentResponse();
            try
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    var model = new PaymentExt();
                    RazorpayClient razorpayClient = new RazorpayClient(RazorPayKey, RazorPaySecret);
                    Payment resp = razorpayClient.Payment.Fetch(razorpay_paymentId);
                    var pramDict = new Dictionary<string, dynamic>();

                    pramDict.Add("amount", resp.Attributes["amount"]);
                    if (resp.Attributes["status"] == "failed")
                    {
                        // Razorpay reports the amount in the smallest currency unit, so dividing
                        // by 100m gives a decimal, e.g. 12345 becomes 123.45.
                        model.Amt = resp.Attributes["amount"] / 100m;
                        model.Ttype = resp.Attributes["method"];
                        // GetRandomNo is called separately here and for mmp_Transaction, so the
                        // two values are built independently from the same OrderId.
                        model.Clientcode = OrderId + CommonUtils.GetRandomNo();
                        model.BankName = "Razorpay";
                        model.Surcharge = 0;
                        model.OrderIdRewardKart = OrderId;
                        model.mmp_Transaction = OrderId + CommonUtils.GetRandomNo();
                        // The ids recorded depend on the payment method; methods other than these
                        // four leave BankTxnId and Txnid unset and BankName as "Razorpay".
                        if (resp.Attributes["method"] == "upi")
                        {
                            // For UPI, BankTxnId holds the method name, since Ttype was set to it
                            // above.
                            model.BankTxnId = model.Ttype;

                            // acquirer_data is read dynamically; if it or rrn is missing, the
                            // exception is caught below.
                            model.Txnid = resp.Attributes["acquirer_data"].rrn.Value;
                        }
                        else if (resp.Attributes["method"] == "card")
                        {

                            model.BankTxnId = resp.Attributes["card_id"];
                            model.Txnid = resp.Attributes["card_id"];
                        }
                        else if (resp.Attributes["method"] == "wallet")
                        {

                            model.BankTxnId = resp.Attributes["id"];
                            model.Txnid = resp.Attributes["id"];
                            model.BankName = resp.Attributes["wallet"];
                        }
                        else if (resp.Attributes["method"] == "netbanking")
                        {
                            model.Txnid = resp.Attributes["id"];
                            model.BankName = resp.Attributes["bank"];
                            model.BankTxnId = resp.Attributes["id"];
                        }
                        model.F_Code = "f";
                        model.AtomTxnId = resp.Attributes["id"];
                        // Both status fields receive "failed", the only status that reaches this
                        // branch.
                        model.AuthStatus = resp.Attributes["status"];
                        model.TransactionStatus = resp.Attributes["status"];
                        model.TransactionMode = resp.Attributes["method"];
                        model.TransactionMessage = resp.Attributes["error_code"];
                        response = PaymentInfoInsert(model);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the error and falls through to return the default response.
                CommonUtils.Log4NetWriteException("PaymentRequest.aspx:RazorpayFailedPayment ", ex, "Log4NetWriteErrorLog");
            }
            return response;
        }
        #endregion
    }
}
