/*
 * Groups the nested classes of the courier's waybill request, so they are named through the outer
 * class, as in BlueDartWayBillRequest.Root; the outer class holds no members itself. A request is
 * built from the top down: Root takes a Profile and a Request, and Request takes the Consignee,
 * the Shipper, the Returnadds address and the Services. Services carries the parcel data, with one
 * Commodity, a list of Dimension entries and a list of Itemdtl lines. Every member is a plain
 * auto-property with no checks or computed values, so any rule on the values is left to the code
 * that fills the object.
 */
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// The JSON waybill request of the courier (Blue Dart): the profile of the account and the shipment (consignee, shipper,
    /// return address and services, with the items and the parcel's dimensions).
    /// </summary>
    public class BlueDartWayBillRequest
    {
        /// <summary>
        /// Top of the object graph and the object that is serialized; neither Profile nor Request
        /// is created here, so both must be assigned or they stay null.
        /// </summary>
        public class Root
        {
            public Profile Profile { get; set; }
            public Request Request { get; set; }
        }

        /// <summary>
        /// Identifies the caller's account rather than the shipment. Every member is a string,
        /// including IsAdmin and Version, so flags and version numbers are passed as text in
        /// whatever form the caller sets; LicenceKey and LoginID are filled by the code that builds
        /// the request.
        /// </summary>
        public class Profile
        {
            public string Api_type { get; set; }
            public string Area { get; set; }
            public string Customercode { get; set; }
            public string IsAdmin { get; set; }
            public string LicenceKey { get; set; }
            public string LoginID { get; set; }
            public string Version { get; set; }
        }

        /// <summary>
        /// Groups the four parts of the shipment; none is created by default, so the caller must
        /// create each one it needs.
        /// </summary>
        public class Request
        {
            public Consignee Consignee { get; set; }
            public Returnadds Returnadds { get; set; }
            public Services Services { get; set; }
            public Shipper Shipper { get; set; }
        }

        /// <summary>
        /// The receiver of the parcel. All members are strings, so pincode, coordinates and phone
        /// numbers are text, keep leading zeros and are not checked for format here.
        /// </summary>
        public class Consignee
        {
            public string AvailableDays { get; set; }
            public string AvailableTiming { get; set; }
            public string ConsigneeAddress1 { get; set; }
            public string ConsigneeAddress2 { get; set; }
            public string ConsigneeAddress3 { get; set; }
            public string ConsigneeAddressType { get; set; }
            public string ConsigneeAddressinfo { get; set; }
            public string ConsigneeAttention { get; set; }
            public string ConsigneeBusinessPartyTypeCode { get; set; }
            public string ConsigneeCityName { get; set; }
            public string ConsigneeCountryCode { get; set; }
            public string ConsigneeEmailID { get; set; }
            public string ConsigneeFiscalID { get; set; }
            public string ConsigneeFiscalIDType { get; set; }
            public string ConsigneeFullAddress { get; set; }
            public string ConsigneeGSTNumber { get; set; }
            public string ConsigneeID { get; set; }
            public string ConsigneeIDType { get; set; }
            public string ConsigneeLatitude { get; set; }
            public string ConsigneeLongitude { get; set; }
            public string ConsigneeMaskedContactNumber { get; set; }
            public string ConsigneeMobile { get; set; }
            public string ConsigneeName { get; set; }
            public string ConsigneePincode { get; set; }
            public string ConsigneeStateCode { get; set; }
            public string ConsigneeTelephone { get; set; }
            /// <summary>
            /// The five Consingee members keep the spelling shown; with name-based JSON
            /// serialization a property name is its key, so renaming them changes the keys that are
            /// sent.
            /// </summary>
            public string ConsingeeFederalTaxId { get; set; }
            public string ConsingeeRegistrationNumber { get; set; }
            public string ConsingeeRegistrationNumberIssuerCountryCode { get; set; }
            public string ConsingeeRegistrationNumberTypeCode { get; set; }
            public string ConsingeeStateTaxId { get; set; }
        }

        /// <summary>
        /// The sender's side. IsToPayCustomer is the only bool among strings, so it always has a
        /// value, false when never set, while the strings stay null until assigned.
        /// </summary>
        public class Shipper
        {
            public string CustomerAddress1 { get; set; }
            public string CustomerAddress2 { get; set; }
            public string CustomerAddress3 { get; set; }
            public string CustomerAddressinfo { get; set; }
            public string CustomerBusinessPartyTypeCode { get; set; }
            public string CustomerCode { get; set; }
            public string CustomerEmailID { get; set; }
            public string CustomerFiscalID { get; set; }
            public string CustomerFiscalIDType { get; set; }
            public string CustomerGSTNumber { get; set; }
            public string CustomerLatitude { get; set; }
            public string CustomerLongitude { get; set; }
            public string CustomerMaskedContactNumber { get; set; }
            public string CustomerMobile { get; set; }
            public string CustomerName { get; set; }
            public string CustomerPincode { get; set; }
            public string CustomerRegistrationNumber { get; set; }
            public string CustomerRegistrationNumberIssuerCountryCode { get; set; }
            public string CustomerRegistrationNumberTypeCode { get; set; }
            public string CustomerTelephone { get; set; }
            public bool IsToPayCustomer { get; set; }
            public string OriginArea { get; set; }
            public string Sender { get; set; }
            public string VendorCode { get; set; }
        }

        /// <summary>
        /// The address the parcel goes back to; unlike Consignee it has contact and address lines
        /// but no name, city or country member.
        /// </summary>
        public class Returnadds
        {
            public string ManifestNumber { get; set; }
            public string ReturnAddress1 { get; set; }
            public string ReturnAddress2 { get; set; }
            public string ReturnAddress3 { get; set; }
            public string ReturnAddressinfo { get; set; }
            public string ReturnContact { get; set; }
            public string ReturnEmailID { get; set; }
            public string ReturnLatitude { get; set; }
            public string ReturnLongitude { get; set; }
            public string ReturnMobile { get; set; }
            public string ReturnPincode { get; set; }
            public string ReturnTelephone { get; set; }
        }

        /// <summary>
        /// The shipment itself: weight, values, charges, pickup, billing and export data. Amounts
        /// and weights are double, while the shop's own amounts are decimal, so filling them from
        /// an Order needs an explicit cast, as in (double)order.OrderAmount. The bool, int and
        /// double members hold false or 0 when unset, so a serializer that writes default values
        /// sends those even for fields the caller never set.
        /// </summary>
        public class Services
        {
            public string AWBNo { get; set; }
            public double ActualWeight { get; set; }
            public string AdditionalDeclaration { get; set; }
            public string AuthorizedDealerCode { get; set; }
            public string BankAccountNumber { get; set; }
            public string BillToAddressLine1 { get; set; }
            public string BillToCity { get; set; }
            public string BillToCompanyName { get; set; }
            public string BillToContactName { get; set; }
            public string BillToCountryCode { get; set; }
            public string BillToCountryName { get; set; }
            public string BillToFederalTaxID { get; set; }
            public string BillToPhoneNumber { get; set; }
            public string BillToPostcode { get; set; }
            public string BillToState { get; set; }
            public string BillToSuburb { get; set; }
            public string BillingReference1 { get; set; }
            public string BillingReference2 { get; set; }
            public double CessCharge { get; set; }
            public double CollectableAmount { get; set; }
            /// <summary>
            /// Not created by default; when left unset it stays null.
            /// </summary>
            public Commodity Commodity { get; set; }
            public string CreditReferenceNo { get; set; }
            public string CreditReferenceNo2 { get; set; }
            public string CreditReferenceNo3 { get; set; }
            public string CurrencyCode { get; set; }
            public double DeclaredValue { get; set; }
            public string DeliveryTimeSlot { get; set; }
            /// <summary>
            /// A list, so several sets of sizes can be given; it is null until assigned, not an
            /// empty list.
            /// </summary>
            public List<Dimension> Dimensions { get; set; }
            public string ECCN { get; set; }
            public string EsellerPlatformName { get; set; }
            public string ExchangeWaybillNo { get; set; }
            public string ExportImportCode { get; set; }
            public string ExportReason { get; set; }
            public string ExporterAddressLine1 { get; set; }
            public string ExporterAddressLine2 { get; set; }
            public string ExporterAddressLine3 { get; set; }
            public string ExporterBusinessPartyTypeCode { get; set; }
            public string ExporterCity { get; set; }
            public string ExporterCompanyName { get; set; }
            public string ExporterCountryCode { get; set; }
            public string ExporterCountryName { get; set; }
            public string ExporterDivision { get; set; }
            public string ExporterDivisionCode { get; set; }
            public string ExporterEmail { get; set; }
            public string ExporterFaxNumber { get; set; }
            public string ExporterMobilePhoneNumber { get; set; }
            public string ExporterPersonName { get; set; }
            public string ExporterPhoneNumber { get; set; }
            public string ExporterPostalCode { get; set; }
            public string ExporterRegistrationNumber { get; set; }
            public string ExporterRegistrationNumberIssuerCountryCode { get; set; }
            public string ExporterRegistrationNumberTypeCode { get; set; }
            public string ExporterSuiteDepartmentName { get; set; }
            public string FavouringName { get; set; }
            public string ForwardAWBNo { get; set; }
            public string ForwardLogisticCompName { get; set; }
            public double FreightCharge { get; set; }
            public string GovNongovType { get; set; }
            public string IncotermCode { get; set; }
            public double InsuranceAmount { get; set; }
            public string InsurancePaidBy { get; set; }
            public double InsurenceCharge { get; set; }
            public string InvoiceNo { get; set; }
            public bool IsCargoShipment { get; set; }
            /// <summary>
            /// A string, unlike the bool Is members around it, so its value is passed as text.
            /// </summary>
            public string IsChequeDD { get; set; }
            public bool IsCommercialShipment { get; set; }
            public bool IsDedicatedDeliveryNetwork { get; set; }
            public bool IsDutyTaxPaidByShipper { get; set; }
            public bool IsEcomUser { get; set; }
            public bool IsForcePickup { get; set; }
            public bool IsIntlEcomCSBUser { get; set; }
            public bool IsPartialPickup { get; set; }
            public bool IsReversePickup { get; set; }
            /// <summary>
            /// ItemCount and PieceCount are independent ints; nothing here ties ItemCount to the
            /// length of itemdtl or PieceCount to the Dimension counts, so the caller keeps them
            /// consistent.
            /// </summary>
            public int ItemCount { get; set; }
            public string MarketplaceName { get; set; }
            public string MarketplaceURL { get; set; }
            public bool NFEIFlag { get; set; }
            public string NotificationMessage { get; set; }
            public string Officecutofftime { get; set; }
            public string OrderURL { get; set; }
            public bool PDFOutputNotRequired { get; set; }
            public string PackType { get; set; }
            public string ParcelShopCode { get; set; }
            public string PayableAt { get; set; }
            public string PayerGSTVAT { get; set; }
            /// <summary>
            /// PickupDate and PickupTime are strings, so their format is whatever the caller
            /// writes; no DateTime conversion happens here.
            /// </summary>
            public string PickupDate { get; set; }
            public string PickupMode { get; set; }
            public string PickupTime { get; set; }
            public string PickupType { get; set; }
            public int PieceCount { get; set; }
            public string PreferredPickupTimeSlot { get; set; }
            public string ProductCode { get; set; }
            public string ProductFeature { get; set; }
            public int ProductType { get; set; }
            public bool RegisterPickup { get; set; }
            public double ReverseCharge { get; set; }
            public string SignatureName { get; set; }
            public string SignatureTitle { get; set; }
            public string SpecialInstruction { get; set; }
            public string SubProductCode { get; set; }
            public string SupplyOfIGST { get; set; }
            public string SupplyOfwoIGST { get; set; }
            public string TermsOfTrade { get; set; }
            public double TotalCashPaytoCustomer { get; set; }
            public double Total_IGST_Paid { get; set; }
            /// <summary>
            /// itemImg, itemdtl and noOfDCGiven start in lowercase; under name-based serialization
            /// the case is part of the key, so it must be kept.
            /// </summary>
            public string itemImg { get; set; }
            public List<Itemdtl> itemdtl { get; set; }
            public double noOfDCGiven { get; set; }
        }

        public class Commodity
        {
            public string CommodityDetail1 { get; set; }
            public string CommodityDetail2 { get; set; }
            public string CommodityDetail3 { get; set; }
        }

        /// <summary>
        /// Sizes of the parcel. Breadth is double while Height and Length are int, so only Breadth
        /// can hold a fraction: 12.5 fits Breadth but must become 12 or 13 for Length.
        /// </summary>
        public class Dimension
        {
            public double Breadth { get; set; }
            public int Count { get; set; }
            public int Height { get; set; }
            public int Length { get; set; }
        }

        /// <summary>
        /// One line of goods in Services.itemdtl. TotalValue is stored, not computed from
        /// TaxableAmount and the tax amounts, so the caller sets it to match them.
        /// </summary>
        public class Itemdtl
        {
            public double CGSTAmount { get; set; }
            public string HSCode { get; set; }
            public double IGSTAmount { get; set; }
            public string InvoiceNumber { get; set; }
            public string ItemID { get; set; }
            public string ItemName { get; set; }
            public double ItemValue { get; set; }
            public int Itemquantity { get; set; }
            public string PlaceofSupply { get; set; }
            public string ProductDesc1 { get; set; }
            public string ProductDesc2 { get; set; }
            public string ReturnReason { get; set; }
            public double SGSTAmount { get; set; }
            public string SKUNumber { get; set; }
            public string SellerGSTNNumber { get; set; }
            public string SellerName { get; set; }
            public string SubProduct1 { get; set; }
            public string SubProduct2 { get; set; }
            public double TaxableAmount { get; set; }
            public double TotalValue { get; set; }
            /// <summary>
            /// cessAmount, countryOfOrigin, docType, subSupplyType and supplyType start in
            /// lowercase, unlike the rest, and that case is part of their keys; subSupplyType is an
            /// int while supplyType is a string.
            /// </summary>
            public double cessAmount { get; set; }
            public string countryOfOrigin { get; set; }
            public string docType { get; set; }
            public int subSupplyType { get; set; }
            public string supplyType { get; set; }
        }
    }
}
