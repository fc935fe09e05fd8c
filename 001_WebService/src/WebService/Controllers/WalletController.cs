/*
 * Serves wallet endpoints: one lists wallet top-up records from the data layer, the other prepares
 * a Razorpay payment order for a wallet top-up. The order path reads walletID and userID from the
 * query string, loads the plan price and domain name, scales the price to the smallest currency
 * unit, asks Razorpay to create the order and returns its id with the amount in whole units.
 */
using DataLayer;
using Digifin.Razorpay;
using Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Hosting;
using Newtonsoft.Json;


namespace WebService.Controllers
{
    public class WalletController : BaseController<Wallet>
    {
        [HttpGet]
        [Route("api/{language_id}/wallets")]
        public List<Wallet> GetWallets()
        {
            try
            {
                // Call the method from the DataLayer to retrieve the wallet information
                return new Wallets().GetWalletTopUps();
            }
            catch (Exception)
            {
                // The original exception is dropped, so callers see only this message.
                throw new Exception("An error occurred while retrieving the wallet information.");
            }
        }

        /// <summary>
        /// Creates the payment order for topup in wallet
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("api/{language_id}/wallets/top-up-order")]
        public IHttpActionResult CreateTopUpOrder()
        {
            string domainName = string.Empty;

            try
            {
                // A missing walletID gives null, which Convert.ToInt32 turns into 0; non-numeric
                // text throws and ends in the InternalServerError response below.
                int walletPlanID = Convert.ToInt32(HttpContext.Current.Request.QueryString[$"walletID"]);
                // The raw userID text plus a local timestamp to the second, for example "42_"
                // followed by yyyyMMddHHmmss.
                string receipt = $"{HttpContext.Current.Request.QueryString[$"userID"]}_{DateTime.Now.ToString("yyyyMMddHHmmss")}";
                int userID = Convert.ToInt32(HttpContext.Current.Request.QueryString[$"userID"]);
                decimal amount = 0;
                var razorpayKeyID = ConfigurationManager.AppSettings["RazorPayKey"];
                var razorpaySecretKey = ConfigurationManager.AppSettings["RazorPaySecret"];

                DataTable dt = new Wallets().GetTopUpAmountAndDomainName(walletPlanID, userID);
                // Only the first row is read; with no rows, amount stays 0 and domainName stays
                // empty.
                if (dt.Rows.Count > 0)
                {
                    amount = Convert.ToDecimal(dt.Rows[0]["Price"]);
                    // Razorpay takes amounts in paise, so a price of 499.50 becomes 49950; a
                    // midpoint such as 1000.5 rounds to even, giving 1000.
                    amount = Math.Round(amount * 100);
                    domainName = dt.Rows[0]["DomainName"].ToString();
                }

                // Create the Razorpay order
                var options = new Dictionary<string, object>
                    {
                        { "amount", amount },
                        { "currency", "INR" },
                        { "receipt",  receipt},
                        {"payment_capture", 0}
                    };

                RazorpayClient client = new RazorpayClient(razorpayKeyID, razorpaySecretKey);

                // Request the order creation from Razorpay SDK
                var orderResponse = client.Order.Create(options);

                // Dividing by 100 turns the paise back into rupees, so 49950 is returned as 499.5.
                var data = new
                {
                    id = orderResponse["id"].ToString(),
                    amount = amount / 100,
                    domainName = domainName.ToString()
                };

                // Return the order ID to the client
                return Ok(data);

            }
            catch (Exception ex)
            {
                // Handle any exceptions and return an error response if necessary
                return InternalServerError(new Exception("An error occurred while creating top-up order."));
            }
        }
    }
}
