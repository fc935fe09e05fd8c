/*
 * Pages through Razorpay payments created in the last 45 minutes and returns them all as one list;
 * it asks for 100 at a time and moves a skip offset forward until an empty page comes back. A
 * second GET action passes a reference number to Razorpay.VerifyPaymentStatus and returns its
 * string result unchanged.
 */
using DataLayer;
using Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Configuration;
using System.Web.Http;
using WebService.Utils;
using System.Net.Http;
using System.Net;
using System.Web;
using Digifin.Razorpay;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;

namespace WebService.Controllers
{
    public partial class PaymentController : BaseController<Order>
    {
        [HttpGet]
        public List<Digifin.Razorpay.Payment> RazorPayFetchPayment()
        {
            string Environment;
            string PaymentEnvironment = string.Empty;
            List<Digifin.Razorpay.Payment> payment = new List<Digifin.Razorpay.Payment>();
            try
            {
                int skip = 0;
                int fromdate;
                DateTime dt = DateTime.UtcNow;
                dt = dt.AddMinutes(-45);
                // Turns the cutoff into whole Unix epoch seconds for the "from" filter; for
                // example, a UTC time 90 seconds after 1970-01-01 gives 90.
                fromdate = (int)(dt.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
                // Each non-empty page also adds one to i inside the loop body, so i goes up by two
                // per page and at most 1000 pages are fetched.
                for (int i = 0; i < 2000; i++)
                {
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    RazorpayClient client = new RazorpayClient(RazorPayKey, RazorPaySecret);
                    Dictionary<string, object> options = new Dictionary<string, object>();
                    options.Add("from", fromdate);
                    options.Add("count", "100");
                    // skip grows by each page's size, so the next call starts after the payments
                    // already collected.
                    options.Add("skip", skip);

                    List<Digifin.Razorpay.Payment> page = client.Payment.All(options);
                    // Each page is added before any status check, so the list holds payments of
                    // every status, not only authorized ones.
                    payment.AddRange(page);
                    if (page.Count > 0)
                    {
                        skip += page.Count;
                        i++;
                        foreach (Digifin.Razorpay.Payment payment1 in page)
                        {
                            if (payment1.Attributes["status"].ToString() == "authorized")
                            {
                                string Paymentid = Convert.ToString(payment1.Attributes["id"]);
                                string PaymentLinkId = Convert.ToString(payment1.Attributes["notes"].ReferenceNumber.Value);
                                PaymentRequest rpRequest = new PaymentRequest();
                                rpRequest.OrderId = PaymentLinkId;
                                rpRequest.Razorpay_PaymentId = Paymentid;
                            }
                        }
                    }
                    else
                    {
                        // An empty page means there are no more results; setting i past 2000 ends
                        // the loop.
                        i = 2200;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the payments gathered before the
                // failure are still returned.
                CommonUtils.Log4NetWriteException("Payment API Exception ", ex, "Log4NetWriteErrorLog");
            }
            return payment;
        }

        [HttpGet]
        public string VerifyPaymentStatus(string ReferenceNumber)
        {
            string failure = string.Empty;
            failure = new Razorpay().VerifyPaymentStatus(ReferenceNumber);
            return failure;
        }



    }



}
