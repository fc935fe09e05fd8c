/*
 * Part of the categories Web API controller, serving two GET endpoints and two private helpers.
 * The top-categories endpoint reads the language from the route, requires a numeric customerID
 * from the query string and optionally parses userID, CampaignId and IsChildShop before passing
 * them all to the Categories data layer. The brand endpoint hands its Source value to that data
 * layer and returns the resulting DataTable. Three settings are read from AppSettings into fields
 * when an instance is created.
 */
using DataLayer;
using Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace WebService.Controllers
{
    public partial class CategoriesController : BaseController<Category>
    {
        /// <summary>
        /// These fields are set from AppSettings each time a controller instance is constructed; a
        /// missing key makes ToString throw at that point.
        /// </summary>
        private string VocuherApiUrl = System.Configuration.ConfigurationManager.AppSettings["VocuherApiUrl"].ToString();
        private string TokenUserName = System.Configuration.ConfigurationManager.AppSettings["TokenUserName"].ToString();
        private string TokenPassword = System.Configuration.ConfigurationManager.AppSettings["TokenPassword"].ToString();

        /// <summary>
        /// GET api/{Language_id}/Topwebshopcategories
        /// </summary>
        [System.Web.Http.HttpGet]       
        [System.Web.Http.Route("api/{language_id}/Topwebshopcategories")]
        public List<Category> Topwebshopcategories()
        {
            // Taken from the route template segment and passed on as given.
            string language_id = (string)RequestContext.RouteData.Values["language_id"];

            int? customerID = null;

            // customerID stays null when the parameter is absent or not an integer, for example
            // "12x", and both cases end in the 400 below.
            if (HttpContext.Current.Request.QueryString["customerID"] != null)
            {
                int iIntegerValue;
                bool bValue = int.TryParse(HttpContext.Current.Request.QueryString["customerID"].ToString(),
                 out iIntegerValue);
                if (bValue)
                {
                    customerID = iIntegerValue;
                }                
            }
            if (customerID == null)
            {
                // HttpResponseException makes Web API answer 400 with this message rather than
                // 500.
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "customerID parameter is required."));
            }           
            
            // userID and CampaignId are optional: a missing or non-integer value leaves them null,
            // and the null goes to the data layer.
            int? userId = null;
            if (HttpContext.Current.Request.QueryString["userID"] != null)
            {
                int iIntegerValue;
                bool bValue = int.TryParse(HttpContext.Current.Request.QueryString["userID"].ToString(),
                 out iIntegerValue);
                if (bValue)
                {
                    userId = iIntegerValue;
                }
            }

            int? campaignId = null;           
            if (HttpContext.Current.Request.QueryString["CampaignId"] != null)
            {              

                int iIntegerValue;
                bool bValue = int.TryParse(HttpContext.Current.Request.QueryString["CampaignId"].ToString(),
                 out iIntegerValue);
                if (bValue)
                {
                    campaignId = iIntegerValue;
                }
            }

	    // Convert.ToBoolean accepts "true" or "false" in any case; other text such as "1" throws
	    // FormatException.
	    bool IsChildShop = (HttpContext.Current.Request.QueryString["IsChildShop"] != null)? Convert.ToBoolean(HttpContext.Current.Request.QueryString["IsChildShop"]) : false;
            var result = new Categories().getTopWebshopCategories(language_id,
                (int)customerID, userId, null, IsChildShop, campaignId);
            // An empty result is replaced by a new empty list, so the response is still an empty
            // array.
            if (result.Count == 0)
            {
                List<Category> emptyresult = new List<Category>();
                return emptyresult;
            }
            return result;
        }
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/Categories/GetOMGBrand")]
        public DataTable GetOMGBrand(int Source)
        {
            DataTable Result = new DataTable();
            try
            {
                Result = new Categories().GetOMGBrand(Source);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Result;

        }
        private static int GetIdforValues(string Name,string Key, int CustomerId)
        {
            int Result = 0;
            Result = new Products().GetIdforValues(Name, Key, CustomerId);
            return Result;
        }
        private static string GetCodeforValues(string Name, string Key )
        {
            // Returns "IN" whatever Name and Key are.
            string CountryCode = "IN";
            return CountryCode;
        }
    }     
}
