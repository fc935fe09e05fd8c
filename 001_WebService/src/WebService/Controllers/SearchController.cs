/*
 * Exposes product search endpoints that each take a SearchRequest, obtain a paging object from the
 * inherited ApplyPaging, override sorting and the NumberOfUnreadEmails flag for category 10519,
 * read four boolean filters from the query string, and ask a new ProductsPreview data-layer object
 * for rows. The single-category endpoints let the data layer do the paging and copy the overall
 * count from the first returned row. PostSearchV2 and SearchV3 instead loop over
 * search.CategoryIDs and merge the per-category lists. The name and material lookups return an
 * empty list instead of querying when their input text is missing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using DataLayer;
using Models;
using WebService.Utils;

namespace WebService.Controllers
{
    /// <summary>
    /// Every search action returns the BasePagingClass built by ApplyPaging. Its PageSize and
    /// PageIndex are read before the query, and TotalItemsCount and ItemsCollection are filled in
    /// afterwards.
    /// </summary>
    public class SearchController : BaseController<ProductPreview>
    {
        /// <summary>
        /// Language comes from the language_id route value; the as cast leaves it null when the
        /// value is absent or not a string, and that null is passed to the data layer unchanged.
        /// </summary>
        public BasePagingClass<ProductPreview> PostSearch(SearchRequest search)
        {
            var languageId = RequestContext.RouteData.Values["language_id"] as string;
            var methodName = "Search";

            var req = ApplyPaging(methodName);
            // Category 10519 forces SortBy to 3 and sets NumberOfUnreadEmails to 1, while every
            // other category gets 0, so the flag is always set explicitly. The override changes
            // the caller's SearchRequest before it reaches the data layer.
            if (search.CategoryID == 10519)
            {
                search.SortBy = 3;        //Sort by number of votes
                req.NumberOfUnreadEmails = 1;
            }
            else
            {
                req.NumberOfUnreadEmails = 0;
            }

            // The four visibility flags are read from the raw query string through
            // HttpContext.Current rather than from bound parameters, so callers must send them as
            // URL parameters even on POST.
            var deleted = QueryStringHelper.GetBool(HttpContext.Current, "deleted");
            var notDeleted = QueryStringHelper.GetBool(HttpContext.Current, "notDeleted");
            var invisible = QueryStringHelper.GetBool(HttpContext.Current, "invisible");
            var visible = QueryStringHelper.GetBool(HttpContext.Current, "visible");

            var products = new ProductsPreview().getProductsPreview(languageId, req.PageSize, req.PageIndex, search, deleted, notDeleted, invisible, visible);
            // An empty page still returns the paging object with a count of 0 and the empty list,
            // because there is no first row to read a count from.
            if (products.Count == 0)
            {
                req.TotalItemsCount = 0;
                req.ItemsCollection = products;
                return req;
            }
            // The first row's TotalItemsCount is taken as the total across all pages; a null count
            // becomes 0.
            req.TotalItemsCount = products[0].TotalItemsCount ?? 0;
            req.ItemsCollection = products;
            return req;
        }

        /// <summary>
        /// Same flow as PostSearch, but the language is fixed to en and the data layer's V1 query
        /// is used.
        /// </summary>
        [HttpPost]
        [Route("api/en/SearchV1")]
        public BasePagingClass<ProductPreview> SearchV1(SearchRequest search)
        {
            var methodName = "Search";

            var req = ApplyPaging(methodName);
            if (search.CategoryID == 10519)
            {
                search.SortBy = 3;        //Sort by number of votes
                req.NumberOfUnreadEmails = 1;
            }
            else
            {
                req.NumberOfUnreadEmails = 0;
            }

            var deleted = QueryStringHelper.GetBool(HttpContext.Current, "deleted");
            var notDeleted = QueryStringHelper.GetBool(HttpContext.Current, "notDeleted");
            var invisible = QueryStringHelper.GetBool(HttpContext.Current, "invisible");
            var visible = QueryStringHelper.GetBool(HttpContext.Current, "visible");

            var products = new ProductsPreview().getProductsPreviewV1("en", req.PageSize, req.PageIndex, search, deleted, notDeleted, invisible, visible);
            if (products.Count == 0)
            {
                req.TotalItemsCount = 0;
                req.ItemsCollection = products;
                return req;
            }
            req.TotalItemsCount = products[0].TotalItemsCount ?? 0;
            req.ItemsCollection = products;
            return req;
        }

        /// <summary>
        /// Identical to SearchV1 apart from calling getProductsPreviewV2.
        /// </summary>
        [HttpPost]
        [Route("api/en/SearchV2")]
        public BasePagingClass<ProductPreview> SearchV2(SearchRequest search)
        {
            var methodName = "Search";

            var req = ApplyPaging(methodName);
            if (search.CategoryID == 10519)
            {
                search.SortBy = 3;        //Sort by number of votes
                req.NumberOfUnreadEmails = 1;
            }
            else
            {
                req.NumberOfUnreadEmails = 0;
            }

            var deleted = QueryStringHelper.GetBool(HttpContext.Current, "deleted");
            var notDeleted = QueryStringHelper.GetBool(HttpContext.Current, "notDeleted");
            var invisible = QueryStringHelper.GetBool(HttpContext.Current, "invisible");
            var visible = QueryStringHelper.GetBool(HttpContext.Current, "visible");

            var products = new ProductsPreview().getProductsPreviewV2("en", req.PageSize, req.PageIndex, search, deleted, notDeleted, invisible, visible);
            if (products.Count == 0)
            {
                req.TotalItemsCount = 0;
                req.ItemsCollection = products;
                return req;
            }
            req.TotalItemsCount = products[0].TotalItemsCount ?? 0;
            req.ItemsCollection = products;
            return req;
        }

        /// <summary>
        /// Returns an empty list without querying when name is null; an empty string is still sent
        /// to the data layer.
        /// </summary>
        public List<SearchProduct> GetSearchProductName(string name, int customerID)
        {
            var languageId = RequestContext.RouteData.Values["language_id"] as string;
            // userID stays null unless the userID query-string value parses as an int. For
            // example, userID=42 gives 42, while userID=abc or a missing key gives null.
            int? userID = null;
            int intUserID;
            if (HttpContext.Current.Request.QueryString["userID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["userID"].ToString(), out intUserID))
            {
                userID = intUserID;
            }

            List<SearchProduct> products = new List<SearchProduct>();
            if (name != null)
            {
                products = new ProductsPreview().getSearchProductName(name, customerID, languageId, userID);
            }
            return products;
        }

        public List<SearchMaterial> GetSearchProductMaterial(string material, int customerID)
        {
            var languageId = RequestContext.RouteData.Values["language_id"] as string;

            List<SearchMaterial> materials = new List<SearchMaterial>();
            // Unlike the name lookup, a null, empty or whitespace-only material skips the query
            // and returns an empty list.
            if (!string.IsNullOrWhiteSpace(material))
            {
                materials = new ProductsPreview().getSearchProductMaterial(material, customerID, languageId);
            }
            return materials;
        }

        [HttpPost]
        [Route("api/en/PostSearchV2")]
        public BasePagingClass<ProductPreview> PostSearchV2(SearchRequest search)
        {
            // Language is fixed to en here rather than taken from route data.
            var languageId = "en";
            var methodName = "Search";

            var req = ApplyPaging(methodName);
            if (search.CategoryID == 10519)
            {
                search.SortBy = 3;        //Sort by number of votes
                req.NumberOfUnreadEmails = 1;
            }
            else
            {
                req.NumberOfUnreadEmails = 0;
            }

            var deleted = QueryStringHelper.GetBool(HttpContext.Current, "deleted");
            var notDeleted = QueryStringHelper.GetBool(HttpContext.Current, "notDeleted");
            var invisible = QueryStringHelper.GetBool(HttpContext.Current, "invisible");
            var visible = QueryStringHelper.GetBool(HttpContext.Current, "visible");

            List<ProductPreview> products = new List<ProductPreview>();
            var totalProductCount = 0;

            // CategoryIDs is enumerated as given, so each listed ID makes one data-layer call, and
            // a repeated ID is queried and merged twice.
            foreach (int categoryID in search.CategoryIDs)
            {
                // Every category is queried from its first row up to the end of the requested
                // page. The merged list is then paged in memory below.
                var productsPerPage = new ProductsPreview().getProductsPreviewSearch(languageId, System.Math.Max(req.PageIndex, 1) * req.PageSize, 1, search, deleted, notDeleted, invisible, visible, categoryID);
                products.AddRange(productsPerPage);
                totalProductCount = totalProductCount + (productsPerPage.Count == 0 ? 0 : (productsPerPage[0].TotalItemsCount ?? 0));
            }
            // The total is the sum of the overall counts the data layer reports for each
            // category, read from the first row of each category's result.
            req.TotalItemsCount = totalProductCount;

            // With no matches at all the method returns before page counts are computed, so the
            // division below never runs with a zero total.
            if (totalProductCount == 0)
            {
                req.ItemsCollection = products;
                return req;
            }

            // Worked example: a summed total of 45 with PageSize 10 gives 5 pages. A requested
            // PageIndex of 7 is clamped to 5 and written back to req, making skip 40, while a
            // PageIndex of 0 or below becomes 1 with skip 0.
            int totalpages = (int)System.Math.Ceiling((double)totalProductCount / req.PageSize);
            if (req.PageIndex < 1)
            {
                req.PageIndex = 1;
            }
            else if (req.PageIndex > totalpages)
            {
                req.PageIndex = totalpages;
            }

            // Rows keep the order in which categories appear in CategoryIDs, because the merged
            // list is not re-sorted after AddRange. Take returns fewer than PageSize rows when the
            // list runs out after skip.
            int skip = (req.PageIndex - 1) * req.PageSize;
            List<ProductPreview> finalProducts = products.Skip(skip).Take(req.PageSize).ToList();

            req.ItemsCollection = finalProducts;
            return req;
        }

        [HttpPost]
        [Route("api/en/SearchV3")]
        public BasePagingClass<ProductPreview> SearchV3(SearchRequest search)
        {
            var methodName = "Search";

            var req = ApplyPaging(methodName);
            if (search.CategoryID == 10519)
            {
                search.SortBy = 3;        //Sort by number of votes
                req.NumberOfUnreadEmails = 1;
            }
            else
            {
                req.NumberOfUnreadEmails = 0;
            }

            var deleted = QueryStringHelper.GetBool(HttpContext.Current, "deleted");
            var notDeleted = QueryStringHelper.GetBool(HttpContext.Current, "notDeleted");
            var invisible = QueryStringHelper.GetBool(HttpContext.Current, "invisible");
            var visible = QueryStringHelper.GetBool(HttpContext.Current, "visible");

            var totalProductCount = 0;
            List<ProductPreview> products = new List<ProductPreview>();
            // Each category is queried for the same requested page, so the merged list can hold up
            // to PageSize rows per category rather than PageSize in total.
            foreach (int categoryID in search.CategoryIDs)
            {
                var productsPerPage = new ProductsPreview().getProductsPreviewV21("en", req.PageSize, req.PageIndex, search, deleted, notDeleted, invisible, visible, categoryID);
                products.AddRange(productsPerPage);
                totalProductCount = totalProductCount + productsPerPage.Count;
            }

            if (products.Count == 0)
            {
                req.TotalItemsCount = 0;
                req.ItemsCollection = products;
                return req;
            }
            // TotalItemsCount comes from the first row of the merged list, which belongs to the
            // first category in CategoryIDs that returned rows; counts reported by later
            // categories are not added in.
            req.TotalItemsCount = products[0].TotalItemsCount ?? 0;
            req.ItemsCollection = products;
            return req;

        }
    }
}
