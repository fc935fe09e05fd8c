/*
 * Builds a courier waybill request for an order from database rows, posts it as JSON to a
 * configured endpoint, and hands the reply to the data layer for storage. PrepareBlueDartReq reads
 * the order's DataTable through the BlueDart data class. It takes shipment-level values from the
 * first row and one item detail from every row, then awaits WayBillGeneration, which maps that
 * flat request onto the nested Root/Request/Profile shape and sends it. On a successful reply, the
 * returned label bytes can be written to a PDF before BillWayResponse stores the result. Two
 * further actions query tracking by AWB number and service centres by pincode. All actions share
 * static credentials read from AppSettings and set process-wide ServicePointManager options.
 */
using DataLayer;
using Models;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using WebService.Utils;
  
namespace WebService.Controllers
{
    /// <summary>
    /// Web API controller whose actions call the courier's HTTP and service-reference endpoints.
    /// All credentials come from the static fields below, so every instance and request uses the
    /// same profile.
    /// </summary>
    public class BlueDartController : ApiController
    {
        private static readonly Random random = new Random();
        #region [Parameter]
            /// <summary>
            /// These static readonly fields are filled once, when the type is first used, from
            /// AppSettings keys of the same names. Calling ToString on a missing string key throws,
            /// and that stops the controller type from initializing at all. The values are then
            /// reused unchanged by the waybill Profile and the location-finder UserProfile.
            /// </summary>
            private static readonly string Api_type = ConfigurationManager.AppSettings["Api_type"].ToString();
            private static readonly string Area = ConfigurationManager.AppSettings["Area"].ToString();
            private static readonly string Customercode = ConfigurationManager.AppSettings["Customercode"].ToString();
            private static readonly string LicenceKey = ConfigurationManager.AppSettings["LicenceKey"].ToString();
            private static readonly string LoginID = ConfigurationManager.AppSettings["LoginID"].ToString();
            private static readonly string Version = ConfigurationManager.AppSettings["Version"].ToString();
            /// <summary>
            /// Absolute endpoint that WayBillGeneration posts the serialized request to.
            /// </summary>
            private static readonly string BlueDartAPI = ConfigurationManager.AppSettings["BlueDartAPI"].ToString();
            /// <summary>
            /// Prefix for tracking lookups; LocationTracking appends "=" and the AWB number, so
            /// this value has to end just before the query value.
            /// </summary>
            private static readonly string BlueDartTrackingAPI = ConfigurationManager.AppSettings["BlueDartTrackingAPI"].ToString();
            /// <summary>
            /// Convert.ToBoolean returns false for a missing (null) setting, so label PDFs are only
            /// written when the key is present and parses as true.
            /// </summary>
            private static readonly bool BlueDartBill = System.Convert.ToBoolean(ConfigurationManager.AppSettings["BlueDartBill"]);
            #endregion

            // Prepare BlueDart API Request
            [HttpGet]
            public async Task<bool> PrepareBlueDartReq(int? OrderID)
            {
                // The numbered suffixes "__1" to "__4", written under the same tag here and in
                // WayBillGeneration, trace how far an order got. For OrderID 42 the entries read
                // "42__1", "42__2" and so on; a null OrderID concatenates as an empty string,
                // giving just "__1".
                CommonUtils.WriteLogFile("PrepareBlueDartReq" + "+", OrderID + "__1");
                // Reads HttpContext.Current, so this line needs a live ASP.NET request; calling
                // the method from a background thread with no context would throw before the try
                // block is reached.
                CommonUtils.Log4NetWriteRequestLog(HttpContext.Current.Request.HttpMethod, HttpContext.Current.Request.Path, HttpContext.Current.Request.Url.ToString(), "3", log4net.Core.Level.Error);
                // Res starts false and only becomes true through the awaited WayBillGeneration
                // result, so every early exit or swallowed exception yields false.
                DataTable dt = new DataTable();
                bool Res = false;
                WayBillGenerationRequest WayBillGenerationRequest = new WayBillGenerationRequest(); 

            try
            {
                // The table holds one row per item, with shipment-level columns repeated; the code
                // below reads the shipment fields from row 0 and the item fields from each row.
                dt = new BlueDart().GetBlueDartReq(OrderID);
                CommonUtils.WriteLogFile("PrepareBlueDartReq" + "+", OrderID + "__2");
                // Only null is checked. A table with zero rows makes dt.Rows[0] throw
                // IndexOutOfRangeException, which the catch below swallows, so the method returns
                // false without calling the courier.
                if (dt != null)
                {
                    CommonUtils.WriteLogFile("PrepareBlueDartReq" + "+", OrderID + "__3");
                    // For string fields, ToString on a DBNull cell gives an empty string, so a
                    // null address column is sent as "" rather than failing.
                    WayBillGenerationRequest.ConsigneeAddress1 = dt.Rows[0]["ConsigneeAddress1"].ToString();
                    WayBillGenerationRequest.ConsigneeAddress2 = dt.Rows[0]["ConsigneeAddress2"].ToString();
                    WayBillGenerationRequest.ConsigneeAddress3 = dt.Rows[0]["ConsigneeAddress3"].ToString();
                    WayBillGenerationRequest.ConsigneeEmailID = dt.Rows[0]["ConsigneeEmailID"].ToString();
                    WayBillGenerationRequest.ConsigneeMobile = dt.Rows[0]["ConsigneeMobile"].ToString();
                    WayBillGenerationRequest.ConsigneeName = dt.Rows[0]["ConsigneeName"].ToString();
                    WayBillGenerationRequest.ConsigneePincode = dt.Rows[0]["ConsigneePincode"].ToString();
                    WayBillGenerationRequest.ReturnAddress1 = dt.Rows[0]["ReturnAddress1"].ToString();
                    WayBillGenerationRequest.ReturnAddress2 = dt.Rows[0]["ReturnAddress2"].ToString();
                    WayBillGenerationRequest.ReturnAddress3 = dt.Rows[0]["ReturnAddress3"].ToString();
                    WayBillGenerationRequest.ReturnContact = dt.Rows[0]["ReturnContact"].ToString();
                    WayBillGenerationRequest.ReturnMobile = dt.Rows[0]["ReturnMobile"].ToString();
                    WayBillGenerationRequest.ReturnPincode = dt.Rows[0]["ReturnPincode"].ToString();
                    WayBillGenerationRequest.ReturnEmailID = dt.Rows[0]["ReturnEmailID"].ToString();
                    WayBillGenerationRequest.ActualWeight = Convert.ToDouble(dt.Rows[0]["ActualWeight"]);
                    WayBillGenerationRequest.CessCharge = Convert.ToDouble(dt.Rows[0]["CessCharge"]);
                    // This amount goes through ToString first, so it is parsed as text with the
                    // current culture. An empty cell becomes "" and throws FormatException, while
                    // a value such as "150.75" parses to 150.75.
                    WayBillGenerationRequest.CollectableAmount = Convert.ToDouble(dt.Rows[0]["CollectableAmount"].ToString());
                    WayBillGenerationRequest.CommodityDetail1 = dt.Rows[0]["CommodityDetail1"].ToString();
                    WayBillGenerationRequest.CommodityDetail2 = dt.Rows[0]["CommodityDetail2"].ToString();
                    WayBillGenerationRequest.CommodityDetail3 = dt.Rows[0]["CommodityDetail3"].ToString();
                    WayBillGenerationRequest.CreditReferenceNo = dt.Rows[0]["CreditReferenceNo"].ToString();
                    WayBillGenerationRequest.Breadth = Convert.ToDouble(dt.Rows[0]["Breadth"]);
                    // Count, Height and Length are converted to Int32 while Breadth stays double.
                    // If the column holds a fractional number, Convert.ToInt32 rounds to the
                    // nearest integer with ties to even, so 12.5 becomes 12 and 13.5 becomes 14.
                    WayBillGenerationRequest.Count = Convert.ToInt32(dt.Rows[0]["Count"]);
                    WayBillGenerationRequest.Height = Convert.ToInt32(dt.Rows[0]["Height"]);
                    WayBillGenerationRequest.Length = Convert.ToInt32(dt.Rows[0]["Length"]);
                    WayBillGenerationRequest.FreightCharge = Convert.ToDouble(dt.Rows[0]["FreightCharge"]);
                    WayBillGenerationRequest.InsuranceAmount = Convert.ToDouble(dt.Rows[0]["InsuranceAmount"]);
                    WayBillGenerationRequest.InsurenceCharge = Convert.ToDouble(dt.Rows[0]["InsurenceCharge"]);
                    // Convert.ToBoolean accepts a bit column directly. For numeric values it
                    // treats any non-zero as true, and for strings it accepts only "True"/"False"
                    // (case-insensitive); other text throws FormatException.
                    WayBillGenerationRequest.IsCargoShipment = Convert.ToBoolean(dt.Rows[0]["IsCargoShipment"]);
                    WayBillGenerationRequest.IsCommercialShipment = Convert.ToBoolean(dt.Rows[0]["IsCommercialShipment"]);
                    WayBillGenerationRequest.IsDedicatedDeliveryNetwork = Convert.ToBoolean(dt.Rows[0]["IsDedicatedDeliveryNetwork"]);
                    WayBillGenerationRequest.IsDutyTaxPaidByShipper = Convert.ToBoolean(dt.Rows[0]["IsDutyTaxPaidByShipper"]);
                    WayBillGenerationRequest.IsEcomUser = Convert.ToBoolean(dt.Rows[0]["IsEcomUser"]);
                    WayBillGenerationRequest.IsForcePickup = Convert.ToBoolean(dt.Rows[0]["IsForcePickup"]);
                    WayBillGenerationRequest.IsIntlEcomCSBUser = Convert.ToBoolean(dt.Rows[0]["IsIntlEcomCSBUser"]);
                    WayBillGenerationRequest.IsPartialPickup = Convert.ToBoolean(dt.Rows[0]["IsPartialPickup"]);
                    WayBillGenerationRequest.IsReversePickup = Convert.ToBoolean(dt.Rows[0]["IsReversePickup"]);
                    WayBillGenerationRequest.ItemCount = Convert.ToInt32(dt.Rows[0]["ItemCount"]);
                    WayBillGenerationRequest.NFEIFlag = Convert.ToBoolean(dt.Rows[0]["NFEIFlag"]);
                    WayBillGenerationRequest.PDFOutputNotRequired = Convert.ToBoolean(dt.Rows[0]["PDFOutputNotRequired"]);
                    // Pickup date and time are passed on as the text the database returns, so
                    // their format is whatever the query produces; nothing here reformats them.
                    WayBillGenerationRequest.PickupDate = dt.Rows[0]["PickupDate"].ToString();
                    WayBillGenerationRequest.PickupTime = dt.Rows[0]["PickupTime"].ToString();
                    WayBillGenerationRequest.PieceCount = Convert.ToInt32(dt.Rows[0]["PieceCount"]);
                    WayBillGenerationRequest.ProductCode = dt.Rows[0]["ProductCode"].ToString();
                    WayBillGenerationRequest.ProductType = Convert.ToInt32(dt.Rows[0]["ProductType"]);
                    WayBillGenerationRequest.RegisterPickup = Convert.ToBoolean(dt.Rows[0]["RegisterPickup"]);
                    WayBillGenerationRequest.ReverseCharge = Convert.ToDouble(dt.Rows[0]["ReverseCharge"]);
                    WayBillGenerationRequest.SubProductCode = dt.Rows[0]["SubProductCode"].ToString();
                    WayBillGenerationRequest.TotalCashPaytoCustomer = Convert.ToDouble(dt.Rows[0]["TotalCashPaytoCustomer"]);
                    WayBillGenerationRequest.Total_IGST_Paid = Convert.ToDouble(dt.Rows[0]["Total_IGST_Paid"]);
                    WayBillGenerationRequest.Discount = Convert.ToDouble(dt.Rows[0]["Discount"]);
                    WayBillGenerationRequest.IGSTRate = Convert.ToDouble(dt.Rows[0]["IGSTRate"]);
                    WayBillGenerationRequest.PerUnitRate = Convert.ToDouble(dt.Rows[0]["PerUnitRate"]);
                    WayBillGenerationRequest.PieceIGSTPercentage = Convert.ToDouble(dt.Rows[0]["PieceIGSTPercentage"]);
                    WayBillGenerationRequest.SubProduct3 = dt.Rows[0]["SubProduct3"].ToString();
                    WayBillGenerationRequest.SubProduct4 = dt.Rows[0]["SubProduct4"].ToString();
                    WayBillGenerationRequest.Weight = Convert.ToDouble(dt.Rows[0]["Weight"]);
                    WayBillGenerationRequest.noOfDCGiven = Convert.ToDouble(dt.Rows[0]["noOfDCGiven"]);
                    WayBillGenerationRequest.CustomerAddress1 = dt.Rows[0]["CustomerAddress1"].ToString();
                    WayBillGenerationRequest.CustomerAddress2 = dt.Rows[0]["CustomerAddress2"].ToString();
                    WayBillGenerationRequest.CustomerAddress3 = dt.Rows[0]["CustomerAddress3"].ToString();
                    WayBillGenerationRequest.CustomerCode = dt.Rows[0]["CustomerCode"].ToString();
                    WayBillGenerationRequest.CustomerEmailID = dt.Rows[0]["CustomerEmailID"].ToString();
                    WayBillGenerationRequest.CustomerMobile = dt.Rows[0]["CustomerMobile"].ToString();
                    WayBillGenerationRequest.CustomerName = dt.Rows[0]["CustomerName"].ToString();
                    WayBillGenerationRequest.CustomerPincode = dt.Rows[0]["CustomerPincode"].ToString();
                    WayBillGenerationRequest.IsToPayCustomer = Convert.ToBoolean(dt.Rows[0]["IsToPayCustomer"]);
                    WayBillGenerationRequest.OriginArea = dt.Rows[0]["OriginArea"].ToString();
                    WayBillGenerationRequest.Sender = dt.Rows[0]["Sender"].ToString();
                    WayBillGenerationRequest.VendorCode = dt.Rows[0]["VendorCode"].ToString();
                    // The loop covers every row, including row 0, so the first row supplies both
                    // the shipment fields above and the first item.
                    int rowCount = dt.Rows.Count;
                    double DeclareValue = 0;
                    // Items are built directly in the request model's own Itemdtl type, so the
                    // list can be placed into the outgoing payload without further mapping.
                    System.Collections.Generic.List <BlueDartWayBillRequest.Itemdtl> itemDetails = new System.Collections.Generic.List<BlueDartWayBillRequest.Itemdtl>();
                    for (int i = 0; i < rowCount; i++)
                    {
                        BlueDartWayBillRequest.Itemdtl itemDetail = new BlueDartWayBillRequest.Itemdtl();
                        // Each row's item values use the same conversion rules as above:
                        // Convert.ToString maps DBNull to an empty string, while the double and
                        // Int32 conversions throw on DBNull.
                        itemDetail.CGSTAmount = Convert.ToDouble(dt.Rows[i]["CGSTAmount"]);
                        itemDetail.IGSTAmount = Convert.ToDouble(dt.Rows[i]["IGSTAmount"]);
                        itemDetail.HSCode = Convert.ToString(dt.Rows[i]["HSCode"]);
                        itemDetail.InvoiceNumber = Convert.ToString(dt.Rows[i]["InvoiceNumber"]);
                        itemDetail.ItemID = dt.Rows[i]["ItemID"].ToString();
                        itemDetail.ItemName = dt.Rows[i]["ItemName"].ToString();
                        itemDetail.ItemValue = Convert.ToDouble(dt.Rows[i]["ItemValue"]);
                        itemDetail.Itemquantity = Convert.ToInt32(dt.Rows[i]["Itemquantity"]);
                        itemDetail.PlaceofSupply = Convert.ToString(dt.Rows[i]["PlaceofSupply"]);
                        itemDetail.ProductDesc1 = Convert.ToString(dt.Rows[i]["ProductDesc1"]);
                        itemDetail.ProductDesc2 = Convert.ToString(dt.Rows[i]["ProductDesc2"]);
                        itemDetail.ReturnReason = Convert.ToString(dt.Rows[i]["ReturnReason"]);
                        itemDetail.SGSTAmount = Convert.ToDouble(dt.Rows[i]["SGSTAmount"]);
                        itemDetail.SKUNumber = Convert.ToString(dt.Rows[i]["SKUNumber"]);
                        itemDetail.SellerGSTNNumber = Convert.ToString(dt.Rows[i]["SellerGSTNNumber"]);
                        itemDetail.SellerName = Convert.ToString(dt.Rows[i]["SellerName"]);
                        itemDetail.SubProduct1 = dt.Rows[i]["SubProduct1"].ToString();
                        itemDetail.SubProduct2 = dt.Rows[i]["SubProduct2"].ToString();
                        itemDetail.TaxableAmount = Convert.ToDouble(dt.Rows[i]["TaxableAmount"]);
                        itemDetail.TotalValue = Convert.ToDouble(dt.Rows[i]["TotalValue"]);
                        itemDetail.cessAmount = Convert.ToDouble(dt.Rows[i]["cessAmount"]);
                        itemDetail.countryOfOrigin = dt.Rows[i]["countryOfOrigin"].ToString();
                        itemDetail.docType = dt.Rows[i]["docType"].ToString();
                        itemDetail.subSupplyType = Convert.ToInt32(dt.Rows[i]["subSupplyType"]);
                        itemDetail.supplyType = dt.Rows[i]["supplyType"].ToString();
                        // Items keep the table's row order, which is the order they appear in the
                        // serialized JSON.
                        itemDetails.Add(itemDetail);
                        // The declared value is summed across rows instead of taken from row 0.
                        // For example, rows with 250.0 and 100.5 give a DeclaredValue of 350.5. A
                        // DBNull in any row throws and aborts the request.
                        DeclareValue = DeclareValue + Convert.ToDouble(dt.Rows[i]["DeclaredValue"]);
                    }
                    // Set only after the loop so that the request carries the full total.
                    WayBillGenerationRequest.DeclaredValue = DeclareValue;
                    WayBillGenerationRequest.itemdtl = itemDetails;
                    // Passing OrderID lets WayBillGeneration log under the same order and name the
                    // label file after it; its boolean becomes this method's result.
                    Res = await WayBillGeneration(WayBillGenerationRequest, OrderID);
                }
            }
            catch (Exception ex)
            {
            }
            // False when the table is null or empty, when any conversion or call throws, or when
            // WayBillGeneration reports failure.
            return Res;
        }

        //Generate WayBillGeneration

        [Route("api/{language_id}/BlueDart/WayBillGeneration")]
        [HttpPost]
        public async Task<bool> WayBillGeneration(WayBillGenerationRequest WayBillGenerationRequest, int? OrderId)
        {
            // The method can be reached both as a POST action and as a direct call from
            // PrepareBlueDartReq; in both cases it returns true only once a reply with an AWB
            // number and no error flags has been received.
            bool res = false;
            // Uses the PrepareBlueDartReq tag with suffix "__4" so that, in the log, this step
            // lines up with that method's "__1" to "__3" entries for the same order.
            CommonUtils.WriteLogFile("PrepareBlueDartReq" + "+", OrderId + "__4");
            try
            {
                    // ServicePointManager settings are global to the AppDomain, so this callback
                    // applies to every outgoing HTTPS call in the process, not just this one. It
                    // accepts a certificate only when there are no SSL policy errors.
                    ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                    {
                        return sslPolicyErrors == SslPolicyErrors.None;
                    };
                    // Assigning instead of OR-ing restricts the whole process to TLS 1.2 from this
                    // point on.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    // Every nested object is created before the field copies below, because those
                    // assignments go through Request.Consignee, Request.Services and the others;
                    // leaving any of them out causes a NullReferenceException that the outer catch
                    // turns into false.
                    BlueDartWayBillRequest.Root ObjWayBillGenerationRoot = new BlueDartWayBillRequest.Root();
                    ObjWayBillGenerationRoot.Request = new BlueDartWayBillRequest.Request();
                    ObjWayBillGenerationRoot.Profile = new BlueDartWayBillRequest.Profile();
                    ObjWayBillGenerationRoot.Request.Services = new BlueDartWayBillRequest.Services();
                    ObjWayBillGenerationRoot.Request.Shipper = new BlueDartWayBillRequest.Shipper();
                    ObjWayBillGenerationRoot.Request.Services.Commodity = new BlueDartWayBillRequest.Commodity();
                    ObjWayBillGenerationRoot.Request.Services.itemdtl = new System.Collections.Generic.List<BlueDartWayBillRequest.Itemdtl>();
                    ObjWayBillGenerationRoot.Request.Services.Dimensions = new System.Collections.Generic.List<BlueDartWayBillRequest.Dimension>();
                    ObjWayBillGenerationRoot.Request.Consignee = new BlueDartWayBillRequest.Consignee();
                    ObjWayBillGenerationRoot.Request.Returnadds = new BlueDartWayBillRequest.Returnadds();
                    // Exactly one Dimension entry is added, which is what makes Dimensions[0]
                    // valid further down; all package dimensions are sent in this single entry.
                    ObjWayBillGenerationRoot.Request.Services.Dimensions.Add(new BlueDartWayBillRequest.Dimension());
                    // The item list built by the caller is placed into Services as is, replacing
                    // the empty list created just above.
                    ObjWayBillGenerationRoot.Request.Services.itemdtl = WayBillGenerationRequest.itemdtl;
                    // Many properties copied here, such as AvailableDays and AvailableTiming, are
                    // never filled by PrepareBlueDartReq. On that path they carry whatever
                    // WayBillGenerationRequest initializes them to, while a direct POST can supply
                    // them.
                    ObjWayBillGenerationRoot.Request.Consignee.AvailableDays = WayBillGenerationRequest.AvailableDays;              //Optional 
                    ObjWayBillGenerationRoot.Request.Consignee.AvailableTiming = WayBillGenerationRequest.AvailableTiming;            //Optional 
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeAddress1 = WayBillGenerationRequest.ConsigneeAddress1; // Mandatory
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeAddress2 = WayBillGenerationRequest.ConsigneeAddress2; // Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeAddress3 = WayBillGenerationRequest.ConsigneeAddress3; // Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeAddressType = WayBillGenerationRequest.ConsigneeAddressType;  //Optional 
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeAddressinfo = WayBillGenerationRequest.ConsigneeAddressinfo;     //Optional 
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeAttention = WayBillGenerationRequest.ConsigneeAttention;        //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeBusinessPartyTypeCode = WayBillGenerationRequest.ConsigneeBusinessPartyTypeCode; //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeCityName = WayBillGenerationRequest.ConsigneeCityName;    //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeCountryCode = WayBillGenerationRequest.ConsigneeCountryCode;    //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeEmailID = WayBillGenerationRequest.ConsigneeEmailID;    //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeFiscalID = WayBillGenerationRequest.ConsigneeFiscalID;  //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeFiscalIDType = WayBillGenerationRequest.ConsigneeFiscalIDType; //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeFullAddress = WayBillGenerationRequest.ConsigneeFullAddress;  //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeGSTNumber = WayBillGenerationRequest.ConsigneeGSTNumber; //Mandatory
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeID = WayBillGenerationRequest.ConsigneeID;  //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeIDType = WayBillGenerationRequest.ConsigneeIDType;   //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeLatitude = WayBillGenerationRequest.ConsigneeLatitude;   //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeLongitude = WayBillGenerationRequest.ConsigneeLongitude;    //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeMaskedContactNumber = WayBillGenerationRequest.ConsigneeMaskedContactNumber;    //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeMobile = WayBillGenerationRequest.ConsigneeMobile;    //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeName = WayBillGenerationRequest.ConsigneeName;
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneePincode = WayBillGenerationRequest.ConsigneePincode;
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeStateCode = WayBillGenerationRequest.ConsigneeStateCode;    
                    ObjWayBillGenerationRoot.Request.Consignee.ConsigneeTelephone = WayBillGenerationRequest.ConsigneeTelephone;    
                    ObjWayBillGenerationRoot.Request.Consignee.ConsingeeFederalTaxId = WayBillGenerationRequest.ConsingeeFederalTaxId; //Mandatory
                    ObjWayBillGenerationRoot.Request.Consignee.ConsingeeRegistrationNumber = WayBillGenerationRequest.ConsingeeRegistrationNumber;   //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsingeeRegistrationNumberIssuerCountryCode = WayBillGenerationRequest.ConsingeeRegistrationNumberIssuerCountryCode;   //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsingeeRegistrationNumberTypeCode = WayBillGenerationRequest.ConsingeeRegistrationNumberTypeCode;   //Optional
                    ObjWayBillGenerationRoot.Request.Consignee.ConsingeeStateTaxId = WayBillGenerationRequest.ConsingeeStateTaxId;   //Optional
                    // The return address block maps field for field from the flat request into
                    // Returnadds.
                    ObjWayBillGenerationRoot.Request.Returnadds.ManifestNumber = WayBillGenerationRequest.ManifestNumber;   //Optional
                    ObjWayBillGenerationRoot.Request.Returnadds.ReturnAddress1 = WayBillGenerationRequest.ReturnAddress1;
                    ObjWayBillGenerationRoot.Request.Returnadds.ReturnAddress2 = WayBillGenerationRequest.ReturnAddress2;
                    ObjWayBillGenerationRoot.Request.Returnadds.ReturnAddress3 = WayBillGenerationRequest.ReturnAddress3;
                    ObjWayBillGenerationRoot.Request.Returnadds.ReturnAddressinfo = WayBillGenerationRequest.ReturnAddressinfo;   //Optional
                    ObjWayBillGenerationRoot.Request.Returnadds.ReturnContact = WayBillGenerationRequest.ReturnContact;
                    ObjWayBillGenerationRoot.Request.Returnadds.ReturnEmailID = WayBillGenerationRequest.ReturnEmailID;
                    ObjWayBillGenerationRoot.Request.Returnadds.ReturnLatitude = WayBillGenerationRequest.ReturnLatitude;   //Optional
                    ObjWayBillGenerationRoot.Request.Returnadds.ReturnLongitude = WayBillGenerationRequest.ReturnLongitude; //Optional
                    ObjWayBillGenerationRoot.Request.Returnadds.ReturnMobile = WayBillGenerationRequest.ReturnMobile;
                    ObjWayBillGenerationRoot.Request.Returnadds.ReturnPincode = WayBillGenerationRequest.ReturnPincode;
                    ObjWayBillGenerationRoot.Request.Returnadds.ReturnTelephone = WayBillGenerationRequest.ReturnTelephone; //Optional
                    // Services takes both the shipment totals and the many optional export,
                    // billing and pickup fields; only those filled by PrepareBlueDartReq or by a
                    // direct caller carry real values.
                    ObjWayBillGenerationRoot.Request.Services.AWBNo = WayBillGenerationRequest.AWBNo; //Optional
                    ObjWayBillGenerationRoot.Request.Services.ActualWeight = WayBillGenerationRequest.ActualWeight;
                    ObjWayBillGenerationRoot.Request.Services.AdditionalDeclaration = WayBillGenerationRequest.AdditionalDeclaration;
                    ObjWayBillGenerationRoot.Request.Services.AuthorizedDealerCode = WayBillGenerationRequest.AuthorizedDealerCode;
                    ObjWayBillGenerationRoot.Request.Services.BankAccountNumber = WayBillGenerationRequest.BankAccountNumber;
                    ObjWayBillGenerationRoot.Request.Services.BillToAddressLine1 = WayBillGenerationRequest.BillToAddressLine1;
                    ObjWayBillGenerationRoot.Request.Services.BillToCity = WayBillGenerationRequest.BillToCity;
                    ObjWayBillGenerationRoot.Request.Services.BillToCompanyName = WayBillGenerationRequest.BillToCompanyName;
                    ObjWayBillGenerationRoot.Request.Services.BillToContactName = WayBillGenerationRequest.BillToContactName;
                    ObjWayBillGenerationRoot.Request.Services.BillToCountryCode = WayBillGenerationRequest.BillToCountryCode;
                    ObjWayBillGenerationRoot.Request.Services.BillToCountryName = WayBillGenerationRequest.BillToCountryName;
                    ObjWayBillGenerationRoot.Request.Services.BillToFederalTaxID = WayBillGenerationRequest.BillToFederalTaxID;
                    ObjWayBillGenerationRoot.Request.Services.BillToPhoneNumber = WayBillGenerationRequest.BillToPhoneNumber;
                    ObjWayBillGenerationRoot.Request.Services.BillToPostcode = WayBillGenerationRequest.BillToPostcode;
                    ObjWayBillGenerationRoot.Request.Services.BillToState = WayBillGenerationRequest.BillToState;
                    ObjWayBillGenerationRoot.Request.Services.BillToSuburb = WayBillGenerationRequest.BillToSuburb;
                    ObjWayBillGenerationRoot.Request.Services.BillingReference1 = WayBillGenerationRequest.BillingReference1;
                    ObjWayBillGenerationRoot.Request.Services.BillingReference2 = WayBillGenerationRequest.BillingReference2;
                    ObjWayBillGenerationRoot.Request.Services.CessCharge = WayBillGenerationRequest.CessCharge;  //Optional
                    ObjWayBillGenerationRoot.Request.Services.CollectableAmount = WayBillGenerationRequest.CollectableAmount;    //Optional
                    ObjWayBillGenerationRoot.Request.Services.Commodity.CommodityDetail1 = WayBillGenerationRequest.CommodityDetail1;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.Commodity.CommodityDetail2 = WayBillGenerationRequest.CommodityDetail2;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.Commodity.CommodityDetail3 = WayBillGenerationRequest.CommodityDetail3;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.CreditReferenceNo = WayBillGenerationRequest.CreditReferenceNo;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.CreditReferenceNo2 = WayBillGenerationRequest.CreditReferenceNo2;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.CreditReferenceNo3 = WayBillGenerationRequest.CreditReferenceNo3;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.CurrencyCode = WayBillGenerationRequest.CurrencyCode;   //Optional
                    // On the PrepareBlueDartReq path this is the sum of every row's DeclaredValue,
                    // not a single row's figure.
                    ObjWayBillGenerationRoot.Request.Services.DeclaredValue = WayBillGenerationRequest.DeclaredValue;
                    ObjWayBillGenerationRoot.Request.Services.DeliveryTimeSlot = WayBillGenerationRequest.DeliveryTimeSlot;    //Optional
                    // The four flat dimension fields go into the single Dimension entry added
                    // earlier.
                    ObjWayBillGenerationRoot.Request.Services.Dimensions[0].Breadth = WayBillGenerationRequest.Breadth;
                    ObjWayBillGenerationRoot.Request.Services.Dimensions[0].Count = WayBillGenerationRequest.Count;
                    ObjWayBillGenerationRoot.Request.Services.Dimensions[0].Height = WayBillGenerationRequest.Height;
                    ObjWayBillGenerationRoot.Request.Services.Dimensions[0].Length = WayBillGenerationRequest.Length;
                    ObjWayBillGenerationRoot.Request.Services.ECCN = WayBillGenerationRequest.ECCN;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.EsellerPlatformName = WayBillGenerationRequest.EsellerPlatformName;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExchangeWaybillNo = WayBillGenerationRequest.ExchangeWaybillNo;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExportImportCode = WayBillGenerationRequest.ExportImportCode;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExportReason = WayBillGenerationRequest.ExportReason;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterAddressLine1 = WayBillGenerationRequest.ExporterAddressLine1;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterAddressLine2 = WayBillGenerationRequest.ExporterAddressLine2;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterAddressLine3 = WayBillGenerationRequest.ExporterAddressLine3;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterBusinessPartyTypeCode = WayBillGenerationRequest.ExporterBusinessPartyTypeCode;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterCity = WayBillGenerationRequest.ExporterCity;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterCompanyName = WayBillGenerationRequest.ExporterCompanyName;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterCountryCode = WayBillGenerationRequest.ExporterCountryCode;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterCountryName = WayBillGenerationRequest.ExporterCountryName;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterDivision = WayBillGenerationRequest.ExporterDivision;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterDivisionCode = WayBillGenerationRequest.ExporterDivisionCode;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterEmail = WayBillGenerationRequest.ExporterEmail;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterFaxNumber = WayBillGenerationRequest.ExporterFaxNumber;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterMobilePhoneNumber = WayBillGenerationRequest.ExporterMobilePhoneNumber;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterPersonName = WayBillGenerationRequest.ExporterPersonName;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterPhoneNumber = WayBillGenerationRequest.ExporterPhoneNumber;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterPostalCode = WayBillGenerationRequest.ExporterPostalCode;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterRegistrationNumber = WayBillGenerationRequest.ExporterRegistrationNumber;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterRegistrationNumberIssuerCountryCode = WayBillGenerationRequest.ExporterRegistrationNumberIssuerCountryCode;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.ExporterRegistrationNumberTypeCode = WayBillGenerationRequest.ExporterRegistrationNumberTypeCode;
                    ObjWayBillGenerationRoot.Request.Services.ExporterSuiteDepartmentName = WayBillGenerationRequest.ExporterSuiteDepartmentName;
                    ObjWayBillGenerationRoot.Request.Services.FavouringName = WayBillGenerationRequest.FavouringName;
                    ObjWayBillGenerationRoot.Request.Services.ForwardAWBNo = WayBillGenerationRequest.ForwardAWBNo;
                    ObjWayBillGenerationRoot.Request.Services.ForwardLogisticCompName = WayBillGenerationRequest.ForwardLogisticCompName;
                    ObjWayBillGenerationRoot.Request.Services.FreightCharge = WayBillGenerationRequest.FreightCharge;    //Optional
                    ObjWayBillGenerationRoot.Request.Services.GovNongovType = WayBillGenerationRequest.GovNongovType;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.IncotermCode = WayBillGenerationRequest.IncotermCode;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.InsuranceAmount = WayBillGenerationRequest.InsuranceAmount;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.InsurancePaidBy = WayBillGenerationRequest.InsurancePaidBy;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.InsurenceCharge = WayBillGenerationRequest.InsurenceCharge;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.InvoiceNo = WayBillGenerationRequest.InvoiceNo;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.IsCargoShipment = WayBillGenerationRequest.IsCargoShipment;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.IsChequeDD = WayBillGenerationRequest.IsChequeDD;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.IsCommercialShipment = WayBillGenerationRequest.IsCommercialShipment;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.IsDedicatedDeliveryNetwork = WayBillGenerationRequest.IsDedicatedDeliveryNetwork;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.IsDutyTaxPaidByShipper = WayBillGenerationRequest.IsDutyTaxPaidByShipper;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.IsEcomUser = WayBillGenerationRequest.IsEcomUser;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.IsForcePickup = WayBillGenerationRequest.IsForcePickup;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.IsIntlEcomCSBUser = WayBillGenerationRequest.IsIntlEcomCSBUser;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.IsPartialPickup = WayBillGenerationRequest.IsPartialPickup;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.IsReversePickup = WayBillGenerationRequest.IsReversePickup;
                    ObjWayBillGenerationRoot.Request.Services.ItemCount = WayBillGenerationRequest.ItemCount;
                    ObjWayBillGenerationRoot.Request.Services.MarketplaceName = WayBillGenerationRequest.MarketplaceName;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.MarketplaceURL = WayBillGenerationRequest.MarketplaceURL; //Optional
                    ObjWayBillGenerationRoot.Request.Services.NFEIFlag = WayBillGenerationRequest.NFEIFlag;
                    ObjWayBillGenerationRoot.Request.Services.NotificationMessage = WayBillGenerationRequest.NotificationMessage; //Optional
                    ObjWayBillGenerationRoot.Request.Services.Officecutofftime = WayBillGenerationRequest.Officecutofftime;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.OrderURL = WayBillGenerationRequest.OrderURL; //Optional
                    ObjWayBillGenerationRoot.Request.Services.PDFOutputNotRequired = WayBillGenerationRequest.PDFOutputNotRequired; //Optional
                    ObjWayBillGenerationRoot.Request.Services.PackType = WayBillGenerationRequest.PackType; //Optional
                    ObjWayBillGenerationRoot.Request.Services.ParcelShopCode = WayBillGenerationRequest.ParcelShopCode;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.PayableAt = WayBillGenerationRequest.PayableAt; //Optional
                    ObjWayBillGenerationRoot.Request.Services.PayerGSTVAT = WayBillGenerationRequest.PayerGSTVAT; //Optional
                    ObjWayBillGenerationRoot.Request.Services.PickupDate = WayBillGenerationRequest.PickupDate;
                    ObjWayBillGenerationRoot.Request.Services.PickupMode = WayBillGenerationRequest.PickupMode; //Optional
                    ObjWayBillGenerationRoot.Request.Services.PickupTime = WayBillGenerationRequest.PickupTime;
                    ObjWayBillGenerationRoot.Request.Services.PickupType = WayBillGenerationRequest.PickupType; //Optional
                    ObjWayBillGenerationRoot.Request.Services.PieceCount = WayBillGenerationRequest.PieceCount;
                    ObjWayBillGenerationRoot.Request.Services.PreferredPickupTimeSlot = WayBillGenerationRequest.PreferredPickupTimeSlot; //Optional
                    ObjWayBillGenerationRoot.Request.Services.ProductCode = WayBillGenerationRequest.ProductCode;
                    ObjWayBillGenerationRoot.Request.Services.ProductFeature = WayBillGenerationRequest.ProductFeature; //Optional
                    ObjWayBillGenerationRoot.Request.Services.ProductType = WayBillGenerationRequest.ProductType;
                    ObjWayBillGenerationRoot.Request.Services.RegisterPickup = WayBillGenerationRequest.RegisterPickup;
                    ObjWayBillGenerationRoot.Request.Services.ReverseCharge = WayBillGenerationRequest.ReverseCharge;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.SignatureName = WayBillGenerationRequest.SignatureName;   //Optional
                    ObjWayBillGenerationRoot.Request.Services.SignatureTitle = WayBillGenerationRequest.SignatureTitle; //Optional
                    ObjWayBillGenerationRoot.Request.Services.SpecialInstruction = WayBillGenerationRequest.SpecialInstruction; //Optional
                    ObjWayBillGenerationRoot.Request.Services.SubProductCode = WayBillGenerationRequest.SubProductCode;
                    ObjWayBillGenerationRoot.Request.Services.SupplyOfIGST = WayBillGenerationRequest.SupplyOfIGST; //Optional
                    ObjWayBillGenerationRoot.Request.Services.SupplyOfwoIGST = WayBillGenerationRequest.SupplyOfwoIGST; //Optional
                    ObjWayBillGenerationRoot.Request.Services.TermsOfTrade = WayBillGenerationRequest.TermsOfTrade; //Optional
                    ObjWayBillGenerationRoot.Request.Services.TotalCashPaytoCustomer = WayBillGenerationRequest.TotalCashPaytoCustomer;
                    ObjWayBillGenerationRoot.Request.Services.Total_IGST_Paid = WayBillGenerationRequest.Total_IGST_Paid;
                    ObjWayBillGenerationRoot.Request.Services.itemImg = WayBillGenerationRequest.itemImg; //Optional
                    ObjWayBillGenerationRoot.Request.Services.noOfDCGiven = WayBillGenerationRequest.noOfDCGiven; //Optional
                    // The shipper block is filled from the Customer* fields of the flat request,
                    // so the customer columns read in PrepareBlueDartReq describe the sender.
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerAddress1 = WayBillGenerationRequest.CustomerAddress1;
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerAddress2 = WayBillGenerationRequest.CustomerAddress2;
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerAddress3 = WayBillGenerationRequest.CustomerAddress3;
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerAddressinfo = WayBillGenerationRequest.CustomerAddressinfo; //Optional
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerBusinessPartyTypeCode = WayBillGenerationRequest.CustomerBusinessPartyTypeCode; //Optional
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerCode = WayBillGenerationRequest.CustomerCode;
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerEmailID = WayBillGenerationRequest.CustomerEmailID;  //Optional
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerFiscalID = WayBillGenerationRequest.CustomerFiscalID;  //Optional
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerFiscalIDType = WayBillGenerationRequest.CustomerFiscalIDType;  //Optional
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerGSTNumber = WayBillGenerationRequest.CustomerGSTNumber; //Mandatory
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerLatitude = WayBillGenerationRequest.CustomerLatitude;    //Optional
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerLongitude = WayBillGenerationRequest.CustomerLongitude;  //Optional
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerMaskedContactNumber = WayBillGenerationRequest.CustomerMaskedContactNumber; //Optional
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerMobile = WayBillGenerationRequest.CustomerMobile;  //Optional
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerName = WayBillGenerationRequest.CustomerName;
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerPincode = WayBillGenerationRequest.CustomerPincode;
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerRegistrationNumber = WayBillGenerationRequest.CustomerRegistrationNumber; //Optional
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerRegistrationNumberIssuerCountryCode = WayBillGenerationRequest.CustomerRegistrationNumberIssuerCountryCode; //Optional
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerRegistrationNumberTypeCode = WayBillGenerationRequest.CustomerRegistrationNumberTypeCode;   //Optional
                    ObjWayBillGenerationRoot.Request.Shipper.CustomerTelephone = WayBillGenerationRequest.CustomerTelephone; //Optional
                    ObjWayBillGenerationRoot.Request.Shipper.IsToPayCustomer = WayBillGenerationRequest.IsToPayCustomer; //Optional
                    ObjWayBillGenerationRoot.Request.Shipper.OriginArea = WayBillGenerationRequest.OriginArea;   //Mandatory
                    ObjWayBillGenerationRoot.Request.Shipper.Sender = WayBillGenerationRequest.Sender;
                    ObjWayBillGenerationRoot.Request.Shipper.VendorCode = WayBillGenerationRequest.VendorCode;  //Mandatory
                    // The Profile carries the account credentials from the static configuration
                    // fields rather than from the incoming request, so a caller cannot change
                    // which account is used.
                    ObjWayBillGenerationRoot.Profile.Api_type = Api_type;
                    ObjWayBillGenerationRoot.Profile.Customercode = Customercode;
                    ObjWayBillGenerationRoot.Profile.IsAdmin = "";
                    ObjWayBillGenerationRoot.Profile.Area = Area;
                    ObjWayBillGenerationRoot.Profile.Version = Version;
                    ObjWayBillGenerationRoot.Profile.LicenceKey = LicenceKey;
                    ObjWayBillGenerationRoot.Profile.LoginID = LoginID;
                    // Newtonsoft includes null properties by default, so optional fields that were
                    // never set are still sent, as JSON nulls. Property names follow the Root
                    // model classes.
                    string jsondata = JsonConvert.SerializeObject(ObjWayBillGenerationRoot, Formatting.Indented);

                    // A new HttpClient and request message are built for each call, and the
                    // request goes to the configured BlueDartAPI URL.
                    HttpClient client = new HttpClient();
                    HttpRequestMessage sendrequest = new HttpRequestMessage(HttpMethod.Post, BlueDartAPI);
                    // A null encoding makes StringContent fall back to UTF-8, and the media type
                    // marks the body as application/json.
                    var content = new StringContent(jsondata, null, "application/json");
                    sendrequest.Content = content;
                    // Network failures and timeouts throw here and are caught by the outer catch,
                    // so res stays false.
                    var response = await client.SendAsync(sendrequest);
                    // The body is read before the status check so that, on success, the raw JSON
                    // can be passed to the data layer together with the parsed object.
                    string responseContent = await response.Content.ReadAsStringAsync();
                    // Only a 2xx status leads to parsing and storage; any other status returns
                    // false without saving anything.
                    if (response.IsSuccessStatusCode)
                    {
                        //Valid Response
                        WayBillResponse.Root waybillResult = JsonConvert.DeserializeObject<WayBillResponse.Root>(responseContent);
                        // The file path stays empty unless label saving is enabled, and
                        // BillWayResponse receives it either way.
                        string url = string.Empty;
                        // Success needs three things: a non-blank AWB number, IsError false and
                        // IsErrorInPU false. If the reply has no GenerateWayBillResult,
                        // dereferencing it throws, the outer catch runs, and BillWayResponse is
                        // never reached.
                        if (!String.IsNullOrWhiteSpace(waybillResult.GenerateWayBillResult.AWBNo) && !waybillResult.GenerateWayBillResult.IsError && !waybillResult.GenerateWayBillResult.IsErrorInPU)
                        {
                            // res is set before the label is saved, so a failure while writing the
                            // PDF does not change the returned result.
                            res = true;
                            if (BlueDartBill)                            //Download BlueDartBill
                            {
                                try
                                {
                                    // ToFileTimeUtc gives the current UTC time as a count of
                                    // 100-nanosecond intervals since 1601, which keeps names
                                    // distinct between calls. For order 42 the name is "42_"
                                    // followed by that number and ".pdf"; a null OrderId gives a
                                    // name starting with "_".
                                    string currentdate = DateTime.Now.ToFileTimeUtc() + ".pdf";
                                    // The FilesPhysicalPath40 setting is concatenated as is, so it
                                    // must end with a path separator, and the BlueDartBill folder
                                    // must already exist. Because url is assigned before the file
                                    // is opened, it is passed to BillWayResponse even when the
                                    // write below fails.
                                    url = ConfigurationManager.AppSettings["FilesPhysicalPath40"] + "BlueDartBill/" + OrderId.ToString() + "_" + currentdate;
                                    // FileMode.CreateNew throws IOException if the name already
                                    // exists and DirectoryNotFoundException if the folder is
                                    // missing; the inner catch logs either one without affecting
                                    // res.
                                    using (var stream = new FileStream(url, FileMode.CreateNew))
                                    {
                                        using (var writer = new BinaryWriter(stream))
                                        {
                                            // Writes the label bytes from the reply in one call; a
                                            // null AWBPrintContent throws here and is logged by
                                            // the inner catch.
                                            writer.Write(waybillResult.GenerateWayBillResult.AWBPrintContent, 0, waybillResult.GenerateWayBillResult.AWBPrintContent.Length);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Label-saving errors go to log4net with the order id and the
                                    // full exception text, while the waybill itself still counts
                                    // as generated.
                                    CommonUtils.Log4NetWriteRequestLog("GET", "BlueDart WayBill Generation : " + OrderId.ToString() + ". Error: " + ex, "", null, log4net.Core.Level.Error); 
                                }
                            }
                        }
                         // Called for every success-status reply that deserialized, including
                         // replies with IsError set, so failed generations are stored as well. If
                         // this call throws after res became true, the outer catch only prints the
                         // message and the method still returns true.
                         int? Result = new BlueDart().BillWayResponse(waybillResult, responseContent, url);
                    }
                    else
                    {
                        // Non-success statuses end here without parsing or storing the response
                        // body.
                        res = false;
                    }
            } 
            catch (Exception ex)
            {
                // Exceptions are only written to the console, so the caller sees a plain false (or
                // true, if it was already set) with no error detail.
                Console.WriteLine("Error: " + ex.Message);
            }
            return res;
        }
        #region [LocationTracking]
        [Route("api/{language_id}/BlueDart/LocationTracking")]
        [HttpGet]
        public async Task<string> LocationTracking(string AWBNumber)
        {
            // The caller receives a fixed message rather than the tracking data, and an empty
            // string when anything throws.
            string res = string.Empty;
            try
            {
                HttpClient client = new HttpClient();
                // The URI is the configured prefix, "=" and the AWB number joined without
                // escaping. A prefix ending in "?id" with AWB "123" gives "?id=123", and a null
                // AWB leaves the value empty. A malformed result throws UriFormatException, which
                // makes the method return an empty string.
                var request = new HttpRequestMessage
                {
                    Method = HttpMethod.Get,
                    RequestUri = new Uri(BlueDartTrackingAPI + "=" + AWBNumber),
                };
                request.Headers.Add("DHL-API-Key", "ABC123");

                // The using block disposes the response once the body has been read.
                using (var response = await client.SendAsync(request))
                {
                    // Any non-2xx status throws HttpRequestException here, which the bare catch
                    // below turns into an empty-string result.
                    response.EnsureSuccessStatusCode();
                    var body = await response.Content.ReadAsStringAsync();
                    // The tracking body is written only to the console; it is neither parsed nor
                    // returned.
                    Console.WriteLine(body);
                    if (response.IsSuccessStatusCode)
                    {
                        res = "Order tracked Successfully";
                    }
                    else
                    {
                        res = "Order tracking failed";
                    }
                }
            }
            catch
            {
            }
            // Empty string after any exception, otherwise the success message.
            return res;
        }
        #endregion

        // API Service to get Service Centre For a Particular Pincode
        #region[CallLocatorTrackingAPI]
        [Route("api/{language_id}/BlueDart/CallLocationFinderService")]
        [HttpPost]
        public string CallLocationFinderService(string pinCode)
        {
            string res = string.Empty;
            try
            {
                // Sets the same process-wide certificate check and TLS 1.2 restriction as
                // WayBillGeneration, because this call can run before any waybill request has
                // configured them.
                ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                {
                    return sslPolicyErrors == SslPolicyErrors.None;
                };
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                // Call the Location Finder Service passing mandatory pinCode
                WebService.LocationFinder.ServiceFinderQueryClient ObjClient = new WebService.LocationFinder.ServiceFinderQueryClient();
                WebService.LocationFinder.UserProfile ObjUserProfile = new WebService.LocationFinder.UserProfile();

                // The UserProfile receives the same static credentials as the waybill Profile, so
                // both services authenticate as one account.
                ObjUserProfile.Api_type = Api_type;
                ObjUserProfile.Area = Area;
                ObjUserProfile.Customercode = Customercode;
                ObjUserProfile.LicenceKey = LicenceKey;
                ObjUserProfile.LoginID = LoginID;
                ObjUserProfile.Version = Version;
                // The pincode is passed through unchecked, so a null or badly formed value is left
                // for the remote service to reject; any fault it raises ends up in the catch
                // below.
                WebService.LocationFinder.ServiceCenterDetailsReference ObjRes = ObjClient.GetServicesforPincode(pinCode, ObjUserProfile);
            }
            catch (Exception ex)
            {
                // Errors are printed to the console only, and the caller still receives the string
                // held in res.
                Console.WriteLine("Error: " + ex.Message);
            }
            return res;
        }
        #endregion
    }
}
