/*
 * Payment endpoints that hand each request to a new Razorpay instance and turn its result into a
 * PaymentResponse or an amount string. Exceptions do not leave these actions: they are logged, and
 * the caller gets the response as built so far or an empty string. GetProductIdbasedamount calls
 * the cart-price action in-process, wrapping an order id in a PaymentExt. Two static helpers build
 * a nine-character trace id and a local-time timestamp.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Models;
using WebService.Utils;
using DataLayer;
using System.Configuration;
using log4net;
using Newtonsoft.Json;


namespace WebService.Controllers
{
    public partial class PaymentController : BaseController<Order>
    {        
        [HttpGet]
        public PaymentResponse GetPaymentResponse(string ReferenceNumber)
        {
            // ReferenceNumber is not read, so every call returns a PaymentResponse with default
            // values.
            PaymentResponse returnResponse = new PaymentResponse();           
            return returnResponse;
        }
        [HttpPost]
        [Route("api/{language_id}/Payment/PaymentInfoInsert")]
        public PaymentResponse PaymentInfoInsert([FromBody] PaymentExt req)
        {
            PaymentResponse returnResponse = new PaymentResponse();            
            try {
                // The insert result is converted with Convert.ToInt32, so a non-numeric result
                // throws FormatException and ends up in the catch below.
                var paymentIDResponse = new Razorpay().PaymentInfoInsert(req);
                if (paymentIDResponse != null)
                {
                    // Only a positive id counts as success. Zero or a negative value sets
                    // IsSuccess false and logs the order id, but leaves ErrorMessage unset.
                    if (Convert.ToInt32(paymentIDResponse) > 0)
                    {
                        returnResponse.IsSuccess = true;
                        returnResponse.SuccessMessage = "Successfully inserted.";
                    }
                    else
                    {
                        returnResponse.IsSuccess = false;
                        CommonUtils.Log4NetWriteInformation("PaymentController::PaymentInfoInsert::  --> : ReferenceNumber " + req.OrderIdBralaLin + "  _  Else condition Payment insert failed ", "LinkNetworkAPIRequestProcess");
                    }
                }
                else {
                    // A null result sets only ErrorMessage, and IsSuccess keeps its default.
                    returnResponse.ErrorMessage = "Error in Application. Please contact Administrator";
                    CommonUtils.Log4NetWriteInformation("PaymentController::PaymentInfoInsert::  --> : ReferenceNumber " + req.OrderIdBralaLin + "  _ Obje else condition Error in Application. Please contact Administrator", "LinkNetworkAPIRequestProcess");
                }  
            }
            catch (Exception ex)
            {
                // Whatever fields were set before the exception are returned to the client
                // unchanged.
                CommonUtils.Log4NetWriteException("Payment Info Insert API Exception ", ex, "Log4NetWriteErrorLog");
                CommonUtils.Log4NetWriteException("Payment Info Insert API Exception ", ex, "Log4NetWriteErrorLog");           
                CommonUtils.Log4NetWriteException("PaymentController::PaymentInfoInsert:: common Failure Exception", ex, "Log4NetWriteErrorLog");
                ex = null;
            }
            return returnResponse;
        }
        
        [HttpPost]
        public string GetFeeAfterPromoCode([FromBody] PaymentExt req)
        {
            // The amount stays empty if Razorpay throws, so an empty string is how failure reaches
            // the caller.
            string amount = string.Empty;
            try { 
               
                    amount = new Razorpay().GetFeeAfterPromoCode(req);
                
            }
            catch (Exception ex)
            {
                CommonUtils.Log4NetWriteException("Payment Info GetFeeAfterPromoCode API Exception ", ex, "Log4NetWriteErrorLog");
                CommonUtils.Log4NetWriteException("Payment Info GetFeeAfterPromoCode API Exception ", ex, "Log4NetWriteErrorLog");           
                ex = null;
            }
            return amount;
        }
        
        public static string generateTraceId()
        {
            // A new Random is created on each call, and nine characters are drawn from the
            // 36-symbol alphabet, giving 36^9 possible ids.
            Random random = new Random();
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            return new string(Enumerable.Repeat(chars, 9)
                                        .Select(s => s[random.Next(s.Length)])
                                        .ToArray());

        }

        /// <summary>
        /// Generates the current timestamp
        /// </summary>
        /// <returns>returns TimeStamps</returns>
        public static string generateTimestamp()
        {

            // This gives 14 digits, year through seconds, on a 24-hour clock with no separators.
            // It uses local server time, not UTC.
            var Timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");

            return Timestamp;
        }

        [HttpPost]
        [Route("api/{language_id}/Payment/GetShoppingCartbasedPrice")]
        public string GetShoppingCartbasedPrice([FromBody] PaymentExt req)
        {
            string amount = string.Empty;
            try
            {
                // Any exception from the cart-price lookup is logged, and the empty default is
                // returned.
                amount = new Razorpay().GetShoppingCartbasedPrice(req);
            }
            catch (Exception ex) {
                CommonUtils.Log4NetWriteException("Payment Get Plan based amount ", ex, "Log4NetWriteErrorLog");                
                ex = null;
            }
                return amount;
        }
        [HttpPost]
        public string GetProductIdbasedamount(string OrderId)
        {
            // This setting is read outside the try block, so a missing baseApiUrl key throws
            // before any logging happens.
            string _strbaseApiUrl = ConfigurationManager.AppSettings["baseApiUrl"].ToString();
            string amount = string.Empty;
            try
            {
                PaymentExt obj = new PaymentExt();
                obj.OrderIdBralaLin = OrderId;
                // The action method is called directly rather than over HTTP, with only
                // OrderIdBralaLin set. It already catches its own exceptions and returns an empty
                // string on failure.
                amount = GetShoppingCartbasedPrice(obj);
            }
            catch (Exception ex) {
                CommonUtils.Log4NetWriteException("PaymentRequest.aspx:GetPlanbasedamount ", ex, "Log4NetWriteErrorLog");
            }
            return amount;
        }
    }
}
