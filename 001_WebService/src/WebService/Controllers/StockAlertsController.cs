/*
 * Lists stock alerts for products in the route's language, either as one unpaged list or inside a
 * paging envelope with status counts. Both actions parse optional numeric filters from the query
 * string, silently dropping values that are not whole numbers, and pass them to
 * Products.GetStockAlerts along with paging values. The paged action also reads an alert type and
 * a child-customer flag. It copies the totals carried on the first returned row into the envelope.
 */
using Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using DataLayer;

namespace WebService.Controllers
{
    public class StockAlertsController : BaseController<StockAlert>
    {

        [HttpGet]
        [Route("api/{language_id}/products/stockalerts")]
        public List<StockAlert> GetStockAlerts()
        {
            // language_id comes from the route template, and the as-cast gives null if the route
            // value is not a string.
            string langID = this.RequestContext.RouteData.Values["language_id"] as string;
            int? customerID = null;
            if (System.Web.HttpContext.Current.Request.QueryString["customerID"] != null)
            {
                int intcustomerID = 0;
                // A customerID that is not a whole number, such as "x1", leaves the filter null
                // instead of causing an error.
                if (Int32.TryParse(System.Web.HttpContext.Current.Request.QueryString["customerID"].ToString(), out intcustomerID))
                {
                    customerID = intcustomerID;
                }
            }
            int? webshopID = null;
            if (System.Web.HttpContext.Current.Request.QueryString["webshopID"] != null)
            {
                int intwebshopID = 0;
                if (Int32.TryParse(System.Web.HttpContext.Current.Request.QueryString["webshopID"].ToString(), out intwebshopID))
                {
                    webshopID = intwebshopID;
                }
            }
            // The unpaged list asks for page 1 with a page size of 1000, and applies no alert-type
            // or child-customer filter.
            var productslist = new Products().GetStockAlerts(langID, 1000, 1, customerID, webshopID,null, null);
            return productslist;
        }

        [HttpGet]
        [Route("api/{language_id}/products/stockalertswithpaging")]
        public BasePagingClass<StockAlert> GetStockAlertsWithPaging()
        {
            string langID = this.RequestContext.RouteData.Values["language_id"] as string;
            int? customerID = null;
            if (System.Web.HttpContext.Current.Request.QueryString["customerID"] != null)
            {
                int intcustomerID = 0;
                if (Int32.TryParse(System.Web.HttpContext.Current.Request.QueryString["customerID"].ToString(), out intcustomerID))
                {
                    customerID = intcustomerID;
                }
            }
            int? webshopID = null;
            if (System.Web.HttpContext.Current.Request.QueryString["webshopID"] != null)
            {
                int intwebshopID = 0;
                if (Int32.TryParse(System.Web.HttpContext.Current.Request.QueryString["webshopID"].ToString(), out intwebshopID))
                {
                    webshopID = intwebshopID;
                }
            }
            int? alertType = null;
            if (System.Web.HttpContext.Current.Request.QueryString["alertType"] != null)
            {
                int intAlertType = 0;
                if (Int32.TryParse(System.Web.HttpContext.Current.Request.QueryString["alertType"].ToString(), out intAlertType))
                {
                    alertType = intAlertType;
                }
            }
            // IncludeChildCustomers is read through QueryStringHelper.GetBool and passed on
            // unchanged.
            var includeChildCustomers = QueryStringHelper.GetBool(System.Web.HttpContext.Current, "IncludeChildCustomers");

            BasePagingClass<StockAlert> paging = ApplyPaging("StockAlerts");
            var stockAlertsList = new Products().GetStockAlerts(langID, paging.PageSize, paging.PageIndex, customerID, webshopID, alertType, includeChildCustomers);
            // An empty result sets every count to 0, because there is no row to read the counts
            // from.
            if (stockAlertsList.Count == 0)
            {
                paging.TotalItemsCount = 0;
                paging.TotalItemsCountAllStatuses = 0;
                paging.Status1Count = 0;
                paging.Status2Count = 0;
                paging.ItemsCollection = stockAlertsList;
                return paging;
            }
            else
            {
                // Each row carries the overall, all-status and per-status counts. The first row's
                // values are used, with 0 wherever a value is null.
                paging.TotalItemsCount = stockAlertsList[0].TotalItemsCount != null ? stockAlertsList[0].TotalItemsCount : 0;
                paging.TotalItemsCountAllStatuses = stockAlertsList[0].TotalItemsCountAllStatuses != null ? stockAlertsList[0].TotalItemsCountAllStatuses : 0;
                paging.Status1Count = stockAlertsList[0].Status1Count != null ? stockAlertsList[0].Status1Count : 0;
                paging.Status2Count = stockAlertsList[0].Status2Count != null ? stockAlertsList[0].Status2Count : 0;
                // A single row without a ProductID holds only counts. After its counts are copied,
                // it is removed, so the client gets an empty item list while the counts stay set.
                if (stockAlertsList.Count == 1 && !stockAlertsList[0].ProductID.HasValue)
                {
                    stockAlertsList.Remove(stockAlertsList[0]);
                }
                paging.ItemsCollection = stockAlertsList;
                return paging;
            }
        }

    }
}
