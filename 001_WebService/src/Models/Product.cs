/*
 * Product ties together its child lists: Translations for its texts, ProductPrices whose quantity
 * tiers each hold ProductPrintPrices, ProductCustomers (Customer_Product entries) and
 * ProductCategories that place it in a category of each shop. The product and each Translation,
 * ProductPrice and Product_Category carry their own ActionOptions Action, so every one of these
 * items in a create or update is marked separately. Value-type fields default to 0, false or
 * DateTime.MinValue when not sent, while nullable ones stay null.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    /// <summary>A product of the shop, as it is created or updated with its texts, prices, shops and categories.</summary>
    public class Product
    {
        public ActionOptions Action { get; set; }
        public int SupplierID { get; set; }
        public string ProductIdManual { get; set; }
        public bool isImported { get; set; }
        public string UndersupplierProductID { get; set; }
        public bool VisibleOnLinkNetwork { get; set; }
        /// <summary>
        /// Both plain ints, so a product sent without them reads as a minimum of 0.
        /// </summary>
        public int MinimumOrder { get; set; }
        public int MinimumProductionOrder { get; set; }
        /// <summary>
        /// Delivery time as a range of weeks in two plain ints; nothing here checks that
        /// DeliveryWeeksFrom is at most DeliveryWeeksTo.
        /// </summary>
        public int DeliveryWeeksFrom { get; set; }
        public int DeliveryWeeksTo { get; set; }
        public string LinkToVideo { get; set; }
        public int PiecesPerUnit { get; set; }
        public bool FixedUnits { get; set; }
        /// <summary>
        /// Unit sizes and weight are doubles, kept apart from the carton figures below;
        /// UnitsPerCarton and UnitsOnPallet are the counts between the packing levels.
        /// </summary>
        public double UnitWeight { get; set; }
        public double UnitHeight { get; set; }
        public double UnitWidth { get; set; }
        public double UnitDepth { get; set; }
        public int UnitsPerCarton { get; set; }
        public double CartonWeight { get; set; }
        public double CartonHeight { get; set; }
        public double CartonWidth { get; set; }
        public double CartonDepth { get; set; }
        public int UnitsOnPallet { get; set; }
        /// <summary>
        /// Two separate currency ids, CurrencyID and PrintPricesCurrencyID, each set on its own.
        /// </summary>
        public int CurrencyID { get; set; }
        public int PrintPricesCurrencyID { get; set; }
        /// <summary>
        /// Non-nullable dates: when not sent they hold DateTime.MinValue rather than null, so a
        /// missing date cannot be told apart from that value.
        /// </summary>
        public DateTime VisibleDate { get; set; }
        public DateTime DiscontinuedDate { get; set; }
        public DateTime UpdateReminderDate { get; set; }
        /// <summary>
        /// Each sketch or sample option is a bool with its own nullable price (and, for samples,
        /// delivery days); the class keeps no link between a flag and its price.
        /// </summary>
        public bool AllowOrderSketch { get; set; }
        public decimal? SketchPrice { get; set; }
        public bool AllowOrderSampleWithoutLogo { get; set; }
        public decimal? SampleWithoutLogoPrice { get; set; }
        public int? SampleWithoutLogoDeliveryDays { get; set; }
        public bool AllowOrderSampleWithLogo { get; set; }
        public decimal? SampleWithLogoPrice { get; set; }
        public int? SampleWithLogoDeliveryDays { get; set; }
        public decimal? InspectionFee { get; set; }
        public bool isInternalStockProduct { get; set; }
        /// <summary>
        /// Nullable, so a product can have no stock figure at all, which differs from a balance of
        /// 0.
        /// </summary>
        public int? StockBalance { get; set; }
        public int? StockBalanceAlert { get; set; }
        public DateTime? OnStockFromDate { get; set; }
        public DateTime? NextShipmentDate { get; set; }
        public int? NextShipmentStockBalance { get; set; }
        /// <summary>
        /// The new, featured and discount end dates are non-nullable, while the hot deal,
        /// Christmas, express, news and special offer end dates are nullable, so only the latter
        /// can be truly absent.
        /// </summary>
        public DateTime ProductNewEndDate { get; set; }
        public DateTime ProductFeaturedEndDate { get; set; }
        public DateTime? ProductHotDealEndDate { get; set; }
        public DateTime ProductDiscountEndDate { get; set; }
        /// <summary>
        /// An int, so only whole percentages fit, such as 15 but not 12.5.
        /// </summary>
        public int ProductDiscountPercentage { get; set; }
        public DateTime? ChristmasGiftEndDate { get; set; }
        public DateTime? ExpressDeliveryEndDate { get; set; }
        public DateTime? NewsEndDate { get; set; }
        public DateTime? SpecialOffersEndDate { get; set; }
        public bool isIndexedBySearchEngines { get; set; }
        public int ProductUnitID { get; set; }
        public bool isExpressOrderEnabled { get; set; }
        public bool isTransportationFree { get; set; }
        public bool DisableTransportationCostCalculation { get; set; }
        public bool isTransportationHandlingCostFree { get; set; }
        public string TransportationOriginCountryCode { get; set; }
        public bool isVolumeItem { get; set; }
        public int CreatedByUserID { get; set; }
        public int CreatedByCustomerID { get; set; }
        public bool isDeleted { get; set; }
        public string HSCode { get; set; }
        public string CountryOfOrigin { get; set; }
        /// <summary>
        /// MRP is a decimal, while ShippingPrice below is an int and holds whole amounts only.
        /// </summary>
        public decimal MRP { get; set; }
        /// <summary>
        /// A string, not an int like Product_Category.CategoryID.
        /// </summary>
        public string ProductsCategoryID { get; set; }
        public int ShippingPrice { get; set; }
        public int ProductBulkUploadID { get; set; }
        public string ImageName { get; set; }
        public bool voucherFlag { get; set; }
        /// <summary>
        /// Null unless sent, as for any reference property; callers reading them must handle null
        /// as well as empty lists.
        /// </summary>
        public List<Translation> Translations { get; set; }
        public List<ProductPrice> ProductPrices { get; set; }
        public List<Customer_Product> ProductCustomers { get; set; }
        public List<Product_Category> ProductCategories { get; set; }
    }
}
