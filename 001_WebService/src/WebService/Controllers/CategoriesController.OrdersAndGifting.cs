/*
 * Exposes three endpoints on the categories controller. One pushes each detail row of an order to
 * an external voucher service, and the other two write and read gifting records through the data
 * layer. The push endpoint loads the order's rows and copies each row's columns as strings into
 * one shared CustomerVoucherDetails object, which it then serializes. For each row it fetches a
 * bearer token from the service's get_token endpoint, posts the JSON to voucher_request, and saves
 * the reply through InsertOrderResponse only when that post succeeds. The gifting endpoints turn
 * the data layer's row count into a message or return its table directly.
 */
using DataLayer;
using Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Text;
using System.Web.Http;

namespace WebService.Controllers
{
    public partial class CategoriesController : BaseController<Category>
    {
        #region Order Details PUSH
        /// <summary>
        /// Returns no body. An order with no detail rows makes no HTTP calls. Each row is pushed on
        /// its own, so an order with three rows sends three token requests and three voucher posts.
        /// An exception on one row ends the loop and leaves later rows unsent.
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/Categories/PushOrderDetails")]
        public async System.Threading.Tasks.Task PushOrderDetails(int OrderId)
        {
            string result = string.Empty;
            DataTable ds = new DataTable();

            ds = new DataLayer.Categories().GetOrderDetails(OrderId);

            // One object is reused for every row. Each listed field is overwritten before
            // serializing, so values from an earlier row reach the JSON only if a column cannot be
            // read, and that throws first.
            CustomerVoucherDetails objCustomerVoucherDetails = new CustomerVoucherDetails();
            string jsondata = string.Empty;

            if (ds.Rows.Count > 0)
            {
                for (int i = 0; i < ds.Rows.Count; i++)
                {
                    objCustomerVoucherDetails.brand_name = ds.Rows[i]["brand_name"].ToString();
                    objCustomerVoucherDetails.type = ds.Rows[i]["type"].ToString();
                    objCustomerVoucherDetails.category = ds.Rows[i]["category"].ToString();
                    objCustomerVoucherDetails.quantity = ds.Rows[i]["quantity"].ToString();
                    objCustomerVoucherDetails.payment_status = ds.Rows[i]["payment_status"].ToString();
                    objCustomerVoucherDetails.created_by = ds.Rows[i]["created_by"].ToString();
                    objCustomerVoucherDetails.STATUS = ds.Rows[i]["STATUS"].ToString();
                    objCustomerVoucherDetails.action = ds.Rows[i]["action"].ToString();
                    objCustomerVoucherDetails.user_name = ds.Rows[i]["user_name"].ToString();
                    objCustomerVoucherDetails.created_by_name = ds.Rows[i]["created_by_name"].ToString();
                    objCustomerVoucherDetails.voucher_type = ds.Rows[i]["voucher_type"].ToString();
                    objCustomerVoucherDetails.payment_received = ds.Rows[i]["payment_received"].ToString();
                    objCustomerVoucherDetails.source = ds.Rows[i]["source"].ToString();
                    objCustomerVoucherDetails.source_id = ds.Rows[i]["source_id"].ToString();
                    objCustomerVoucherDetails.company_name = ds.Rows[i]["company_name"].ToString();
                    objCustomerVoucherDetails.kart_type = ds.Rows[i]["kart_type"].ToString();
                    objCustomerVoucherDetails.discount = ds.Rows[i]["discount"].ToString();
                    objCustomerVoucherDetails.issuance_fee = ds.Rows[i]["issuance_fee"].ToString();
                    objCustomerVoucherDetails.total = ds.Rows[i]["total"].ToString();
                    objCustomerVoucherDetails.company_id = ds.Rows[i]["company_id"].ToString();
                    // The date is written as day/month/year with the day and month padded to two
                    // digits, so day 5 of month 3 gives "05/03/" followed by the year. The cast
                    // throws if the column holds DBNull.
                    objCustomerVoucherDetails.start_date = ((DateTime)ds.Rows[i]["start_date"]).Day.ToString("00") + "/" + ((DateTime)ds.Rows[i]["start_date"]).Month.ToString("d2") + "/" + ((DateTime)ds.Rows[i]["start_date"]).Year.ToString();
                    objCustomerVoucherDetails.validity = ds.Rows[i]["validity"].ToString();
                    objCustomerVoucherDetails.issuance_date = ((DateTime)ds.Rows[i]["issuance_date"]).Day.ToString("00") + "/" + ((DateTime)ds.Rows[i]["issuance_date"]).Month.ToString("d2") + "/" + ((DateTime)ds.Rows[i]["issuance_date"]).Year.ToString();
                    objCustomerVoucherDetails.product_id = ds.Rows[i]["product_id"].ToString();
                    objCustomerVoucherDetails.brandId = ds.Rows[i]["brandId"].ToString();
                    objCustomerVoucherDetails.mobile_number = ds.Rows[i]["mobile_number"].ToString();
                    objCustomerVoucherDetails.email = ds.Rows[i]["email"].ToString();
                    objCustomerVoucherDetails.ItemName = ds.Rows[i]["ItemName"].ToString();
                    objCustomerVoucherDetails.denomination = ds.Rows[i]["denomination"].ToString();
                    objCustomerVoucherDetails.authentication_type = ds.Rows[i]["authentication_type"].ToString();
                    objCustomerVoucherDetails.ShopName = ds.Rows[i]["ShopName"].ToString();
                    objCustomerVoucherDetails.ClientProgramName = ds.Rows[i]["ClientProgramName"].ToString();

                    // Keeps the serialized payload so the exact JSON sent can be stored with the
                    // response.
                    jsondata = JsonConvert.SerializeObject(objCustomerVoucherDetails);
                    string Data = jsondata;
                    try
                    {
                        // ServicePointManager settings apply to the whole process, not only to
                        // this request.
                        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                        var client = new HttpClient();
                        var request = new HttpRequestMessage(HttpMethod.Post, VocuherApiUrl + "get_token");
                        // The form body has one field whose name is the TokenUserName value and
                        // whose value is the TokenPassword value.
                        request.Content = new FormUrlEncodedContent(new Dictionary<string, string> { { TokenUserName, TokenPassword } });
                        request.Headers.Add("Accept", "application/json");
                        var response = await client.SendAsync(request);
                        // A non-success status from the token call throws HttpRequestException,
                        // which passes through the catch below and ends the push.
                        response.EnsureSuccessStatusCode();

                        string bearerToken = await response.Content.ReadAsStringAsync();
                        // The reply is read as dynamic JSON and its token property is taken as a
                        // string.
                        var bearerTokenresult = JsonConvert.DeserializeObject<dynamic>(bearerToken);
                        string bearerTokendata = bearerTokenresult.token;
                        // Curly braces are removed from the token before it becomes the
                        // Authorization header. No scheme prefix is added here, so the header
                        // carries the remaining text as it stands.
                        char charToRemove = '{';
                        char charToRemove2 = '}';
                        string bearerReplace1 = bearerTokendata.Replace(charToRemove.ToString(), "");
                        string bearerReplace2 = bearerReplace1.Replace(charToRemove2.ToString(), "");

                        HttpClient httpClient = new HttpClient();
                        httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application/json");
                        httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", bearerReplace2);

                        // The request's JSON content type and UTF-8 encoding come from this
                        // StringContent.
                        var content = new StringContent(Data, Encoding.UTF8, "application/json");

                        HttpResponseMessage responses = await httpClient.PostAsync(VocuherApiUrl + "voucher_request", content);
                        string responseBody = await responses.Content.ReadAsStringAsync();

                        // A non-success voucher reply is neither thrown nor stored, and the loop
                        // goes on to the next row.
                        if (responses.IsSuccessStatusCode)
                        {
                            // Records the service's reply together with the JSON that was sent,
                            // under this order id.
                            new DataLayer.Categories().InsertOrderResponse(OrderId, responseBody, Data);
                        }


                    }
                    catch (Exception ex)
                    {
                        // Rethrows the exception, which stops the remaining rows from being
                        // pushed.
                        throw ex;
                    }
                }
            }
        }
        #endregion

        #region Gifting

        /// <summary>
        /// The data layer returns a table after inserting. Any row in it counts as success, and an
        /// empty table gives the failure message. Both outcomes come back as a plain string, while
        /// exceptions propagate to the caller.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/Categories/InsertGiftingDetails")]
        public string InsertGiftingDetails(global::Models.GiftingRequest ObjGiftingRequest)
        {
            string result = string.Empty;
            DataTable ds = new DataTable();
            try
            {
                ds = new DataLayer.Categories().InsertGiftingDetails(ObjGiftingRequest);
                if (ds.Rows.Count > 0)
                {
                    result = "Insert gift has inserted successfuly";
                }
                else {
                    result = "Insert gift has failed";
                }

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return result;
        }

        /// <summary>
        /// Takes no filter and returns the data layer's gifting table without reshaping it, so the
        /// response's columns are whatever that query yields.
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/Categories/GetGiftingDetails")]
        public DataTable GetGiftingDetails()
        {
            DataTable dt = new DataTable();
            try
            {
                dt = new DataLayer.Categories().GetGiftingDetails();
            }
            catch (Exception ex)
            {
                throw ex;

            }
            return dt;
        }

        #endregion
    }
}
