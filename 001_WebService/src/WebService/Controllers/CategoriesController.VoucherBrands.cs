/*
 * Loads the voucher service's brand list into local brand categories. It first posts credentials
 * to get a bearer token, then uses that token to fetch the brands, and finally inserts each brand
 * through Categories. The token request must finish first, because the brand request needs its
 * token.
 */
using DataLayer;
using Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using static Models.BaseModel;

namespace WebService.Controllers
{
    public partial class CategoriesController : BaseController<Category>
    {
        #region Public Methods

        /// <summary>
        /// Get Brand List
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/Categories/GetBrandList")]
        public async System.Threading.Tasks.Task GetBrandList()
        {
            HttpClient client = new HttpClient();

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, VocuherApiUrl + "get_token");

            // The form body has one field: its key is TokenUserName and its value is
            // TokenPassword.
            request.Content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { TokenUserName, TokenPassword }
            });

            request.Headers.Add("Accept", "application/json");
            HttpResponseMessage response = await client.SendAsync(request);
            // Throws on any non-2xx status, so the brand list is not requested without a token.
            response.EnsureSuccessStatusCode();

            string bearerToken = await response.Content.ReadAsStringAsync();

            dynamic bearerTokenresult = JsonConvert.DeserializeObject<object>(bearerToken);
            string bearerTokendata = bearerTokenresult.token;
            char charToRemove = '{';
            char charToRemove2 = '}';
            // Strips every brace anywhere in the token, so "{abc}" becomes "abc" before it goes
            // into the Bearer header.
            string bearerReplace1 = bearerTokendata.Replace(charToRemove.ToString(), "");
            string bearerReplace2 = bearerReplace1.Replace(charToRemove2.ToString(), "");

            string Categoryurl = VocuherApiUrl + "get_brand_list";

            HttpRequestMessage request2 = new HttpRequestMessage(HttpMethod.Get, Categoryurl);

            request2.Headers.Authorization = new AuthenticationHeaderValue("Bearer", bearerReplace2);
            response = await client.SendAsync(request2);
            response.EnsureSuccessStatusCode();

            string jsonData = await response.Content.ReadAsStringAsync();

            dynamic result = JsonConvert.DeserializeObject<object>(jsonData);
            dynamic data = result.data;
            try
            {
                int id = 0;
                int parent_id = 0;
                string brand_name = string.Empty;
                string type = string.Empty;
                string created = string.Empty;
                string brand_image = string.Empty;

                // If the response has no data field, the loop throws here and the catch passes the
                // exception on.
                foreach (var item in data)
                {
                    // Both ids are reset for each item, so a null id or parent_id is stored as 0
                    // rather than the previous brand's value.
                    id = 0;
                    parent_id = 0;
                    if (item.id != null)
                    {
                        id = item.id;
                    }
                    brand_name = item.brand_name;
                    type = item.type;
                    created = item.created;
                    if (item.parent_id != null)
                    {
                        parent_id = item.parent_id;
                    }
                    brand_image = item.brand_image;
                    // Each brand is inserted as soon as it is read, so a failure partway leaves
                    // the earlier brands already inserted.
                    new Categories().InsertBrandCategory(id, brand_name, type, created, parent_id, brand_image);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
