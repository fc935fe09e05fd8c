/*
 * Web API order actions read filters from the query string and convert them into nullable ints,
 * day-bounded dates and boolean flags, then pass them to a fresh DataLayer.Orders instance. The
 * profit actions return an empty OrdersProfit when no customerID key is sent, and the summary and
 * details actions turn failures into HTTP error responses. OrderSubmitedToFulFillment writes an
 * order's fulfillment rows to a CSV file, then records the upload through GetTrackUploadFile and
 * returns a status string. AuthorizeOrder asks the data layer to authorize an order and, on
 * success, reduces the user budget, saves a proforma invoice, runs per-item price-drop and MPQ
 * checks and sends stock alert mail, logging failures in these steps instead of returning them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.AccessControl;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using Models;
using WebService.Utils;

namespace WebService.Controllers
{
    /// <summary>
    /// API to access order resource.
    /// </summary>
    public partial class OrdersController : BaseController<Order>
    {
        /// <summary>
        /// Get orders profit
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/ordersprofit")]
        public global::Models.OrdersProfit GetOrdersProfit()
        {
            // Returned unchanged when the customerID key is absent, so callers get a
            // default-constructed OrdersProfit rather than an error.
            OrdersProfit ordersProfit = new OrdersProfit();

            // Only the key's presence is checked here. A present but non-numeric value such as
            // customerID=abc passes this guard, and customerID then reaches the data layer as
            // null.
            if (HttpContext.Current.Request.QueryString["customerID"] == null)
            {
                return ordersProfit;
            }

            int? customerID = null;
            if (HttpContext.Current.Request.QueryString["customerID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["customerID"].ToString(),
            out int cid))
            {
                customerID = cid;
            }

            DateTime? orderPlacedFromDate = null;
            if (HttpContext.Current.Request.QueryString["orderPlacedFromDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["orderPlacedFromDate"].ToString(),
            out DateTime fromDate))
            {
                // Date drops the time of day, so the lower bound starts at midnight: a value given
                // as 14:30 becomes 00:00 of the same day.
                orderPlacedFromDate = fromDate.Date;
            }

            DateTime? orderPlacedToDate = null;
            if (HttpContext.Current.Request.QueryString["orderPlacedToDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["orderPlacedToDate"].ToString(),
            out DateTime toDate))
            {
                // The upper bound is the last whole second of the given day: midnight of the next
                // day minus one second gives 23:59:59, so orders placed at any time that day fall
                // inside the range.
                orderPlacedToDate = toDate.Date.AddDays(1).AddSeconds(-1);
            }

            int? adminCustomerID = null;
            if (HttpContext.Current.Request.QueryString["adminCustomerID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["adminCustomerID"].ToString(),
            out int adcid))
            {
                adminCustomerID = adcid;
            }


            int? distributorUserID = null;
            if (HttpContext.Current.Request.QueryString["distributorUserID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["distributorUserID"].ToString(),
            out int did))
            {
                distributorUserID = did;
            }

            // Each flag is true only when its value equals "true" after ToLower, so TRUE and True
            // also count. The values "1", "yes", an empty value or a missing key all give false.
            bool includeCostPrice = HttpContext.Current.Request.QueryString["includeCostPrice"] != null && HttpContext.Current.Request.QueryString["includeCostPrice"].ToString().ToLower() == "true";
            bool excludeISPsProfit = HttpContext.Current.Request.QueryString["excludeISPsProfit"] != null && HttpContext.Current.Request.QueryString["excludeISPsProfit"].ToString().ToLower() == "true";

            bool excludeOrderItems = HttpContext.Current.Request.QueryString["excludeOrderItems"] != null && HttpContext.Current.Request.QueryString["excludeOrderItems"].ToString().ToLower() == "true";

            bool excludeISPs = HttpContext.Current.Request.QueryString["excludeISPs"] != null && HttpContext.Current.Request.QueryString["excludeISPs"].ToString().ToLower() == "true";

            bool excludeInternalOrders = HttpContext.Current.Request.QueryString["excludeInternalOrders"] != null && HttpContext.Current.Request.QueryString["excludeInternalOrders"].ToString().ToLower() == "true";
            bool excludePPs = HttpContext.Current.Request.QueryString["excludePPs"] != null && HttpContext.Current.Request.QueryString["excludePPs"].ToString().ToLower() == "true";
            bool showPricesInEUR = HttpContext.Current.Request.QueryString["showPricesInEUR"] != null && HttpContext.Current.Request.QueryString["showPricesInEUR"].ToString().ToLower() == "true";

            // Replaces the empty instance. Several adjacent parameters are bool, so a swapped
            // argument here would still compile; the order must follow getOrdersProfit's parameter
            // list, with distributorUserID placed after excludeOrderItems.
            ordersProfit = new DataLayer.Orders().getOrdersProfit(customerID, orderPlacedFromDate, orderPlacedToDate, adminCustomerID, includeCostPrice, excludeISPsProfit, excludeOrderItems, distributorUserID, excludeISPs, excludeInternalOrders, excludePPs, showPricesInEUR);

            return ordersProfit;
        }


        /// <summary>
        /// Get orders profit TEMP
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/wsaordersextraprofit_temp")]
        public global::Models.OrdersProfit GetWSAOrdersExtraProfit_TEMP()
        {
            // Parses the same keys in the same way as GetOrdersProfit, except that excludePPs and
            // showPricesInEUR are not read.
            OrdersProfit ordersProfit = new OrdersProfit();

            if (HttpContext.Current.Request.QueryString["customerID"] == null)
            {
                return ordersProfit;
            }

            int? customerID = null;
            if (HttpContext.Current.Request.QueryString["customerID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["customerID"].ToString(),
            out int cid))
            {
                customerID = cid;
            }

            DateTime? orderPlacedFromDate = null;
            if (HttpContext.Current.Request.QueryString["orderPlacedFromDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["orderPlacedFromDate"].ToString(),
            out DateTime fromDate))
            {
                orderPlacedFromDate = fromDate.Date;
            }

            DateTime? orderPlacedToDate = null;
            if (HttpContext.Current.Request.QueryString["orderPlacedToDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["orderPlacedToDate"].ToString(),
            out DateTime toDate))
            {
                orderPlacedToDate = toDate.Date.AddDays(1).AddSeconds(-1);
            }

            int? adminCustomerID = null;
            if (HttpContext.Current.Request.QueryString["adminCustomerID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["adminCustomerID"].ToString(),
            out int adcid))
            {
                adminCustomerID = adcid;
            }


            int? distributorUserID = null;
            if (HttpContext.Current.Request.QueryString["distributorUserID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["distributorUserID"].ToString(),
            out int did))
            {
                distributorUserID = did;
            }

            bool includeCostPrice = HttpContext.Current.Request.QueryString["includeCostPrice"] != null && HttpContext.Current.Request.QueryString["includeCostPrice"].ToString().ToLower() == "true";
            bool excludeISPsProfit = HttpContext.Current.Request.QueryString["excludeISPsProfit"] != null && HttpContext.Current.Request.QueryString["excludeISPsProfit"].ToString().ToLower() == "true";

            bool excludeOrderItems = HttpContext.Current.Request.QueryString["excludeOrderItems"] != null && HttpContext.Current.Request.QueryString["excludeOrderItems"].ToString().ToLower() == "true";

            bool excludeISPs = HttpContext.Current.Request.QueryString["excludeISPs"] != null && HttpContext.Current.Request.QueryString["excludeISPs"].ToString().ToLower() == "true";

            bool excludeInternalOrders = HttpContext.Current.Request.QueryString["excludeInternalOrders"] != null && HttpContext.Current.Request.QueryString["excludeInternalOrders"].ToString().ToLower() == "true";

            // Uses the same argument order as the getOrdersProfit call, without its last two
            // flags.
            ordersProfit = new DataLayer.Orders().getWSAOrdersExtraProfit_TEMP(customerID, orderPlacedFromDate, orderPlacedToDate, adminCustomerID, includeCostPrice, excludeISPsProfit, excludeOrderItems, distributorUserID, excludeISPs, excludeInternalOrders);


            return ordersProfit;
        }

        /// <summary>
        /// Get order summary.
        /// </summary>
        /// <returns>
        /// Array of orders
        /// </returns>
        [HttpGet]
        [Route("api/{language_id}/ordersummary")]
        public List<Order> GetOrderSummary()
        {
            try
            {
                // Takes the language code from the route segment; "as string" yields null instead
                // of throwing if the route value is not a string.
                string languageCode = RequestContext.RouteData.Values["language_id"] as string;

                // customerID optional parameter
                int? customerID = null;
                // This filter is optional: a missing or unparsable value leaves customerID null,
                // and the request continues.
                if (HttpContext.Current.Request.QueryString["customerID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["customerID"].ToString(),
                        out int cid))
                {
                    customerID = cid;
                }

                // includeChildShopOrders
                bool includeChildShopOrders = false;
                // Only "true" or "false", in any letter case, are matched. Any other text leaves
                // the default of false.
                if (HttpContext.Current.Request.QueryString["includeChildShopOrders"] != null)
                {
                    if (HttpContext.Current.Request.QueryString["includeChildShopOrders"].ToString().ToLower() == "true")
                        includeChildShopOrders = true;
                    else if (HttpContext.Current.Request.QueryString["includeChildShopOrders"].ToString().ToLower() == "false")
                        includeChildShopOrders = false;
                }


                DateTime? orderPlacedFromDate = null;
                if (HttpContext.Current.Request.QueryString["orderPlacedFromDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["orderPlacedFromDate"].ToString(),
                out DateTime fromDate))
                {
                    orderPlacedFromDate = fromDate.Date;
                }

                DateTime? orderPlacedToDate = null;
                if (HttpContext.Current.Request.QueryString["orderPlacedToDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["orderPlacedToDate"].ToString(),
                        out DateTime toDate))
                {
                    orderPlacedToDate = toDate.Date.AddDays(1).AddSeconds(-1);
                }

                int? orderID = null;
                if (HttpContext.Current.Request.QueryString["orderID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["orderID"].ToString(),
                out int oid))
                {
                    orderID = oid;
                }


                // The date bounds were built as in the profit actions, from 00:00 of the start day
                // to 23:59:59 of the end day.
                List<Order> orders = new DataLayer.Orders().GetOrderSummary(languageCode, customerID, includeChildShopOrders, orderPlacedFromDate, orderPlacedToDate, orderID);

                return orders;
            }
            catch (Exception)
            {
                // Any exception from parsing or the data layer becomes a 400 with a fixed message.
                // The exception's detail is neither returned nor logged here.
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Error getting list of order summary."));
            }
        }

        /// <summary>
        /// Get ordersDetail.
        /// </summary>
        /// <returns>
        /// Table of order details
        /// </returns>
        [HttpGet]
        [Route("api/{language_id}/orderdetails")]
        public DataTable GetOrderDetails()
        {
            try
            {
                string languageCode = RequestContext.RouteData.Values["language_id"] as string;

                // customerID required parameter
                int? customerID = null;
                // customerID is mandatory here. A missing or non-numeric value ends the request
                // with a 400 before any data access.
                if (HttpContext.Current.Request.QueryString["customerID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["customerID"].ToString(),
                        out int cid))
                {
                    customerID = cid;
                }
                else
                {
                    throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "customerID field is required."));
                }

                int? orderID = null;
                // HttpRequest.QueryString lookups ignore key case, so "orderID" matches this key
                // as well. A missing or non-numeric value is rejected with a 400.
                if (HttpContext.Current.Request.QueryString["OrderID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["OrderID"].ToString(),
                            out int odID))
                {
                    orderID = odID;
                }
                else
                {
                    throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "customerID field is required."));
                }

                DateTime? orderPlacedFromDate = null;
                if (HttpContext.Current.Request.QueryString["orderPlacedFromDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["orderPlacedFromDate"].ToString(),
                out DateTime fromDate))
                {
                    orderPlacedFromDate = fromDate.Date;
                }

                DateTime? orderPlacedToDate = null;
                if (HttpContext.Current.Request.QueryString["orderPlacedToDate"] != null && DateTime.TryParse(HttpContext.Current.Request.QueryString["orderPlacedToDate"].ToString(),
                        out DateTime toDate))
                {
                    orderPlacedToDate = toDate.Date.AddDays(1).AddSeconds(-1);
                }

                // This empty table is replaced by the data-layer result on the next step.
                DataTable orderDetails = new DataTable();

                orderDetails = new DataLayer.Orders().GetOrderDetails(languageCode, customerID, orderID, orderPlacedFromDate, orderPlacedToDate);

                return orderDetails;

            }
            catch (HttpResponseException)
            {
                // Rethrowing keeps the 400 responses thrown above intact; without this clause, the
                // general catch below would turn them into 500s.
                throw;
            }
            catch (Exception)
            {
                // Any other failure becomes a 500 with fixed content and a fixed reason phrase,
                // and no exception detail is included.
                HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.InternalServerError);
                response.Content = new StringContent("Error getting order details: ");
                response.ReasonPhrase = "Error getting order details";
                throw new HttpResponseException(response);
            }
        }

        
        /// <summary>
        /// Place order from shopping cart.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/orders/placeorderfromshoppingcart")]
        public async Task<OrderPayment> PlaceOrderFromShoppingCartAsync(PlaceOrderRequest orderReq)
        {
            // Awaits PlaceOrdersFromCart and returns the OrderPayment it produces for the posted
            // request.
            return await this.PlaceOrdersFromCart(orderReq);
        }

        /// <summary>
        /// Post order submit to fulfillment.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/orders/OrderSubmitedToFulFillment")]
        public string OrderSubmitedToFulFillment(int orderID)
        {
            // Status is the return value. It stays empty if an exception occurs before its first
            // assignment, for example while building paths or fetching the rows.
            string Status = string.Empty;
            int TrackFileStatus = 0;
            string LogPath = string.Empty;
            string LogURLShort = string.Empty;
            string LogFileShort = string.Empty;
            string LogFilePath = string.Empty;
            string LogURL = string.Empty;
            DataTable theOrderItems = new DataTable();

            try
            {
                // Builds the file name from the order ID: order 42 gives LogPath plus "42.csv" on
                // disk and LogURLShort plus "42.csv" as the URL. The URL part reuses the backslash
                // separator.
                LogPath = FilesPhysicalPath + "loyalityexcel\\";
                LogURLShort = FilesURL40 + "loyalityexcel\\";
                LogFileShort = orderID + ".csv";

                LogFilePath = LogPath + LogFileShort;
                LogURL = LogURLShort + LogFileShort;

                theOrderItems = new DataLayer.Orders().GetOrderDetailsFulFillment(orderID);

                // This status is provisional. When rows exist, it is replaced by True or False
                // after the tracking step. An exception before that point leaves Success as the
                // return value.
                if (theOrderItems.Rows.Count > 0)
                {
                    Status = "Success";
                }
                else
                {
                    Status = "Failure";
                }

                // The comparison with "True" is exact and case-sensitive, so "true" skips the
                // loyalty push.
                if (VocuherEnableFlag == "True")
                {
                    CategoriesController loyalityProps = new CategoriesController();
                    loyalityProps.PushOrderDetails(orderID);
                }

                HttpContext.Current.Response.ContentType = "text/csv";
                HttpContext.Current.Response.ClearContent();
                // Sets the content type and headers on the current HTTP response. The attachment
                // filename is the full physical path, LogFilePath.
                HttpContext.Current.Response.AppendHeader("Content-Disposition", "attachment; filename=" + LogFilePath);

                StringBuilder sb = new StringBuilder();

                // Writes the header row: every column name is followed by a comma, so each CSV
                // line ends with a trailing comma.
                foreach (DataColumn column in theOrderItems.Columns)
                {
                    sb.Append(column.ColumnName + ",");

                }
                sb.Append("\r\n");
                foreach (DataRow row in theOrderItems.Rows)
                {
                    for (int k = 0; k < theOrderItems.Columns.Count; k++)
                    {
                        // Commas inside values are replaced by semicolons so they do not split
                        // fields, and values are not quoted. For example, "a,b" becomes "a;b".
                        sb.Append(row[k].ToString().Replace(",", ";") + ",");
                    }
                    sb.Append("\r\n");
                }
                // The file is written even when there are no rows, in which case it holds only the
                // header line. An existing file for the same order ID is overwritten.
                File.WriteAllText(LogFilePath, sb.ToString());

                TrackUploadRequest objTrackUploadRequest = new TrackUploadRequest();

                if (theOrderItems.Rows.Count > 0)
                {
                    Status = "True";

                    // Needs ProgramName and UserID columns in the first row. An empty or
                    // non-numeric UserID makes Convert.ToInt32 throw, and the outer catch logs it,
                    // leaving Status as "True".
                    objTrackUploadRequest.CompanyName = theOrderItems.Rows[0]["ProgramName"].ToString();
                    objTrackUploadRequest.UserName = theOrderItems.Rows[0]["ProgramName"].ToString();
                    objTrackUploadRequest.UserID = Convert.ToInt32(theOrderItems.Rows[0]["UserID"].ToString());
                    objTrackUploadRequest.FileName = LogFileShort.ToString();
                    objTrackUploadRequest.Filepath = LogURL.ToString();

                    // GetTrackUploadFile returns 100 when its data-layer call completes, which
                    // gives "True"; any other value gives "False".
                    TrackFileStatus = GetTrackUploadFile(objTrackUploadRequest);

                    if (TrackFileStatus == 100)
                    {
                        Status = "True";
                    }
                    else
                    {
                        Status = "False";
                    }

                }

            }
            catch (Exception ex)
            {
                // Every exception is logged with the order ID and swallowed, so the caller
                // receives whatever Status was last assigned.
                CommonUtils.Log4NetWriteRequestLog("GET", "OrderSubmitedToFulFillment : " + orderID + ". Error: " + ex, "", null, log4net.Core.Level.Error);
            }

            return Status;
        }

        /// <summary>
        /// TO update Track Upload file process
        /// </summary>
        /// <param name="ObjTrackUploadRequest"></param>
        /// <returns></returns>
        public int GetTrackUploadFile(TrackUploadRequest ObjTrackUploadRequest)
        {
            DataSet uploadDetails = new DataSet();
            int uploadStatus = 0;
            try
            {
                // The returned DataSet is not inspected: 100 is reported whenever
                // GetUploadFiledetails completes without throwing, and the initial 0 is returned
                // after a logged exception.
                uploadDetails = new DataLayer.Orders().GetUploadFiledetails(ObjTrackUploadRequest);
                uploadStatus = 100;
                return uploadStatus;

            }
            catch (Exception ex)
            {
                CommonUtils.Log4NetWriteException("GetTrackUploadFile Fetch Failed", ex, "RwdKRTLoyltyWebRequest");
                return uploadStatus;
            }
        }


        /// <summary>
        /// Copies only the listed properties into a new OrderItem. Members not listed, such as
        /// OrderItemID, keep their defaults in the copy.
        /// </summary>
        private OrderItem CloneOrderItem(OrderItem oi)
        {
            return new OrderItem
            {
                DeliveryDate = oi.DeliveryDate,
                ProductColorID = oi.ProductColorID,
                isExpressOrder = oi.isExpressOrder,
                isSampleWithoutLogo = oi.isSampleWithoutLogo,
                isSampleWithLogo = oi.isSampleWithLogo,
                Comment = oi.Comment,
                SuborderTransportationHandlingCostWithVAT = oi.SuborderTransportationHandlingCostWithVAT,
                ShoppingCartItemID = oi.ShoppingCartItemID,
                isTransportationFree = oi.isTransportationFree,
                TransportationServiceType = oi.TransportationServiceType,
                TransportationOrganisation = oi.TransportationOrganisation,
                TransportationOriginAddress = oi.TransportationOriginAddress,
                TransportationOriginCity = oi.TransportationOriginCity,
                TransportationOriginPostalCode = oi.TransportationOriginPostalCode,
                TransportationOriginCountry = oi.TransportationOriginCountry,
                TransportationOriginPhoneNumber = oi.TransportationOriginPhoneNumber,
                TransportationOriginPersonName = oi.TransportationOriginPersonName,
                TransportationOriginCompanyName = oi.TransportationOriginCompanyName,
                IsPickupatWarehouse = oi.IsPickupatWarehouse,
                ShippingMethod = oi.ShippingMethod,
                EstimatedArrivalDate = oi.EstimatedArrivalDate,
                ProductProperties = oi.ProductProperties,
                ProductAdditionalCosts = oi.ProductAdditionalCosts,
                ProductGovernmentalCosts = oi.ProductGovernmentalCosts,
                OrderLogos = oi.OrderLogos,
            };
        }

        /// <summary>
        /// Route PUT for authorization. PaymentTypeID defaults to 0 in the route template, and the
        /// method returns true only when the data layer reports status 1.
        /// </summary>
        [HttpPut]
        [Route("api/{language_id}/orders/{order_id}/{PaymentTypeID:int=0}")]
        public bool AuthorizeOrder(int order_id, ePay ePay, int? PaymentTypeID = null)
        {
            // A route default of 0, an explicit 0 and null all become null before they reach
            // authorizeOrder.
            if (PaymentTypeID.GetValueOrDefault() == 0)
            {
                PaymentTypeID = null;
            }

            CommonUtils.Log4NetWriteRequestLog("POST", "AuthorizeOrder-Start : " + order_id, "", null, "LinkNetworkAPIRequestProcess");
            // Status 2 is rejected with a 400 about the payment type. Status 1 runs the follow-up
            // steps below. Any other value is logged as a failure and yields false.
            var status = new DataLayer.Orders().authorizeOrder(order_id, ePay, PaymentTypeID);

            if(status == 2)
            {
                CommonUtils.Log4NetWriteRequestLog("PUT", "AuthorizeOrder-Failed : " + order_id, "", null, "LinkNetworkAPIRequestProcess");
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "To authorize the order, change the payment type to invoice/ payment in advance."));
            }

            string languageCode = RequestContext.RouteData.Values["language_id"].ToString();

            if (status == 1)
            {
                try
                {
                    // If the first lookup finds nothing, the order is fetched again with extra
                    // flags. The order is treated as missing when that second fetch is null or its
                    // OrderStatusID is 2.
                    Order order = new DataLayer.Orders().getOrder(order_id, languageCode);
                    if (order == null)
                    {
                        order = new DataLayer.Orders().getOrder(order_id, languageCode, false, false, true);
                        if (order == null) throw new Exception("Order not Exist.");
                        if (order.OrderStatusID == 2)
                        {
                            throw new Exception("Order not Exist.");
                        }
                    }
                    // For PaymentTypeID 3 with an active budget, the order is reloaded with "en"
                    // and other flags. The budget is then reduced by that reload's
                    // OrderCurrentAmountWithVAT.
                    if (order.PaymentTypeID == 3 && order.UserActiveBudgetID != null)
                    {
                        var theOrder = new DataLayer.Orders().getOrder(order_id, "en", false, true);

                        new DataLayer.UserBudgets().ReduceUserBudget(order_id, theOrder.OrderCurrentAmountWithVAT);                       
                    }

                    try
                    {
                        SaveInvoiceData(order, "PROFORMA_INVOICE");
                        CommonUtils.Log4NetWriteRequestLog("POST", "SaveInvoiceData-Start : " + order_id, "", null, "LinkNetworkAPIRequestProcess");
                    }
                    catch
                    {
                      // A save failure is replaced by a generic exception, which the outer catch
                      // logs. That skips the item checks and stock alerts, but the order is
                      // already authorized and the method still returns true.
                      throw new Exception("Failed to save Invoice Details");
                    }
                    

                  
                    foreach (OrderItem oItem in order.OrderItems)
                    {
                        // isSampleOrderItem must have a value, because .Value throws on null. That
                        // exception is logged by the outer catch and ends the loop early.
                        if (oItem.isSampleOrderItem.Value == false && !oItem.isInternalStockProduct)
                        {
                            // A null or false DisablePriceDropNotification both run the price-drop
                            // check; only an explicit true skips it. A null UserID is passed as 0.
                            if (oItem.DisablePriceDropNotification == null || oItem.DisablePriceDropNotification != true)
                            {                                
                                GetPriceDropStatus(oItem.OrderItemID.Value, order.Email, order.UserID != null ? order.UserID.Value : 0, null);
                            }
                            GetMPQStatus(oItem.OrderItemID.Value);
                        }
                    }
                    // Stock alert errors have their own catch, so a mail failure is logged here
                    // and does not reach the outer handler.
                    try
                    {
                        var alert = new DataLayer.Products().GetStockAlertsByOrderID(order_id);
                        var x = autoGeneratedController.SendStockAlertsMail(order_id, languageCode, alert);
                    }
                    catch
                    {
                        CommonUtils.Log4NetWriteRequestLog("POST", "Error - Stock alerts email. OrderID: " + order_id, "", null, log4net.Core.Level.Error);
                    }
                }
                catch (Exception ex)
                {
                    
                    // Logs the inner exception's message when present, otherwise the exception's
                    // own message, together with the stack trace. Nothing is rethrown, so a status
                    // 1 still returns true.
                    CommonUtils.Log4NetWriteRequestLog("POST", "AuthorizeOrder- : catch " + order_id, (ex.InnerException == null ? ex.Message : ex.InnerException.Message) + " " + ex.StackTrace, null, "LinkNetworkAPIRequestProcess");
                }
            }
            else
            {
                CommonUtils.Log4NetWriteRequestLog("PUT", "AuthorizeOrder-Failed : " + order_id, "", null, "LinkNetworkAPIRequestProcess");
            }
            // True only for status 1; other codes that reach this line return false.
            return status == 1;
        }
    }
}
