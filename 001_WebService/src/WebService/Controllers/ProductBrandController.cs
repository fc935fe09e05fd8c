/*
 * Serves product brand data: creating a brand, paged and name-filtered brand lists, a company
 * lookup, a single brand and per-user brand counts, each delegated to a new ProductBrands
 * data-layer object per call. Two URL helpers also talk to a shortening service whose base address
 * comes from the TinyUrl app setting. One asks the service to shorten a link. The other reads the
 * first redirect of a short link on that host to find its target. Both helpers signal failure by
 * returning the string "2" instead of an HTTP error.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;
using Models;
using DataLayer;
using System.Net.Http;
using System.Net;
using System.Web;

namespace WebService.Controllers
{
    public class ProductBrandController : BaseController<ProductBrand>
    {
        public bool PostBrand(ProductBrand ProductBrand)
        {
            int recCount = new ProductBrands().CreateBrand(ProductBrand);
            // CreateBrand reports its outcome as a code: 1 or 3 count as success, 2 and 4 become
            // 400 responses with their own messages, and any other value returns false.
            if (recCount == 1 || recCount == 3)
            {
                return true;
            }
            else if (recCount == 2)
            {
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Brand Name not available."));
            }
            else if (recCount == 4)
            {
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Brand Name already available."));
            }
            else
                return false;
        }

        /// <summary>
        /// function to Call GetBrands and return as List
        /// </summary>
        public List<GetProductBrand> GetBrands()
        {
            BasePagingClass<ProductBrand> paging = ApplyPaging("ProductBrand");
            // The arguments here go page index first, then page size.
            List<GetProductBrand> getBrandsResult = new ProductBrands().GetProductBrands(paging.PageIndex, paging.PageSize);
            return getBrandsResult;
        }

        /// <summary>
        /// Method to get Brand list based on the brand name
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("api/{language_id}/GetBrandList")]
        public List<GetProductBrand> GetBrandList()
        {
            string brandName = null;
            // A BrandName that is absent, empty or only whitespace becomes null, so the data layer
            // gets no filter; otherwise the trimmed value is used, so " ab " becomes "ab".
            if (System.Web.HttpContext.Current.Request.QueryString["BrandName"] != null && System.Web.HttpContext.Current.Request.QueryString["BrandName"].ToString().Trim() != "")
            {
                brandName = System.Web.HttpContext.Current.Request.QueryString["BrandName"].ToString().Trim();
            }
            List<GetProductBrand> brandList = new ProductBrands().GetProductBrandList(brandName);
            return brandList;
        }

        /// <summary>
        /// Method to get Company list based on the Company name
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("api/{language_id}/GetCompany")]
        public List<GetCompanyList> GetCompany()
        {
            string companyName = null;
            // CompanyName follows the same rule: a blank value is sent as null, and anything else
            // is trimmed.
            if (System.Web.HttpContext.Current.Request.QueryString["CompanyName"] != null && System.Web.HttpContext.Current.Request.QueryString["CompanyName"].ToString().Trim() != "")
            {
                companyName = System.Web.HttpContext.Current.Request.QueryString["CompanyName"].ToString().Trim();
            }
            List<GetCompanyList> companyList = new ProductBrands().GetCompanyList(companyName);
            return companyList;
        }

        /// <summary>
        /// function to Call GetBrand and return as GetProductBrand
        /// </summary>
        public GetProductBrand GetBrand(int Id)
        {
            return new ProductBrands().GetProductBrand(Id);
        }

        /// <summary>
        /// function to Call GetBrandCount and return as List
        /// </summary>
        public List<BrandCount> GetBrandCount(int UserId, int CustomerId, int CampignID)
        {
            return new ProductBrands().GetBrandCount(UserId, CustomerId, CampignID);
        }

        //API to convert Long URL to Shorten Url
        [HttpGet]
        [Route("api/{language_id}/ProductBrand/GetTinyUrl")]
        public async System.Threading.Tasks.Task<string> GetTinyUrl(string longUrl)
        {
            // The long URL is escaped with Uri.EscapeDataString so that its own '?' and '&' stay
            // inside the url parameter. The request goes to the TinyUrl setting followed by
            // api-create.php. Network failures are not caught here and surface as exceptions.
            using (HttpClient httpClient = new HttpClient())
            {
                // API endpoint
                string apiUrl = string.Format(System.Configuration.ConfigurationManager.AppSettings["TinyUrl"] + "api-create.php?url={0}", Uri.EscapeDataString(longUrl));
                // Send a GET request to the API endpoint
                HttpResponseMessage response = await httpClient.GetAsync(apiUrl);
                // Check if the request was successful
                if (response.IsSuccessStatusCode)
                {
                    // Read the shortened URL from the response content
                    string tinyUrl = await response.Content.ReadAsStringAsync();
                    // The response body is the short link, and trimming removes any surrounding
                    // spaces or newlines.
                    return tinyUrl.Trim();
                }
                else
                {
                    // Any non-success status is reported as "2" rather than as an error response.
                    return "2";
                }
            }
        }

        [HttpGet]
        [Route("api/{language_id}/ProductBrand/GetOriginalUrl")]
        public async System.Threading.Tasks.Task<string> GetOriginalUrl(string tinyUrl)
        {
            Uri tinyUri;
            // Only absolute http or https links whose host matches the TinyUrl setting's host,
            // ignoring case, are requested. Anything else, such as a relative path or another
            // host, returns "2" without any request being made.
            if (!Uri.TryCreate(tinyUrl, UriKind.Absolute, out tinyUri)
                || (tinyUri.Scheme != Uri.UriSchemeHttp && tinyUri.Scheme != Uri.UriSchemeHttps)
                || !string.Equals(tinyUri.Host, new Uri(System.Configuration.ConfigurationManager.AppSettings["TinyUrl"]).Host, StringComparison.OrdinalIgnoreCase))
            {
                return "2";
            }
            // Automatic redirects are turned off so that the first response's own redirect status
            // and Location header can be read.
            using (HttpClientHandler handler = new HttpClientHandler { AllowAutoRedirect = false })
            using (HttpClient httpClient = new HttpClient(handler))
            {
                // Send a GET request to the TinyURL
                HttpResponseMessage response = await httpClient.GetAsync(tinyUri);

                // Read the original URL from the redirect
                int statusCode = (int)response.StatusCode;
                if (statusCode >= 300 && statusCode < 400 && response.Headers.Location != null)
                {
                    Uri location = response.Headers.Location.IsAbsoluteUri ? response.Headers.Location : new Uri(tinyUri, response.Headers.Location);
                    return location.ToString();
                }

                // Check if the request was successful
                if (response.IsSuccessStatusCode)
                {
                    // With redirects off, a success status means the link answered without
                    // redirecting, so the address returned is the one that was requested.
                    string originalUrl = response.RequestMessage.RequestUri.ToString();
                    return originalUrl;
                }
                else
                {
                    // Other statuses, such as 4xx or a 3xx without a Location header, give "2".
                    return "2";
                }
            }
        }
    }
}
