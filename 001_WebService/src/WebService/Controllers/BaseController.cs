using System.Web;
using System.Web.Http;
using Models;

namespace WebService.Controllers
{
    /// <summary>
    /// Base of the API controllers whose listings come a page at a time.
    /// </summary>
    public class BaseController<T> : ApiController
    {
        /// <summary>Whether the shops' plans limit what they may create (setting IsSaas).</summary>
        protected bool IsSaas => System.Configuration.ConfigurationManager.AppSettings["IsSaas"] == "true";

        /// <summary>Whether the shops' subscriptions may send SMS (setting IsSaasSMS).</summary>
        protected bool IsSaasSMS => System.Configuration.ConfigurationManager.AppSettings["IsSaasSMS"] == "true";

        /// <summary>
        /// The page that the query string asks for (pageSize, pageIndex counted from 1) for the listing named key;
        /// where it names none, the given page, else the first page of 10 items.
        /// </summary>
        protected BasePagingClass<T> ApplyPaging(string key, int? pageSize = null, int? pageIndex = null)
        {
            return new BasePagingClass<T>
            {
                PageSize = QueryStringHelper.GetInt(HttpContext.Current, "pageSize") ?? pageSize ?? 10,
                PageIndex = QueryStringHelper.GetInt(HttpContext.Current, "pageIndex") ?? pageIndex ?? 1
            };
        }
    }
}
