/*
 * Records a Razorpay payment against an order and then captures it. The method fetches the payment
 * by id and acts only when its status is "authorized". If the RazorPayAuthorized setting is
 * "True", it copies the authorized payment into a PaymentExt and stores it through
 * PaymentInfoInsert. It then captures the payment for its full amount, refills the same PaymentExt
 * from the capture result and stores it again. Each step is written to a log file, and exceptions
 * are logged rather than passed to the caller, so the caller always gets a PaymentResponse.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Data.SqlClient;
using System.Net.Mail;
using DataLayer;
using Models;
using WebService.Utils;
using Digifin.Razorpay;
using Newtonsoft.Json;

namespace WebService.Controllers
{
    public partial class PaymentController : BaseController<global::Models.Order>
    {
        /// <summary>
        /// Takes the gateway payment id and the shop's order id. It returns the result of the last
        /// PaymentInfoInsert that finished, or an empty response.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/Payment/RazorpayPostPayment")]
        public global::Models.PaymentResponse RazorpayPostPayment(string razorpay_paymentId,string OrderId)
        {
            // Stays empty when the payment is not authorized, or when the fetch fails before any
            // insert.
            global::Models.PaymentResponse objResult = new global::Models.PaymentResponse();
            try
            {
                global::Models.PaymentExt objPaymentExt = new PaymentExt();
                Payment captureresult = null;
                // The fetch is a remote call, and any failure here, such as an unknown payment id,
                // is caught by the outer catch.
                RazorpayClient razorpay = new RazorpayClient(RazorPayKey, RazorPaySecret);
                Payment payment = razorpay.Payment.Fetch(razorpay_paymentId);
                // The capture options carry the fetched amount unchanged, so the capture asks for
                // the whole authorized amount.
                Dictionary<string, object> options = new Dictionary<string, object>();
                options.Add("amount", payment.Attributes["amount"]);
                CommonUtils.WriteLogFile("RazorpayPostPayment:- step 1_ReferenceNumber+", OrderId + "__" + razorpay_paymentId );
                // Any other status skips recording and capture and goes straight to the final log
                // line.
                if (payment.Attributes["status"] == "authorized")
                {
                    CommonUtils.WriteLogFile("RazorpayPostPayment:- step 2_ReferenceNumber+", OrderId + "__authorized");
                    // The flag must be exactly the string "True"; "true" does not match.
                    if (RazorPayAuthorized == "True")
                    {
                        CommonUtils.WriteLogFile("RazorpayPostPayment:- step 3_ReferenceNumber+RazorPayAuthorized flag", OrderId + "__authorized" + RazorPayAuthorized);

                        // Failures while filling or storing the pre-capture record are logged and
                        // swallowed, so the capture below still runs.
                        try
                        {
                            objPaymentExt.mmp_Transaction = Convert.ToString(payment.Attributes["order_id"]);
                            objPaymentExt.Ttype = Convert.ToString(payment.Attributes["method"]);
                            // A fresh random suffix is added each time the fields are filled, so
                            // the two inserted records get different client codes.
                            objPaymentExt.Clientcode = OrderId + CommonUtils.GetRandomNo();
                            // The gateway amount is divided by 100: 49950 becomes 499.50.
                            objPaymentExt.Amt = Convert.ToDecimal(payment.Attributes["amount"]) / 100;
                            objPaymentExt.BankName = "Razorpay";
                            objPaymentExt.Surcharge = 0;
                            objPaymentExt.OrderIdBralaLin = OrderId;

                            var SerializeObject = JsonConvert.SerializeObject(payment);
                            CommonUtils.Log4NetWriteException(SerializeObject, null, "PelviLinBOPaymentExceptionLog");
                            // The branch chosen by the payment method decides which gateway fields
                            // fill BankTxnId, Txnid and BankName. For other methods these keep
                            // their earlier values.
                            if (payment.Attributes["method"] == "upi")
                            {
                                objPaymentExt.BankTxnId = objPaymentExt.Ttype;
                                // Reads the UPI reference from the nested acquirer_data object; if
                                // that field is absent the access fails and the catch logs it.
                                objPaymentExt.Txnid = Convert.ToString(payment.Attributes["acquirer_data"].rrn.Value);
                            }
                            else if (payment.Attributes["method"] == "card")
                            {
                                objPaymentExt.BankTxnId = Convert.ToString(payment.Attributes["card_id"]);
                                objPaymentExt.Txnid = Convert.ToString(payment.Attributes["card_id"]);
                            }
                            else if (payment.Attributes["method"] == "wallet")
                            {
                                objPaymentExt.BankTxnId = Convert.ToString(payment.Attributes["id"]);
                                objPaymentExt.Txnid = Convert.ToString(payment.Attributes["id"]);
                                objPaymentExt.BankName = Convert.ToString(payment.Attributes["wallet"]);
                            }
                            else if (payment.Attributes["method"] == "netbanking")
                            {
                                // Netbanking sets no BankTxnId, only Txnid and the bank name.
                                objPaymentExt.Txnid = Convert.ToString(payment.Attributes["acquirer_data"].bank_transaction_id.Value);
                                objPaymentExt.BankName = Convert.ToString(payment.Attributes["bank"]);
                            }
                            objPaymentExt.F_Code = "t";
                            objPaymentExt.AtomTxnId = Convert.ToString(payment.Attributes["id"]);
                            objPaymentExt.AuthStatus = Convert.ToString(payment.Attributes["status"]);
                            objPaymentExt.TransactionStatus = Convert.ToString(payment.Attributes["status"]);
                            objPaymentExt.TransactionMode = Convert.ToString(payment.Attributes["method"]);
                            objPaymentExt.TransactionMessage = Convert.ToString(payment.Attributes["status"]);

                            // This result is kept only if the post-capture steps below fail before
                            // the second insert.
                            objResult = PaymentInfoInsert(objPaymentExt);
                            CommonUtils.WriteLogFile("RazorpayPostPayment:- step 4_ReferenceNumber_PaymentInfoInsert", OrderId + "__PaymentInfoInsert");
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.Log4NetWriteException("PaymentRequest:RazorpayPostPayment ", ex, "Log4NetWriteErrorLog");
                        }

                    }

                    // The capture runs whether or not the flag was set, and after any pre-capture
                    // insert has finished.
                    CommonUtils.WriteLogFile("RazorpayPostPayment:- step 5_ReferenceNumber_Capture", OrderId + "__Initiated");
                    captureresult = payment.Capture(options);
                    CommonUtils.WriteLogFile("RazorpayPostPayment:- step 6_ReferenceNumber_Capture", OrderId + "__End");
                    // The same PaymentExt object is reused, so a field no branch sets keeps its
                    // value from the first fill.
                    try
                    {
                        objPaymentExt.mmp_Transaction = Convert.ToString(captureresult.Attributes["order_id"]);
                        objPaymentExt.Ttype = Convert.ToString(captureresult.Attributes["method"]);
                        objPaymentExt.Clientcode = OrderId + CommonUtils.GetRandomNo();
                        objPaymentExt.Amt = Convert.ToDecimal(captureresult.Attributes["amount"]) / 100;
                        objPaymentExt.BankName = "Razorpay";
                        objPaymentExt.Surcharge = 0;
                        objPaymentExt.OrderIdBralaLin = OrderId;

                        // Logs the payment as fetched before the capture, not the capture result.
                        var SerializeObject = JsonConvert.SerializeObject(payment);
                        CommonUtils.Log4NetWriteException(SerializeObject, null, "PelviLinBOPaymentExceptionLog");
                        if (captureresult.Attributes["method"] == "upi")
                        {
                            objPaymentExt.BankTxnId = objPaymentExt.Ttype;
                            // The UPI and netbanking references are still read from the fetched
                            // payment rather than from the capture result.
                            objPaymentExt.Txnid = Convert.ToString(payment.Attributes["acquirer_data"].rrn.Value);
                        }
                        else if (captureresult.Attributes["method"] == "card")
                        {
                            objPaymentExt.BankTxnId = Convert.ToString(captureresult.Attributes["card_id"]);
                            objPaymentExt.Txnid = Convert.ToString(captureresult.Attributes["card_id"]);
                        }
                        else if (captureresult.Attributes["method"] == "wallet")
                        {
                            objPaymentExt.BankTxnId = Convert.ToString(captureresult.Attributes["id"]);
                            objPaymentExt.Txnid = Convert.ToString(captureresult.Attributes["id"]);
                            objPaymentExt.BankName = Convert.ToString(captureresult.Attributes["wallet"]);
                        }
                        else if (captureresult.Attributes["method"] == "netbanking")
                        {
                            objPaymentExt.Txnid = Convert.ToString(payment.Attributes["acquirer_data"].bank_transaction_id.Value);
                            objPaymentExt.BankName = Convert.ToString(captureresult.Attributes["bank"]);
                        }
                        objPaymentExt.F_Code = "t";
                        objPaymentExt.AtomTxnId = Convert.ToString(captureresult.Attributes["id"]);
                        objPaymentExt.AuthStatus = Convert.ToString(captureresult.Attributes["status"]);
                        objPaymentExt.TransactionStatus = Convert.ToString(captureresult.Attributes["status"]);
                        objPaymentExt.TransactionMode = Convert.ToString(captureresult.Attributes["method"]);
                        objPaymentExt.TransactionMessage = Convert.ToString(captureresult.Attributes["status"]);
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.Log4NetWriteException("PaymentRequest:RazorpayPostPayment Part 2", ex, "Log4NetWriteErrorLog");
                        // No capture record is stored. The caller gets the pre-capture insert
                        // result, or an empty response if that insert did not run.
                        return objResult;
                    }

                    // When the flag was set, this is the second insert for the same order. It
                    // replaces the earlier result.
                    objResult = PaymentInfoInsert(objPaymentExt);
                    CommonUtils.WriteLogFile("RazorpayPostPayment:- step 7_ReferenceNumber_Capture_Insert", OrderId + "__End");

                }
                // Reached for every status unless an exception escaped to the outer catch.
                CommonUtils.WriteLogFile("RazorpayPostPayment:- step 13_ReferenceNumber_authorizePayment_PayId", OrderId + "__" + razorpay_paymentId + "__RazorpayPostPayment END");
            }



            catch (Exception ex)
            {
                // Catches failures of the fetch, the capture or the second insert. objResult is
                // returned as it stood, which may still hold the pre-capture insert result.
                CommonUtils.Log4NetWriteException("PaymentRequest.aspx:RazorpayPostPayment ", ex, "PelviLinBOPaymentExceptionLog");
            }

            return objResult;
        }
    }
}
