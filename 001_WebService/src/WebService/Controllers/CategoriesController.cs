/*
 * Serves HTTP endpoints that read, create, update and delete product categories, link categories
 * to customers, and map supplier category codes to categories. Each action reads language_id from
 * the route data and optional flags and IDs from the query string. It then creates a new
 * DataLayer.Categories for that call and passes the values to it by position. The write endpoints
 * check their input first: create and update validate the translations, then all three check two
 * chain portal permissions, bulk editor first and then categories, before the data layer is
 * reached. The paged endpoints take page size and index from ApplyPaging and read the total count
 * from the first returned row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Text;
using System.Web.Http.ModelBinding;
using System.Web.Http;
using DataLayer;
using log4net;
using Models;
using System.ServiceModel.Configuration;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Web;
using System.Xml.Schema;
using System.Collections.Concurrent;
using System.Data;
using WebService.Utils;

namespace WebService.Controllers
{
    public partial class CategoriesController : BaseController<Category>
    {
		#region Endpoint
		public List<Category> GetCategories()
		{
            // The language comes from the route values rather than a method parameter, so it is
            // null if the route that matched has no language_id segment.
            string language_id = this.RequestContext.RouteData.Values["language_id"] as string;

			// A flag is true only when its value equals "true" ignoring case. Because && binds
			// tighter than ?:, the null check guards the ToString call. For example, "TRUE" gives
			// true, while "1", "yes" or an absent key give false.
			bool getTranslations = HttpContext.Current.Request.QueryString["translations"] != null
							   && HttpContext.Current.Request.QueryString["translations"].ToString().ToLower() == "true" ? true : false;

			bool includeDeleted = HttpContext.Current.Request.QueryString["deleted"] != null
							   && HttpContext.Current.Request.QueryString["deleted"].ToString().ToLower() == "true" ? true : false;

			// Optional numeric filters stay null unless the value parses as an int. For example,
			// customerID=abc or customerID=9999999999 (out of range) both leave customerID null,
			// with no error returned.
			int? customerID = null;
			int parsedCustomerID;
			if (HttpContext.Current.Request.QueryString["customerID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["customerID"].ToString(), out parsedCustomerID))
				customerID = parsedCustomerID;

			bool getCustomerCreatedCategories = HttpContext.Current.Request.QueryString["customerCreatedCategories"] != null
							   && HttpContext.Current.Request.QueryString["customerCreatedCategories"].ToString().ToLower() == "true" ? true : false;

			int? existsOnWebshopCustomerID = null;
			int parsedExistsOnWebshopCustomerID;
			if (HttpContext.Current.Request.QueryString["existsOnWebshopCustomerID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["existsOnWebshopCustomerID"].ToString(), out parsedExistsOnWebshopCustomerID))
				existsOnWebshopCustomerID = parsedExistsOnWebshopCustomerID;

			int? childCustomerID = null;
			int parsedChildCustomerID;
			if (HttpContext.Current.Request.QueryString["childCustomerID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["childCustomerID"].ToString(), out parsedChildCustomerID))
				childCustomerID = parsedChildCustomerID;

			int? supplierID = null;
			int parsedSupplierID;
			if (HttpContext.Current.Request.QueryString["supplierID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["supplierID"].ToString(), out parsedSupplierID))
				supplierID = parsedSupplierID;

			// This flag is read from "productsWithoutWebshop" even though the variable is named
			// emptyCategories. It fills the ninth argument of getCategories.
			bool emptyCategories = HttpContext.Current.Request.QueryString["productsWithoutWebshop"] != null
							   && HttpContext.Current.Request.QueryString["productsWithoutWebshop"].ToString().ToLower() == "true" ? true : false;

			int? productsWithoutWebshopCustomerID = null;
			int parsedProductsWithoutWebshopCustomerID;
			if (HttpContext.Current.Request.QueryString["productsWithoutWebshopCustomerID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["productsWithoutWebshopCustomerID"].ToString(), out parsedProductsWithoutWebshopCustomerID))
				productsWithoutWebshopCustomerID = parsedProductsWithoutWebshopCustomerID;

			bool filterBatchProducts = HttpContext.Current.Request.QueryString["filterBatchProducts"] != null
							   && HttpContext.Current.Request.QueryString["filterBatchProducts"].ToString().ToLower() == "true" ? true : false;

			bool getNoEmptyCategories = HttpContext.Current.Request.QueryString["noEmptyCategories"] != null
							   && HttpContext.Current.Request.QueryString["noEmptyCategories"].ToString().ToLower() == "true" ? true : false;

			// A fresh data layer object is made for each request, so no category state is kept
			// between calls on this controller.
			Categories cat = new DataLayer.Categories();

			// The twelve values are passed by position. Reordering the local reads is harmless,
			// but the argument order must match the getCategories signature.
			List<Category> categories = cat.getCategories(language_id, getTranslations, includeDeleted, customerID, getCustomerCreatedCategories, existsOnWebshopCustomerID, childCustomerID, supplierID, emptyCategories, productsWithoutWebshopCustomerID, filterBatchProducts, getNoEmptyCategories);
			// When the list is empty, JSON serializer just put an empty element, <string />, causing errors:
			if (categories.Count == 0)
				return new List<Category>();
			else
				return categories;
		}

		/// <summary>
		/// Reads the same query-string filters as GetCategories. It adds the name parameter, which
		/// Web API binds from the query string as a simple type, and passes it last to
		/// getCategoriesByName.
		/// </summary>
		[System.Web.Http.HttpGet]
		[System.Web.Http.Route("api/{language_id}/AutoCompleteCategories")]
		public List<Category> GetCategoriesByName(string name)
		{
            string language_id = this.RequestContext.RouteData.Values["language_id"] as string;

			bool getTranslations = HttpContext.Current.Request.QueryString["translations"] != null
							   && HttpContext.Current.Request.QueryString["translations"].ToString().ToLower() == "true" ? true : false;

			bool includeDeleted = HttpContext.Current.Request.QueryString["deleted"] != null
							   && HttpContext.Current.Request.QueryString["deleted"].ToString().ToLower() == "true" ? true : false;

			int? customerID = null;
			int parsedCustomerID;
			if (HttpContext.Current.Request.QueryString["customerID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["customerID"].ToString(), out parsedCustomerID))
				customerID = parsedCustomerID;

			bool getCustomerCreatedCategories = HttpContext.Current.Request.QueryString["customerCreatedCategories"] != null
							   && HttpContext.Current.Request.QueryString["customerCreatedCategories"].ToString().ToLower() == "true" ? true : false;

			int? existsOnWebshopCustomerID = null;
			int parsedExistsOnWebshopCustomerID;
			if (HttpContext.Current.Request.QueryString["existsOnWebshopCustomerID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["existsOnWebshopCustomerID"].ToString(), out parsedExistsOnWebshopCustomerID))
				existsOnWebshopCustomerID = parsedExistsOnWebshopCustomerID;

			int? childCustomerID = null;
			int parsedChildCustomerID;
			if (HttpContext.Current.Request.QueryString["childCustomerID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["childCustomerID"].ToString(), out parsedChildCustomerID))
				childCustomerID = parsedChildCustomerID;

			int? supplierID = null;
			int parsedSupplierID;
			if (HttpContext.Current.Request.QueryString["supplierID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["supplierID"].ToString(), out parsedSupplierID))
				supplierID = parsedSupplierID;

			bool emptyCategories = HttpContext.Current.Request.QueryString["productsWithoutWebshop"] != null
							   && HttpContext.Current.Request.QueryString["productsWithoutWebshop"].ToString().ToLower() == "true" ? true : false;

			int? productsWithoutWebshopCustomerID = null;
			int parsedProductsWithoutWebshopCustomerID;
			if (HttpContext.Current.Request.QueryString["productsWithoutWebshopCustomerID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["productsWithoutWebshopCustomerID"].ToString(), out parsedProductsWithoutWebshopCustomerID))
				productsWithoutWebshopCustomerID = parsedProductsWithoutWebshopCustomerID;

			bool filterBatchProducts = HttpContext.Current.Request.QueryString["filterBatchProducts"] != null
							   && HttpContext.Current.Request.QueryString["filterBatchProducts"].ToString().ToLower() == "true" ? true : false;

			bool getNoEmptyCategories = HttpContext.Current.Request.QueryString["noEmptyCategories"] != null
							   && HttpContext.Current.Request.QueryString["noEmptyCategories"].ToString().ToLower() == "true" ? true : false;

		    Categories cat = new DataLayer.Categories();

		    // name is passed through unchanged. A missing name arrives here as null, and whatever
		    // happens with it is up to getCategoriesByName.
		    List<Category> categories = cat.getCategoriesByName(language_id, getTranslations, includeDeleted, customerID, getCustomerCreatedCategories, existsOnWebshopCustomerID, childCustomerID, supplierID, emptyCategories, productsWithoutWebshopCustomerID, filterBatchProducts, getNoEmptyCategories, name);
			// When the list is empty, JSON serializer just put an empty element, <string />, causing errors:
			if (categories.Count == 0)
				return new List<Category>();
			else
				return categories;
		}

        /// <summary>
        /// Unlike the other list endpoints, this one returns the data layer's string as the raw
        /// body. The Web API serializer never formats it, so the string must already be valid JSON.
        /// </summary>
        [System.Web.Http.HttpGetAttribute]
        [System.Web.Http.RouteAttribute("api/{language_id}/CategoriesWithPaginationJSON")]
        public HttpResponseMessage GetCategoriesWithPaginationJSON()
        {
            string language_id = this.RequestContext.RouteData.Values["language_id"] as string;

            // Uses QueryStringHelper instead of the inline parsing seen above. Whatever rules that
            // helper applies decide how translations, deleted and customerID are read here.
            bool getTranslations = QueryStringHelper.GetBoolean(HttpContext.Current.Request, "translations");

            bool includeDeleted = QueryStringHelper.GetIncludeDeleted(HttpContext.Current);

            int? customerID = QueryStringHelper.GetInt(HttpContext.Current.Request, "customerID");
            
            int? CountryID = QueryStringHelper.GetInt(HttpContext.Current, "");

            // ApplyPaging supplies PageSize and PageIndex. Only those two values are taken from
            // pagingInfo in this action.
            BasePagingClass<Category> pagingInfo = ApplyPaging("Category", null, null);

            string result = new DataLayer.Categories().getCategoriesWithPaginationJSON(language_id, getTranslations, includeDeleted, CountryID, customerID, pagingInfo.PageSize, pagingInfo.PageIndex);

            HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.OK);
            // The body is sent as UTF-8 with media type application/json, and the status is always
            // 200 whenever the data layer returns without throwing.
            response.Content = new StringContent(result.ToString(), Encoding.UTF8, "application/json");

            return response;
        }

        /// <summary>
        /// Returns the page inside a BasePagingClass with a total item count, rather than a raw
        /// JSON string as GetCategoriesWithPaginationJSON does.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/CategoriesWithPagination")]
        public BasePagingClass<Category> GetCategoriesWithPagination()
        {
            string language_id = this.RequestContext.RouteData.Values["language_id"] as string;

            bool getTranslations = HttpContext.Current.Request.QueryString["translations"] != null
                               && HttpContext.Current.Request.QueryString["translations"].ToString().ToLower() == "true" ? true : false;

            bool includeDeleted = QueryStringHelper.GetIncludeDeleted(HttpContext.Current);

            int? customerID = null;
            int parsedCustomerID;
            if (HttpContext.Current.Request.QueryString["customerID"] != null
                && int.TryParse(HttpContext.Current.Request.QueryString["customerID"].ToString(), out parsedCustomerID))
                customerID = parsedCustomerID;

            int? pCountryID = QueryStringHelper.GetInt(HttpContext.Current, "");

            string IDs = QueryStringHelper.GetString(HttpContext.Current, "");

            BasePagingClass<Category> pagingInfo = ApplyPaging("Category", null, null);

            // IDs is passed as the last argument to getCategoriesWithPagination.
            List<Category> categories = new DataLayer.Categories().getCategoriesWithPagination(language_id, getTranslations, includeDeleted, pCountryID, customerID, pagingInfo.PageSize, pagingInfo.PageIndex, IDs);

            if (categories.Count == 0)
            {
                pagingInfo.TotalItemsCount = 0;
            }
            else
            {
                // The total count for all pages is carried on the first returned row. For example,
                // if page 2 holds 20 rows and row 0 has TotalItemsCount 57, the response reports
                // 57. A null on that row gives 0.
                pagingInfo.TotalItemsCount = categories[0].TotalItemsCount.HasValue == true ? categories[0].TotalItemsCount.Value : 0;
                // Select runs only because ToList forces it. The lambda clears TotalItemsCount on
                // every item in place, so the total appears once in pagingInfo and not in each
                // serialized category. The list returned by ToList is discarded.
                categories.Select(s => { s.TotalItemsCount = null; return s; }).ToList();
            }
            pagingInfo.ItemsCollection = categories;
            return pagingInfo;
        }

		/// <summary>
		/// Returns the categories shown in one customer's webshop. customerID is required, and
		/// userID, CampaignId, country and the child-shop flag are optional.
		/// </summary>
		[System.Web.Http.HttpGet]
		[System.Web.Http.Route("api/{language_id}/webshopcategories")]
		public List<Category> GetWebshopCategories()
		{
			string language_id = this.RequestContext.RouteData.Values["language_id"] as string;

			int? customerID = QueryStringHelper.GetInt(HttpContext.Current.Request, "customerID");

			// A missing or non-numeric customerID ends the request with 400 Bad Request before the
			// data layer is called. This is what makes the (int) cast below safe.
			if (customerID == null)
				throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, "customerID parameter is required."));

			int? userID = QueryStringHelper.GetInt(HttpContext.Current.Request, "userID");

			int? campaignId = QueryStringHelper.GetInt(HttpContext.Current.Request, "CampaignId");

			bool getTranslations = HttpContext.Current.Request.QueryString["translations"] != null
							  && HttpContext.Current.Request.QueryString["translations"].ToString().ToLower() == "true" ? true : false;

            bool includeDeleted = QueryStringHelper.GetIncludeDeleted(HttpContext.Current);

            int? pCountryID = QueryStringHelper.GetInt(HttpContext.Current, "");

            // Convert.ToBoolean accepts only "true" or "false" in any case. Any other present
            // value, such as "1", throws FormatException instead of defaulting to false.
            bool isChildShop = HttpContext.Current.Request.QueryString["IsChildShop"] != null ? Convert.ToBoolean(HttpContext.Current.Request.QueryString["IsChildShop"]) : false;

            // The null fourth argument means no product-tag filter is applied on this GET path.
            // The POST overload supplies tags in that slot.
            List<Category> categories = new DataLayer.Categories().getWebshopCategories(language_id, (int)customerID, userID, null, isChildShop, campaignId, getTranslations, includeDeleted, pCountryID);

			// When the list is empty, JSON serializer just put an empty element, <string />, causing errors:
			if (categories.Count == 0)
				return new List<Category>();
			else
				return categories;

		}

		/// <summary>
		/// The POST form of the webshop categories route takes a list of product tag IDs from the
		/// request body. It fixes isChildShop to false, passes no campaign, and leaves out the
		/// country argument.
		/// </summary>
		[System.Web.Http.HttpPost]
		[System.Web.Http.Route("api/{language_id}/webshopcategories")]
		public List<Category> GetWebshopCategoriesWithTags(List<int> productTagIDs)
		{
			string language_id = this.RequestContext.RouteData.Values["language_id"] as string;

			int? customerID = QueryStringHelper.GetInt(HttpContext.Current.Request, "customerID");

			if (customerID == null)
				throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, "customerID parameter is required."));

			int? userID = QueryStringHelper.GetInt(HttpContext.Current.Request, "userID");

			bool getTranslations = HttpContext.Current.Request.QueryString["translations"] != null
							  && HttpContext.Current.Request.QueryString["translations"].ToString().ToLower() == "true" ? true : false;

            bool includeDeleted = QueryStringHelper.GetIncludeDeleted(HttpContext.Current);

			// userID is not mandatory
			List<Category> categories = new DataLayer.Categories().getWebshopCategories(language_id, (int)customerID, userID, productTagIDs, false, null, getTranslations, includeDeleted);

			// When the list is empty, JSON serializer just put an empty element, <string />, causing errors:
			if (categories.Count == 0)
				return new List<Category>();
			else
				return categories;

		}

		/// <summary>
		/// Returns one category by id. An id of 0 is a special case that returns an unsaved
		/// template for a new category.
		/// </summary>
		[System.Web.Http.HttpGet]
		[System.Web.Http.Route("api/{language_id}/categories/{id}")]
		public Category GetCategory(int id)
		{
			string language_id = this.RequestContext.RouteData.Values["language_id"] as string;

			bool getTranslations = HttpContext.Current.Request.QueryString["translations"] != null
							   && HttpContext.Current.Request.QueryString["translations"].ToString().ToLower() == "true" ? true : false;

			bool includeDeleted = HttpContext.Current.Request.QueryString["deleted"] != null
							   && HttpContext.Current.Request.QueryString["deleted"].ToString().ToLower() == "true" ? true : false;

			bool getProductsWithoutWebshop = HttpContext.Current.Request.QueryString["productsWithoutWebshop"] != null
									 && HttpContext.Current.Request.QueryString["productsWithoutWebshop"].ToString().ToLower() == "true" ? true : false;

			bool getFilterBatchProducts = HttpContext.Current.Request.QueryString["filterBatchProducts"] != null
								 && HttpContext.Current.Request.QueryString["filterBatchProducts"].ToString().ToLower() == "true" ? true : false;

			int? customerID = null;
			int parsedCustomerID;
			if (HttpContext.Current.Request.QueryString["customerID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["customerID"].ToString(), out parsedCustomerID))
				customerID = parsedCustomerID;

			int? supplierID = null;
			int parsedSupplierID;
			if (HttpContext.Current.Request.QueryString["supplierID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["supplierID"].ToString(), out parsedSupplierID))
				supplierID = parsedSupplierID;

			int? productsWithoutWebshopCustomerID = null;
			int parsedProductsWithoutWebshopCustomerID;
			if (HttpContext.Current.Request.QueryString["productsWithoutWebshopCustomerID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["productsWithoutWebshopCustomerID"].ToString(), out parsedProductsWithoutWebshopCustomerID))
				productsWithoutWebshopCustomerID = parsedProductsWithoutWebshopCustomerID;

            Category categories;

			// For id 0 nothing is read from the database. The result is a new Category marked with
			// ActionOptions.create and seeded with the default translations for "Categories",
			// which a client can fill in and send to create.
			if (id == 0)
			{
				categories = new Category();
				categories.Action = ActionOptions.create;
				categories.Translations = new Translations().GetDefaultTranslations("Categories");
			}
			else
			{
				// Every query-string filter read above applies only on this branch. For id 0 they
				// are parsed but not used.
				categories = new DataLayer.Categories().getCategory(id, language_id, getTranslations, includeDeleted, customerID, supplierID, getProductsWithoutWebshop, productsWithoutWebshopCustomerID, getFilterBatchProducts);
			}
			// A category the data layer cannot find reaches the client as a plain Exception, not
			// as a 404 response.
			if (categories == null)
				throw new Exception("Category doesn't Exist.");

			return categories;
		}

		/// <summary>
		/// Creates a category and returns the new id from the data layer. It returns null when a
		/// chain portal permission check refuses, so callers must handle null as well as an id.
		/// </summary>
		public int? CreateCategory(Category category)
		{
            ModelStateDictionary ms;
			// Validation runs before the permission checks, so invalid input gets 400 even from a
			// caller who lacks the create permission.
			if (!isCategoryValid(category, out ms))
			{
				// Only the create path logs the rejected request and its model errors at Warn
				// level. UpdateCategory returns the same 400 without logging.
				CommonUtils.Log4NetWriteRequestLog(System.Web.HttpContext.Current.Request.HttpMethod,
						   System.Web.HttpContext.Current.Request.Path,
						   System.Web.HttpContext.Current.Request.Url.ToString(),
						   ms,
						   log4net.Core.Level.Warn);

				throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, ms));
            }

            // Start chains portal authentication
            if (WebService.Utils.CommonUtils.isChainPortalAuthenticationNecessary(RoleFunction.Function.bulkEditor))
            {
                if (!WebService.Utils.CommonUtils.isChainPortalFunctionAllowed(RoleFunction.Function.bulkEditor, RoleFunction.Permission.create))
                    return null;
            }
            if (WebService.Utils.CommonUtils.isChainPortalAuthenticationNecessary(RoleFunction.Function.categories))
            {
                if (!WebService.Utils.CommonUtils.isChainPortalFunctionAllowed(RoleFunction.Function.categories, RoleFunction.Permission.create))
                    return null;
            }
            // End chains portal authentication

            return new DataLayer.Categories().createCategory(category);
		}

		/// <summary>
		/// Updates the category with the route id using the posted body. It returns false when a
		/// permission check refuses, and otherwise returns whatever updateCategory returns.
		/// </summary>
		[System.Web.Http.HttpPost]
		[System.Web.Http.Route("api/{language_id}/categories/{id}")]
		public bool UpdateCategory(int id, Category category)
		{
            ModelStateDictionary ms;
			if (!isCategoryValid(category, out ms))
				throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, ms));

            // Start chains portal authentication
            if (WebService.Utils.CommonUtils.isChainPortalAuthenticationNecessary(RoleFunction.Function.bulkEditor))
            {
                if (!WebService.Utils.CommonUtils.isChainPortalFunctionAllowed(RoleFunction.Function.bulkEditor, RoleFunction.Permission.update))
                    return false;
            }
            if (WebService.Utils.CommonUtils.isChainPortalAuthenticationNecessary(RoleFunction.Function.categories))
            {
                if (!WebService.Utils.CommonUtils.isChainPortalFunctionAllowed(RoleFunction.Function.categories, RoleFunction.Permission.update))
                    return false;
            }
            // End chains portal authentication

            return new DataLayer.Categories().updateCategory(category, id);
		}

		/// <summary>
		/// Deletes a category and reports the outcome in a DeleteCategoriesResponse rather than
		/// through the HTTP status.
		/// </summary>
		[System.Web.Http.HttpDelete]
		[System.Web.Http.Route("api/{language_id}/categories/{id}")]
		public DeleteCategoriesResponse DeleteCategory(int id)
		{
			// The response starts as Status false with an empty message. A refused permission
			// check returns it unchanged, so it looks the same as a delete whose result string is
			// empty.
			DeleteCategoriesResponse deleteCategoriesResponse = new DeleteCategoriesResponse { Status = false, ResponseMessage = string.Empty };
			string deleteCategoryResults = string.Empty;

            // Start chains portal authentication
            if (WebService.Utils.CommonUtils.isChainPortalAuthenticationNecessary(RoleFunction.Function.bulkEditor))
            {
                if (!WebService.Utils.CommonUtils.isChainPortalFunctionAllowed(RoleFunction.Function.bulkEditor, RoleFunction.Permission.delete))
                    return deleteCategoriesResponse;
            }
            if (WebService.Utils.CommonUtils.isChainPortalAuthenticationNecessary(RoleFunction.Function.categories))
            {
                if (!WebService.Utils.CommonUtils.isChainPortalFunctionAllowed(RoleFunction.Function.categories, RoleFunction.Permission.delete))
                    return deleteCategoriesResponse;
            }
            // End chains portal authentication

			try
			{
                deleteCategoryResults = new DataLayer.Categories().deleteCategory(id);

				// Any non-empty string from deleteCategory is treated as success and passed back
				// as the message. A null or empty result sets Status to false.
				if (!string.IsNullOrEmpty(deleteCategoryResults))
				{
					deleteCategoriesResponse.Status = true;
					deleteCategoriesResponse.ResponseMessage = deleteCategoryResults;
				}
				else
				{
					deleteCategoriesResponse.Status = false;
					deleteCategoriesResponse.ResponseMessage = string.Empty;
				}
			}
			catch (Exception ex)
			{
				// Exceptions from the data layer are thrown again, so a failing delete produces an
				// error response and not a DeleteCategoriesResponse.
				throw ex;
			}
			return deleteCategoriesResponse;
		}

		[System.Web.Http.HttpPost]
		[System.Web.Http.Route("api/{language_id}/categories/{category_id}/{customer_id}")]
		public bool AddCompanyCategory(int category_id, int customer_id)
		{
			// Links a category to a customer with no parent category. The three-segment route
			// below is the same call with a parent.
			return new DataLayer.Categories().addCompanyCategory(category_id, customer_id, null);
		}

		[System.Web.Http.HttpPost]
		[System.Web.Http.Route("api/{language_id}/categories/{category_id}/{customer_id}/{parentcategory_id}")]
		public bool AddCompanyCategory(int category_id, int customer_id, int parentcategory_id)
		{
			// Links a category to a customer under the given parent category. The extra route
			// segment is the only thing that selects this overload over the two-argument one.
			return new DataLayer.Categories().addCompanyCategory(category_id, customer_id, parentcategory_id);
		}

		[System.Web.Http.HttpDelete]
		[System.Web.Http.Route("api/{language_id}/categories/{category_id}/{customer_id}")]
		public bool RemoveCompanyCategory(int category_id, int customer_id)
		{
			// Removes the customer link. It shares its route template with AddCompanyCategory and
			// is told apart only by the DELETE verb.
			return new DataLayer.Categories().removeCompanyCategory(category_id, customer_id);
		}
		#endregion
		#region Validation
		/// <summary>
		/// Reports whether a category may be saved, filling ms with keyed errors for the 400
		/// response. It checks translations only.
		/// </summary>
		private bool isCategoryValid(Category category, out ModelStateDictionary ms)
		{
			bool retVal = true;
			ms = new ModelStateDictionary();
			// Null or empty translations fail with one error, and the English-name check below is
			// then skipped.
			if (category.Translations == null || category.Translations.Count == 0)
				ms.AddModelError("category.Translations", "Category translations are required.");
			else
			{
				// Fails only when an English CategoryName entry exists with a blank value. For
				// example, an "en" entry of "  " fails, while a list with no English CategoryName
				// entry at all passes this check.
				if (category.Translations.Count(x => x.PropertyName == "CategoryName" && x.LanguageCode == "en" && string.IsNullOrWhiteSpace(x.PropertyValue)) > 0)
					ms.AddModelError("category.Translations.CategoryName", "The CategoryName field is required for English language.");
			}

			// Any added error makes the category invalid. The two checks are exclusive, so at most
			// one error is added.
			if (ms.Count > 0)
				retVal = false;

			return retVal;
		}

		#endregion

		#region "Supplier"
		/// <summary>
		/// Looks up a category by a supplier's own category code. It returns null when the supplier
		/// and code map to no category.
		/// </summary>
		[System.Web.Http.HttpGet]
		[System.Web.Http.Route("api/{language_id}/categories/by_supplier/{supplier_id}/{supplier_category_id}")]
		public Category GetCategoryBySupplier(int supplier_id, string supplier_category_id)
		{
            Category category = null;

            int? categoryID = new DataLayer.Categories().getCategoryIDBySupplierCategoryID(supplier_id, supplier_category_id);
			// The language is fixed to "en" here, and translations and deleted categories are both
			// included, whatever language_id the route carries.
			category = categoryID == null ? null : new DataLayer.Categories().getCategory((int)categoryID, "en", true, true, null, null, false, null, false);

            return category;
		}

		[System.Web.Http.HttpPost]
		[System.Web.Http.Route("api/{language_id}/comparecategories")]
		public CategoriesCompare CompareCategories(CategoriesCompare cc)
		{
			// The comparison itself, and the CategoriesCompare it returns, come entirely from
			// compareCategories. This action only adds the route language.
			string language_id = this.RequestContext.RouteData.Values["language_id"] as string;

			return new DataLayer.Categories().compareCategories(language_id, cc);
		}

		[System.Web.Http.HttpGet]
		[System.Web.Http.Route("api/{language_id}/categories/by_supplier_translation/{supplier_id}/{supplier_category_id}")]
		public Category GetCategoryBySupplierExt(int supplier_id, string supplier_category_id)
		{
			Category category = null;
			string language_id = this.RequestContext.RouteData.Values["language_id"] as string;

			int? categoryID = new DataLayer.Categories().getCategoryIDBySupplierCategoryID(supplier_id, supplier_category_id);

			if (categoryID.HasValue)
				category = new DataLayer.Categories().getCategory(categoryID.Value, language_id, true, true, null, null, false, null, false);

			return category;
		}
		#endregion

		/// <summary>
		/// A paged list with the full set of filters from GetCategories, returned with a total
		/// count in the same way as GetCategoriesWithPagination.
		/// </summary>
		[System.Web.Http.HttpGet]
		[System.Web.Http.Route("api/{language_id}/FetchCategoriesWithPagination")]
		public BasePagingClass<Category> FetchCategoriesWithPagination()
		{
			string language_id = this.RequestContext.RouteData.Values["language_id"] as string;
			bool getTranslations = HttpContext.Current.Request.QueryString["translations"] != null
							   && HttpContext.Current.Request.QueryString["translations"].ToString().ToLower() == "true" ? true : false;
			bool includeDeleted = HttpContext.Current.Request.QueryString["deleted"] != null
							   && HttpContext.Current.Request.QueryString["deleted"].ToString().ToLower() == "true" ? true : false;
			bool getCustomerCreatedCategories = HttpContext.Current.Request.QueryString["customerCreatedCategories"] != null
							   && HttpContext.Current.Request.QueryString["customerCreatedCategories"].ToString().ToLower() == "true" ? true : false;
			bool getProductsWithoutWebshop = HttpContext.Current.Request.QueryString["productsWithoutWebshop"] != null
							   && HttpContext.Current.Request.QueryString["productsWithoutWebshop"].ToString().ToLower() == "true" ? true : false;
			bool getFilterBatchProducts = HttpContext.Current.Request.QueryString["filterBatchProducts"] != null
							   && HttpContext.Current.Request.QueryString["filterBatchProducts"].ToString().ToLower() == "true" ? true : false;
			bool getNoEmptyCategories = HttpContext.Current.Request.QueryString["noEmptyCategories"] != null
							   && HttpContext.Current.Request.QueryString["noEmptyCategories"].ToString().ToLower() == "true" ? true : false;
			int? pCustomerID = null;
			int parsedCustomerID;
			if (HttpContext.Current.Request.QueryString["customerID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["customerID"].ToString(), out parsedCustomerID))
				pCustomerID = parsedCustomerID;
			int? pChildCustomerID = null;
			int parsedChildCustomerID;
			if (HttpContext.Current.Request.QueryString["childCustomerID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["childCustomerID"].ToString(), out parsedChildCustomerID))
				pChildCustomerID = parsedChildCustomerID;
			int? pExistsOnWebshopCustomerID = null;
			int parsedExistsOnWebshopCustomerID;
			if (HttpContext.Current.Request.QueryString["existsOnWebshopCustomerID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["existsOnWebshopCustomerID"].ToString(), out parsedExistsOnWebshopCustomerID))
				pExistsOnWebshopCustomerID = parsedExistsOnWebshopCustomerID;
			int? pSupplierID = null;
			int parsedSupplierID;
			if (HttpContext.Current.Request.QueryString["supplierID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["supplierID"].ToString(), out parsedSupplierID))
				pSupplierID = parsedSupplierID;
			int? pProductsWithoutWebshopCustomerID = null;
			int parsedProductsWithoutWebshopCustomerID;
			if (HttpContext.Current.Request.QueryString["productsWithoutWebshopCustomerID"] != null
				&& int.TryParse(HttpContext.Current.Request.QueryString["productsWithoutWebshopCustomerID"].ToString(), out parsedProductsWithoutWebshopCustomerID))
				pProductsWithoutWebshopCustomerID = parsedProductsWithoutWebshopCustomerID;

			BasePagingClass<Category> pagingInfo = ApplyPaging("Category", null, null);

			// A page size of exactly 20 from ApplyPaging is replaced with 100. Any other size
			// passes through unchanged. For example, pageSize 20 returns up to 100 rows, while
			// pageSize 50 returns up to 50.
			if (pagingInfo.PageSize == 20)
				pagingInfo.PageSize = 100;

			List<Category> categories = new DataLayer.Categories().FetchCategoriesWithPagination(language_id, getTranslations, includeDeleted,
					pCustomerID, getCustomerCreatedCategories, pExistsOnWebshopCustomerID, pChildCustomerID, pSupplierID, getProductsWithoutWebshop,
					pProductsWithoutWebshopCustomerID, getFilterBatchProducts, getNoEmptyCategories, pagingInfo.PageSize, pagingInfo.PageIndex);

			if (categories.Count == 0)
			{
				pagingInfo.TotalItemsCount = 0;
			}
			else
			{
				// As in GetCategoriesWithPagination, the total is read from the first row. A null
				// there gives 0.
				pagingInfo.TotalItemsCount = categories[0].TotalItemsCount.HasValue == true ? categories[0].TotalItemsCount.Value : 0;
				// The lambda's side effect clears the per-row total on every item. ToList is what
				// runs it, and its result is discarded.
				categories.Select(p => { p.TotalItemsCount = null; return p; }).ToList();
			}
			pagingInfo.ItemsCollection = categories;
			return pagingInfo;
		}

		[System.Web.Http.HttpGet]
		[System.Web.Http.Route("api/{language_id}/Categories/PackingType")]
		public DataTable GetPackingType()
		{
			// Returns the data layer's DataTable as is. Its columns depend entirely on
			// GetPackingInfo, and Web API serializes whatever rows it holds.
			return new DataLayer.Categories().GetPackingInfo();
		}
	}
}
