/*
 * Pulls voucher categories from an external voucher API and stores each one through the data
 * layer. The action first posts a form to the API's get_token endpoint, reads the token field from
 * the JSON reply and strips curly braces from it. It then sends that value as a Bearer header on a
 * GET to get_category_list. Each element of the reply's data array is copied into a
 * VoucherCategories object and passed to InsertVoucherCategory, and nothing is returned to the
 * caller.
 */
using DataLayer;
using Models;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http.Headers;
using System.Web.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using Newtonsoft.Json.Converters;

namespace WebService.Controllers
{
    public partial class CategoriesController: BaseController<Category>
    {
        #region Action Methods
        [HttpGet]
        [Route("api/{language_id}/Categories/GetCategoryList")]
        public async System.Threading.Tasks.Task GetCategoryList()
        {
            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Post, VocuherApiUrl + "get_token");
            // The form has a single field whose name is the value of TokenUserName and whose value
            // is TokenPassword.
            request.Content = new FormUrlEncodedContent(new Dictionary<string, string>
                                                                     {
                                                                        { TokenUserName, TokenPassword },
                                                                     });
            request.Headers.Add("Accept", "application/json");
            var response = await client.SendAsync(request);
            // A non-success status throws here, so the category request is never sent without a
            // token.
            response.EnsureSuccessStatusCode();
            var bearerToken = await response.Content.ReadAsStringAsync();
            dynamic bearerTokenresult = JsonConvert.DeserializeObject<object>(bearerToken);
            string bearerTokendata = bearerTokenresult.token;
            char charToRemove = '{'; char charToRemove2 = '}';
            // Every brace anywhere in the token is removed, so "{abc}" becomes "abc" before it is
            // used as the Bearer value.
            string bearerReplace1 = bearerTokendata.Replace(charToRemove.ToString(), "");
            string bearerReplace2 = bearerReplace1.Replace(charToRemove2.ToString(), "");

            #region Voucher Categories
            string Categoryurl = VocuherApiUrl + "get_category_list"; //URL for GET Voucher Category
            var client1 = new HttpClient();
            var request1 = new HttpRequestMessage(HttpMethod.Get, Categoryurl);
            request1.Headers.Authorization = new AuthenticationHeaderValue("Bearer", bearerReplace2);
            response = await client1.SendAsync(request1);
            response.EnsureSuccessStatusCode();
            var jsonData = await response.Content.ReadAsStringAsync();
            dynamic result = JsonConvert.DeserializeObject<object>(jsonData);
            var data = result.data;
            // Insert Voucher Category 
            try
            {
                // One instance is created before the loop and overwritten field by field for each
                // item, so every insert receives the same object holding the current item's
                // values.
                VoucherCategories respObj = new VoucherCategories();
                foreach (var item in data)
                {
                    // A null id, external_id or parent_external_id is stored as 0, while the
                    // remaining fields are copied as they are, nulls included.
                    if (item.id != null)
                    {
                        respObj.id = item.id;
                    }
                    else
                    {
                        respObj.id = 0;
                    }
                    if (item.external_id != null)
                    {
                        respObj.external_id = item.external_id;
                    }
                    else
                    {
                        respObj.external_id = 0;
                    }
                    if (item.parent_external_id != null)
                    {
                        respObj.parent_external_id = item.parent_external_id;
                    }
                    else
                    {
                        respObj.parent_external_id = 0;
                    }
                    respObj.name = item.name;
                    respObj.url = item.url;
                    respObj.description = item.description;
                    respObj.category_image = item.category_image;
                    respObj.category_thumbnail = item.category_thumbnail;
                    respObj.source = item.source;
                    DataLayer.Categories VouCategory = new DataLayer.Categories();
                    VouCategory.InsertVoucherCategory(respObj);
                }
            }
            catch (Exception ex)
            {
                // Any exception from mapping or inserting ends the loop, so later items are not
                // inserted, and the exception propagates to the caller.
                throw ex;
            }
            #endregion
        }
        #endregion
    }
}
