/*
 * Pulls brand-to-product relations from the voucher API and stores each one through the data
 * layer. GetBrandProductMapping first posts a form to the get_token endpoint and reads the token
 * field from the JSON reply. It then sends that token as a Bearer header on a GET to
 * get_relation/brand_product. Each entry in the reply's data array is passed to
 * InsertbrandproductMapping. A non-success status from either request throws before anything is
 * stored.
 */
using Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using WebService.Controllers;


namespace WebService.Controllers
{
    public partial class CategoriesController : BaseController<Category>
    {

        [HttpGet]
        [Route("api/{language_id}/Categories/GetBrandProductMapping")]

        public async System.Threading.Tasks.Task GetBrandProductMapping()
        {

            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Post, VocuherApiUrl + "get_token");


            #region Headers

            // The body holds one form field, whose name is TokenUserName and whose value is
            // TokenPassword.
            request.Content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { TokenUserName, TokenPassword }
            });
            request.Headers.Add("Accept", "application/json");

            #endregion Headers

            HttpResponseMessage response = await client.SendAsync(request);
            response.EnsureSuccessStatusCode();
            var bearerToken = await response.Content.ReadAsStringAsync();

            var bearerTokenresult = JsonConvert.DeserializeObject<dynamic>(bearerToken);
            string bearerTokendata = bearerTokenresult.token;


            // Braces are stripped from the token before use, so a token of {abc} is sent as abc.
            char charToRemove = '{';
            char charToRemove2 = '}';
            var bearerReplace1 = bearerTokendata.Replace(charToRemove.ToString(), "");
            var bearerReplace2 = bearerReplace1.Replace(charToRemove2.ToString(), "");
            string Categoryurl = VocuherApiUrl + "get_relation/brand_product";
            var client1 = new HttpClient();
            var request1 = new HttpRequestMessage(HttpMethod.Get, Categoryurl);
            request1.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", bearerReplace2);
            response = await client1.SendAsync(request1);
            response.EnsureSuccessStatusCode();
            var jsonData = await response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<dynamic>(jsonData);
            try
            {
                var data = result.data;

                int id = 0;
                string brand_id = String.Empty;
                string product_id = String.Empty;
                string created = String.Empty;
                VoucherProducts respObj = new VoucherProducts();
                // The loop variables are declared outside the loop, so when an item's id, brand_id
                // or product_id is null, the previous item's value is reused. On the first item
                // such a value stays 0 or empty.
                foreach (var item in data)
                {

                    if (item.id != null)

                    {
                        id = item.id;
                    }

                    if (item.brand_id != null)

                    {
                        brand_id = item.brand_id;
                    }
                    if (item.product_id != null)

                    {
                        product_id = item.product_id;
                    }
                    // Unlike the fields above, created has no null check and is passed on exactly
                    // as read.
                    created = item.created;
                    // One insert runs per item. If an exception is raised partway through, rows
                    // already inserted stay stored, and the catch rethrows the exception to the
                    // caller.
                    new DataLayer.Categories().InsertbrandproductMapping(id, brand_id, product_id, created);
                }
            }
            catch (Exception ex)
            { throw ex; }

        }

    }
}
