/*
 * Exposes reporting endpoints under api/{language_id}/reports. Each one pulls optional filters
 * from the query string, hands them to one Orders data-layer query and wraps the returned
 * DataTable in an OrdersReportResult. Every action follows the same path: build an empty result,
 * parse the filters, run the query, then set IsSuccess true and attach the table only when it has
 * rows. A missing or unparsable number or date becomes null, and missing text becomes an empty
 * string. The actions share no state, since each request creates its own Orders instance. Most
 * actions wrap that path in a catch-all so an exception returns the result with IsSuccess false,
 * while the first two let exceptions escape to the Web API pipeline.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Http;
using Models;
using DataLayer;
using WebService.Utils;
using log4net;

namespace WebService.Controllers
{
    public partial class ReportsController : ApiController
    {
        /// <summary>
        /// Returns the date stored on the first state of the item whose lowercased StateCode equals
        /// production_started, so PRODUCTION_STARTED and Production_Started both match. It returns
        /// null when the item has no state list, no matching state, no Properties, or a date value
        /// whose conversion throws. When several matching states exist, FirstOrDefault takes the
        /// earliest in the collection's own order.
        /// </summary>
        private DateTime? orderItemProductionStartedDate(OrderItem oi)
        {
            if (oi.OrderItemStates != null)
            {
                var productionStarted = oi.OrderItemStates.Where(x => x.StateCode.ToLower() == "production_started").FirstOrDefault();
                if (productionStarted != null)
                {
                    if (productionStarted.Properties != null)
                    {
                        var properties = productionStarted.Properties;
                        if (properties != null)
                        {
                            // Conversion failures of any kind are swallowed and reported as null,
                            // so a caller cannot tell a malformed stored date from a missing
                            // production_started state.
                            try
                            {
                                // When the stored value is a string, Convert.ToDateTime parses it
                                // with the server's current culture, so the same text can convert
                                // differently under different regional settings.
                                return Convert.ToDateTime(properties.date);
                            }
                            catch
                            {
                                return null;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Runs the user campaign orders query with up to seven optional filters taken from the
        /// query string. There is no try/catch here, so an exception from the data layer propagates
        /// to the Web API pipeline instead of yielding IsSuccess false.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/reports/GetUserCampaignOrdersReport")]
        public OrdersReportResult GetUserCampaignOrdersReport()
        {
            #region parameters

            //base params
            string language_id = RequestContext.RouteData.Values["language_id"] as string;
            // IsSuccess starts at false and UserReportDetails at null, which is exactly what the
            // caller receives when no rows match.
            OrdersReportResult result = new OrdersReportResult();

            DateTime? FromDate = null;
            // A FromDate that is absent, or that DateTime.TryParse rejects under the server's
            // current culture, leaves the filter null exactly as if it had been omitted. The
            // caller gets no error for a bad date.
            if (HttpContext.Current.Request.QueryString["FromDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["FromDate"].ToString(), out var fid))
            {
                FromDate = fid;
            }

            DateTime? ToDate = null;
            // ToDate is parsed independently of FromDate, so either one may be given alone.
            // Nothing checks that ToDate is not earlier than FromDate, so an inverted range
            // reaches the query as given.
            if (HttpContext.Current.Request.QueryString["ToDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["ToDate"].ToString(), out var tid))
            {
                ToDate = tid;
            }

            int? CampaignID = null;
            // For example, CampaignID=12 yields 12, while CampaignID=abc or CampaignID=1.5 fails
            // int.TryParse and leaves CampaignID null.
            if (HttpContext.Current.Request.QueryString["CampaignID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["CampaignID"].ToString(), out var campaignid))
            {
                CampaignID = campaignid;
            }

            string DomainName = string.Empty;
            // Text filters default to an empty string rather than null, so DomainName= and a
            // missing DomainName both reach the data layer as an empty string.
            if (HttpContext.Current.Request.QueryString["DomainName"] != null)
            {
                DomainName = HttpContext.Current.Request.QueryString["DomainName"].ToString();
            }

            string UserName = string.Empty;
            if (HttpContext.Current.Request.QueryString["UserName"] != null)
            {
                UserName = HttpContext.Current.Request.QueryString["UserName"].ToString();
            }

            string CustomerName = string.Empty;
            if (HttpContext.Current.Request.QueryString["CustomerName"] != null)
            {
                CustomerName = HttpContext.Current.Request.QueryString["CustomerName"].ToString();
            }

            int? CustomerId = null;
            if (HttpContext.Current.Request.QueryString["CustomerId"] != null && int.TryParse(HttpContext.Current.Request.QueryString["CustomerId"].ToString(), out var customeridtmp))
            {
                CustomerId = customeridtmp;
            }

            #endregion

            // The filters are passed by position, in the order FromDate, ToDate, CampaignID,
            // DomainName, UserName, CustomerName, CustomerId. Any new filter must be slotted in to
            // match the data-layer method's parameter list.
            DataTable details = new Orders().GetUserCampaignOrderDetails(FromDate, ToDate, CampaignID, DomainName, UserName, CustomerName, CustomerId);
            // An empty table is reported as IsSuccess false with UserReportDetails left null,
            // rather than as success with zero rows.
            if (details.Rows.Count > 0)
            {
                result.IsSuccess = true;
                result.UserReportDetails = details;
            }
            else
            {
                result.IsSuccess = false;
            }

            return result;
        }

        /// <summary>
        /// Uses the same parsing and result rules as GetUserCampaignOrdersReport, but the last
        /// filter is a UserID instead of a CustomerId and the query is the activity report. It also
        /// has no try/catch, so data-layer exceptions escape to the caller.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/reports/GetUserActivityReport")]
        public OrdersReportResult GetUserActivityReport()
        {
            #region parameters

            //base params
            string language_id = RequestContext.RouteData.Values["language_id"] as string;
            OrdersReportResult result = new OrdersReportResult();


            DateTime? FromDate = null;
            if (HttpContext.Current.Request.QueryString["FromDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["FromDate"].ToString(), out var fid))
            {
                FromDate = fid;
            }

            DateTime? ToDate = null;
            if (HttpContext.Current.Request.QueryString["ToDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["ToDate"].ToString(), out var tid))
            {
                ToDate = tid;
            }

            int? CampaignID = null;
            if (HttpContext.Current.Request.QueryString["CampaignID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["CampaignID"].ToString(), out var campaignid))
            {
                CampaignID = campaignid;
            }

            string DomainName = string.Empty;
            if (HttpContext.Current.Request.QueryString["DomainName"] != null)
            {
                DomainName = HttpContext.Current.Request.QueryString["DomainName"].ToString();
            }

            string UserName = string.Empty;
            if (HttpContext.Current.Request.QueryString["UserName"] != null)
            {
                UserName = HttpContext.Current.Request.QueryString["UserName"].ToString();
            }

            string CustomerName = string.Empty;
            if (HttpContext.Current.Request.QueryString["CustomerName"] != null)
            {
                CustomerName = HttpContext.Current.Request.QueryString["CustomerName"].ToString();
            }

            int? UserID = null;
            // The key read here is UserID, while other actions read UserId. ASP.NET matches
            // query-string keys case-insensitively, so either spelling from the client reaches
            // this filter.
            if (HttpContext.Current.Request.QueryString["UserID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["UserID"].ToString(), out var userid))
            {
                UserID = userid;
            }

            #endregion

            // The positional order ends with UserID, in the slot where the orders report above
            // passes CustomerId.
            DataTable details = new Orders().GetUserActivityReport(FromDate, ToDate, CampaignID, DomainName, UserName, CustomerName, UserID);
            if (details.Rows.Count > 0)
            {
                result.IsSuccess = true;
                result.UserReportDetails = details;
            }
            else
            {
                result.IsSuccess = false;
            }

            return result;
        }

        /// <summary>
        /// Takes the same seven filters as GetUserActivityReport and runs them against the user
        /// campaign report query, but the whole body sits inside a catch-all.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/reports/GetUserCampaignReport")]
        public OrdersReportResult GetUserCampaignReport()
        {
            OrdersReportResult result = new OrdersReportResult();
            // Everything from route and parameter parsing through the query is guarded, so any
            // exception jumps to the empty catch and the fallback return below.
            try
            {
                #region parameters
                string language_id = RequestContext.RouteData.Values["language_id"] as string;

                DateTime? FromDate = null;
                if (HttpContext.Current.Request.QueryString["FromDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["FromDate"].ToString(), out var fid))
                {
                    FromDate = fid;
                }

                DateTime? ToDate = null;
                if (HttpContext.Current.Request.QueryString["ToDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["ToDate"].ToString(), out var tid))
                {
                    ToDate = tid;
                }

                int? CampaignID = null;
                if (HttpContext.Current.Request.QueryString["CampaignID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["CampaignID"].ToString(), out var campaignid))
                {
                    CampaignID = campaignid;
                }

                string DomainName = string.Empty;
                if (HttpContext.Current.Request.QueryString["DomainName"] != null)
                {
                    DomainName = HttpContext.Current.Request.QueryString["DomainName"].ToString();
                }

                string UserName = string.Empty;
                if (HttpContext.Current.Request.QueryString["UserName"] != null)
                {
                    UserName = HttpContext.Current.Request.QueryString["UserName"].ToString();
                }

                string CustomerName = string.Empty;
                if (HttpContext.Current.Request.QueryString["CustomerName"] != null)
                {
                    CustomerName = HttpContext.Current.Request.QueryString["CustomerName"].ToString();
                }

                int? UserID = null;
                if (HttpContext.Current.Request.QueryString["UserID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["UserID"].ToString(), out var userid))
                {
                    UserID = userid;
                }
                #endregion

                DataTable details = new Orders().GetUserCampaignReport(FromDate, ToDate, CampaignID, DomainName, UserName, CustomerName, UserID);
                if (details.Rows.Count > 0)
                {
                    result.IsSuccess = true;
                    result.UserReportDetails = details;
                }
                else
                {
                    result.IsSuccess = false;
                }

                // On the normal path the method returns from here, whether or not rows were found.
                return result;
            }
            catch
            {

            }

            // Reached only after an exception. IsSuccess is set only after the query returns, so a
            // failure in parsing or in the query leaves it false with no details attached.
            return result;
        }

        /// <summary>
        /// Builds the budget report, filtered only by campaign, domain, customer and user, with no
        /// date range. A failure anywhere is swallowed and the result comes back with IsSuccess
        /// false.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/reports/GetBudgetReport")]
        public OrdersReportResult GetBudgetReport()
        {
            OrdersReportResult result = new OrdersReportResult();
            try
            {
                #region parameters
                string language_id = RequestContext.RouteData.Values["language_id"] as string;

                int? CampaignID = null;
                if (HttpContext.Current.Request.QueryString["CampaignID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["CampaignID"].ToString(), out var campaignid))
                {
                    CampaignID = campaignid;
                }

                string DomainName = string.Empty;
                if (HttpContext.Current.Request.QueryString["DomainName"] != null)
                {
                    DomainName = HttpContext.Current.Request.QueryString["DomainName"].ToString();
                }

                int? customer_id = null;
                if (HttpContext.Current.Request.QueryString["CustomerId"] != null && int.TryParse(HttpContext.Current.Request.QueryString["CustomerId"].ToString(), out var customeridtmp))
                {
                    customer_id = customeridtmp;
                }

                int? userid = null;
                // The value under UserId must parse as an int, and a non-numeric value is passed
                // on as null, the same as when the key is absent.
                if (HttpContext.Current.Request.QueryString["UserId"] != null && int.TryParse(HttpContext.Current.Request.QueryString["UserId"].ToString(), out var useridtmp))
                {
                    userid = useridtmp;
                }
                #endregion

                DataTable details = new Orders().GetBudgetReport(CampaignID, DomainName, customer_id, userid);
                if (details.Rows.Count > 0)
                {
                    result.IsSuccess = true;
                    result.UserReportDetails = details;
                }
                else
                {
                    result.IsSuccess = false;
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Has the smallest filter set of these reports, since only CampaignID and DomainName reach
        /// the campaign usage query. Exceptions are swallowed as in the other guarded actions.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/reports/GetCampaignUsageReport")]
        public OrdersReportResult GetCampaignUsageReport()
        {
            OrdersReportResult result = new OrdersReportResult();
            try
            {
                #region parameters
                string language_id = RequestContext.RouteData.Values["language_id"] as string;

                int? CampaignID = null;
                if (HttpContext.Current.Request.QueryString["CampaignID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["CampaignID"].ToString(), out var campaignid))
                {
                    CampaignID = campaignid;
                }

                string DomainName = string.Empty;
                if (HttpContext.Current.Request.QueryString["DomainName"] != null)
                {
                    DomainName = HttpContext.Current.Request.QueryString["DomainName"].ToString();
                }

                #endregion

                DataTable details = new Orders().GetCampaignUsageReport(CampaignID, DomainName);
                if (details.Rows.Count > 0)
                {
                    result.IsSuccess = true;
                    result.UserReportDetails = details;
                }
                else
                {
                    result.IsSuccess = false;
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Parses the same seven filters as GetUserCampaignOrdersReport, but inside a catch-all, so
        /// a data-layer exception yields IsSuccess false instead of an error response.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/reports/GetUserManagementReport")]
        public OrdersReportResult GetUserManagementReport()
        {
            OrdersReportResult result = new OrdersReportResult();
            try
            { 

                #region parameters
                string language_id = RequestContext.RouteData.Values["language_id"] as string;

                DateTime? FromDate = null;
                if (HttpContext.Current.Request.QueryString["FromDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["FromDate"].ToString(), out var fid))
                {
                    FromDate = fid;
                }

                DateTime? ToDate = null;
                if (HttpContext.Current.Request.QueryString["ToDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["ToDate"].ToString(), out var tid))
                {
                    ToDate = tid;
                }

                int? CampaignID = null;
                if (HttpContext.Current.Request.QueryString["CampaignID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["CampaignID"].ToString(), out var campaignid))
                {
                    CampaignID = campaignid;
                }

                string DomainName = string.Empty;
                if (HttpContext.Current.Request.QueryString["DomainName"] != null)
                {
                    DomainName = HttpContext.Current.Request.QueryString["DomainName"].ToString();
                }

                string UserName = string.Empty;
                if (HttpContext.Current.Request.QueryString["UserName"] != null)
                {
                    UserName = HttpContext.Current.Request.QueryString["UserName"].ToString();
                }

                string CustomerName = string.Empty;
                if (HttpContext.Current.Request.QueryString["CustomerName"] != null)
                {
                    CustomerName = HttpContext.Current.Request.QueryString["CustomerName"].ToString();
                }

                int? CustomerId = null;
                if (HttpContext.Current.Request.QueryString["CustomerId"] != null && int.TryParse(HttpContext.Current.Request.QueryString["CustomerId"].ToString(), out var customeridtmp))
                {
                    CustomerId = customeridtmp;
                }
                #endregion

                // Unlike the other reports, CustomerName is passed before UserName here. Keep this
                // order when editing the call, or each value will land in the other's parameter.
                DataTable details = new Orders().GetUserManagementReport(FromDate, ToDate, CampaignID, DomainName, CustomerName, UserName, CustomerId);
                if (details.Rows.Count > 0)
                {
                    result.IsSuccess = true;
                    result.UserReportDetails = details;
                }
                else
                {
                    result.IsSuccess = false;
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Builds the fulfilment report, filtered by date range, a free-text DeliveryStatus and a
        /// numeric CustomerId. It uses the same date and number rules as the reports above.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/reports/GetOrderFulfilmentReport")]
        public OrdersReportResult GetOrderFulfilmentReport()
        {
            OrdersReportResult result = new OrdersReportResult();
            try
            {
                #region parameters
                string language_id = RequestContext.RouteData.Values["language_id"] as string;

                DateTime? FromDate = null;
                if (HttpContext.Current.Request.QueryString["FromDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["FromDate"].ToString(), out var fid))
                {
                    FromDate = fid;
                }

                DateTime? ToDate = null;
                if (HttpContext.Current.Request.QueryString["ToDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["ToDate"].ToString(), out var tid))
                {
                    ToDate = tid;
                }

                // DeliveryStatus is forwarded as raw text without being checked against any set of
                // known statuses, and an absent key means an empty string.
                string DeliveryStatus = string.Empty;
                if (HttpContext.Current.Request.QueryString["DeliveryStatus"] != null)
                {
                    DeliveryStatus = HttpContext.Current.Request.QueryString["DeliveryStatus"].ToString();
                }

                int? CustomerId = null;
                if (HttpContext.Current.Request.QueryString["CustomerId"] != null && int.TryParse(HttpContext.Current.Request.QueryString["CustomerId"].ToString(), out var customeridtmp))
                {
                    CustomerId = customeridtmp;
                }
                #endregion

                DataTable details = new Orders().GetOrderFulfilment(FromDate, ToDate, DeliveryStatus, CustomerId);
                if (details.Rows.Count > 0)
                {
                    result.IsSuccess = true;
                    result.UserReportDetails = details;
                }
                else
                {
                    result.IsSuccess = false;
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Fetches the detail rows for a single order number, with IsSuccess false when the order
        /// yields no rows.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/reports/GetActivityOrderDetails")]
        public OrdersReportResult GetActivityOrderDetails()
        {
            OrdersReportResult result = new OrdersReportResult();
            try
            {
                #region parameters
                string language_id = RequestContext.RouteData.Values["language_id"] as string;

                int? OrderNo = null;
                // OrderNo must parse as an int. OrderNo=abc, or no OrderNo at all, sends null to
                // the data layer, and any resulting exception is swallowed into IsSuccess false.
                if (HttpContext.Current.Request.QueryString["OrderNo"] != null && int.TryParse(HttpContext.Current.Request.QueryString["OrderNo"].ToString(), out var ono))
                {
                    OrderNo = ono;
                }                
                #endregion

                DataTable details = new Orders().GetActivityOrderDetails(OrderNo);
                if (details.Rows.Count > 0)
                {
                    result.IsSuccess = true;
                    result.UserReportDetails = details;
                }
                else
                {
                    result.IsSuccess = false;
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Builds the payment report. Unlike the other actions, its dates and identifiers stay
        /// strings: FromDate and ToDate go through CommonUtils.ConvertToDateTimeYYMM rather than
        /// DateTime.TryParse, and only the converted values From and To reach the query.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/reports/GetPaymentReport")]
        public OrdersReportResult GetPaymentReport()
        {
            OrdersReportResult result = new OrdersReportResult();
            try
            {
                #region parameters
                string language_id = RequestContext.RouteData.Values["language_id"] as string;

                string FromDate = null;
                string From = null;
                if (HttpContext.Current.Request.QueryString["FromDate"] != null)
                {
                    FromDate = HttpContext.Current.Request.QueryString["FromDate"].ToString();
                    // An absent FromDate leaves From null. If the conversion throws on an
                    // unexpected value, the catch below turns that into IsSuccess false.
                    From = CommonUtils.ConvertToDateTimeYYMM(FromDate);
                }
                                
                string ToDate = null;
                string To = null;
                if (HttpContext.Current.Request.QueryString["ToDate"] != null)
                {
                    ToDate = HttpContext.Current.Request.QueryString["ToDate"].ToString();
                    To = CommonUtils.ConvertToDateTimeYYMM(ToDate);
                }

                string DomainName = string.Empty;
                if (HttpContext.Current.Request.QueryString["DomainName"] != null)
                {
                    DomainName = HttpContext.Current.Request.QueryString["DomainName"].ToString();
                }

                string UserName = string.Empty;
                if (HttpContext.Current.Request.QueryString["UserName"] != null)
                {
                    UserName = HttpContext.Current.Request.QueryString["UserName"].ToString();
                }

                string Email = string.Empty;
                if (HttpContext.Current.Request.QueryString["Email"] != null)
                {
                    Email = HttpContext.Current.Request.QueryString["Email"].ToString();
                }

                string Mobile = string.Empty;
                if (HttpContext.Current.Request.QueryString["Mobile"] != null)
                {
                    Mobile = HttpContext.Current.Request.QueryString["Mobile"].ToString();
                }

                // UserId and OrderId are not parsed as numbers, so any text, including non-numeric
                // text, is forwarded unchanged. Absent keys here become empty strings while absent
                // dates stay null, so the data layer receives two different kinds of missing
                // value.
                string UserId = string.Empty;
                if (HttpContext.Current.Request.QueryString["UserId"] != null)
                {
                    UserId = HttpContext.Current.Request.QueryString["UserId"].ToString();
                }

                string OrderId = string.Empty;
                if (HttpContext.Current.Request.QueryString["OrderId"] != null)
                {
                    OrderId = HttpContext.Current.Request.QueryString["OrderId"].ToString();
                }
                #endregion

                // Arguments run From, To, DomainName, UserName, Email, Mobile, UserId, OrderId,
                // and all of them are strings, so a swapped pair would compile without complaint.
                DataTable details = new Orders().GetPaymentReport(From, To, DomainName, UserName, Email, Mobile, UserId, OrderId);
                if (details.Rows.Count > 0)
                {
                    result.IsSuccess = true;
                    result.UserReportDetails = details;
                }
                else
                {
                    result.IsSuccess = false;
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Gives every action here the same response shape. IsSuccess is true exactly when
        /// UserReportDetails holds a table with at least one row, and otherwise UserReportDetails
        /// stays null.
        /// </summary>
        public class OrdersReportResult
        {
            public string ReportFileURL { get; set; }
            public string InvoicesFileURL { get; set; }
            /// <summary>
            /// The DataTable is serialized as-is, so the field names the client sees are whatever
            /// column names the data-layer query produces.
            /// </summary>
            public DataTable UserReportDetails { get; set; }
            public bool IsSuccess { get; set; }
        }

        /// <summary>
        /// Pairs an optional report file location with a list of SearchPhrase entries, in the same
        /// nested-class style as OrdersReportResult.
        /// </summary>
        public class SearchPhrasesResult
        {
            public string ReportFileURL { get; set; }
            public List<SearchPhrase> SearchPhrases { get; set; }
        }

    }
}
