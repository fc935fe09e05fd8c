/*
 * Imports category-to-product relations from an external voucher API into the database, and serves
 * read-only lists of voucher categories, brands, products, mappings and country names as
 * DataTables. The import gets a token first: it posts credentials to the token endpoint, strips
 * braces from the returned token, and sends it as a Bearer header on the relation request. Each
 * relation item is then inserted through a new Categories data object. The read endpoints hand
 * their work to the matching Categories method and return its table unchanged.
 */
using Models;

using DataLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Net;
using System.Net.Mail;
using System.Web.Http;
using System.Web.UI;
using System.Net.Http;
using Newtonsoft.Json;


namespace WebService.Controllers
{
    public partial class CategoriesController : BaseController<Category>
    {
        #region Save Data in Database
        /// <summary>
        /// The request returns once the download is stored; an exception after the first await is
        /// reported to the caller.
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/Categories/GetCategoryProductMapping")]
        public async System.Threading.Tasks.Task GetCategoryProductMapping()
        {
            HttpClient client = new HttpClient();
            // The form body holds a single pair, with TokenUserName as the key and TokenPassword
            // as the value, and the reply is read as JSON with a token property.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, VocuherApiUrl + "/get_token")

            {

                Content = new FormUrlEncodedContent(new Dictionary<string, string>()
            {
                { TokenUserName,TokenPassword}
            })
            };

            request.Headers.Add("Accept", "application/json");

            HttpResponseMessage response = await client.SendAsync(request);
            // A non-success status throws HttpRequestException here, so nothing is fetched or
            // written when the token request fails.
            response.EnsureSuccessStatusCode();
            string bearerToken = await response.Content.ReadAsStringAsync();
            dynamic bearerTokenresult = JsonConvert.DeserializeObject(bearerToken);
            // A reply without a token property leaves this null, and the Replace below then throws
            // NullReferenceException.
            string bearerTokendata = bearerTokenresult.token;

            char charToRemove = '{';
            char charToRemove2 = '}';
            // Braces are removed wherever they appear in the token, so "{abc}" becomes "abc"
            // before it goes into the Authorization header.
            string bearerReplace1 = bearerTokendata.Replace(charToRemove.ToString(), "");
            string bearerReplace2 = bearerReplace1.Replace(charToRemove2.ToString(), "");

            string Categoryurl = VocuherApiUrl + "get_relation/category_product";

            HttpClient client2 = new HttpClient();
            HttpRequestMessage request2 = new HttpRequestMessage(HttpMethod.Get, Categoryurl);
            request2.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", bearerReplace2);
            response = await client2.SendAsync(request2);
            response.EnsureSuccessStatusCode();

            // The body is read before the try block, so HTTP and status failures above never reach
            // the catch.
            string jsonData = await response.Content.ReadAsStringAsync();
            try
            {
                dynamic result = JsonConvert.DeserializeObject(jsonData);
                // data must be enumerable, such as a JSON array, and each element is read for id,
                // category_id, product_id and created.
                var data = result.data;
                // These locals live outside the loop, so an item with a null id, category_id or
                // product_id reuses the previous item's value: ids 5 and then null both insert
                // with id 5. created is set on every item, even when it is null.
                int id = 0;
                string category_id = string.Empty;
                string product_id = string.Empty;
                string created = string.Empty;
                VoucherProducts respObj = new VoucherProducts();
                // Rows are inserted one at a time, so an error partway through leaves the earlier
                // rows already written.
                foreach (dynamic item in data)
                {
                   if(item.id != null)
                   {
                       id = item.id;
                    }
                    if (item.category_id != null)
                    {
                        category_id = item.category_id;
                    }
                    if (item.product_id != null)
                    {
                        product_id = item.product_id;
                    }
                    created = item.created;
                    Categories Service = new Categories();
                    Service.InsertCategoryProductMapping(id, category_id, product_id, created);
                  
                }
               
            }
            catch (Exception ex)
            {
                // Parse and insert errors go back to the caller after the earlier inserts have
                // already run.
                throw ex;
            }
        }
        #endregion
        #region Get  Data in Database
        [HttpGet]
        [Route("api/{language_id}/Categories/GetVoucherCategoryList")]
        public DataTable GetVoucherCategoryList()
        {
            // This empty table is replaced by the service result. Because the catch rethrows, the
            // empty table is never returned on error.
            DataTable dtRecords = new DataTable();
            try
            {
                // Every request builds a new Categories instance, so no data-layer state is shared
                // between calls.
                Categories Service = new Categories();
                dtRecords = Service.GetVoucherCategoryList();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtRecords;
        }
        [HttpGet]
        [Route("api/{language_id}/Categories/GetVoucherBrandList")]
        public DataTable GetVoucherBrandList()
        {
            DataTable dtRecords = new DataTable();
            try
            {

                Categories Service = new Categories();
                dtRecords = Service.GetVoucherBrandList();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtRecords;
        }
        [HttpGet]
        [Route("api/{language_id}/Categories/GetVoucherProductList")]
        public DataTable GetVoucherProductList()
        {
            DataTable dtRecords = new DataTable();
            try
            {

                Categories Service = new Categories();
                dtRecords = Service.GetVoucherProductList();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtRecords;
        }
        [HttpGet]
        [Route("api/{language_id}/Categories/GetCategoryProductMappingList")]
        public DataTable GetCategoryProductMappingList(string CategoryId)
        {
            DataTable dtRecords = new DataTable();
            try
            {
                Categories Service = new Categories();

                // CategoryId is a simple-type parameter that is not in the route template, so Web
                // API binds it from the query string.
                dtRecords = Service.GetCategoryProductMappingList(CategoryId);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtRecords;
        }
        [HttpGet]
        [Route("api/{language_id}/Categories/GetBrandProductMappingList")]
        public DataTable GetBrandProductMappingList(string BrandId)
        {
            DataTable dtRecords = new DataTable();
            try
            {
                Categories Service = new Categories();

                // BrandId binds from the query string in the same way as CategoryId above.
                dtRecords = Service.GetBrandProductMappingList(BrandId);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtRecords;
        }
        [HttpGet]
        [Route("api/{language_id}/Categories/GetCountryName")]
        public DataTable GetCountryName()
        {
            // This endpoint has no try/catch, yet its errors reach the caller just as they do from
            // the others.
            Categories Service = new Categories();

            DataTable dt = Service.GetCountryName();

            return dt;
        }
        #endregion
    }
}
