/*
 * Carries the settings of a shop in one flat object: identity and contact data, layout and
 * branding, bank and registration data, and many display and ordering switches. Child lists
 * (Themes, UserGuides, PaymentTypes) hang off it, and ParentCustomerID links a child shop to its
 * parent. No member has logic or a default beyond its type's own, so an unassigned bool reads
 * false and an unassigned int reads 0, the same as a value set on purpose.
 */
using System.Collections.Generic;

namespace Models
{
    /// <summary>A shop (customer); a child shop names its parent.</summary>
    public class Customer
    {
        /// <summary>
        /// Nullable, unlike the int CustomerID of BankDetails and CustomerSupplier, so code reading
        /// it must handle null.
        /// </summary>
        public int? CustomerID { get; set; }
        public string CompanyName { get; set; }
        /// <summary>
        /// Null when the shop names no parent.
        /// </summary>
        public int? ParentCustomerID { get; set; }
        public string ParentCustomerContactEmail { get; set; }
        public string DomainName { get; set; }
        public string DomainSuffix { get; set; }
        public string ContactEmail { get; set; }
        public string ContactNumber { get; set; }
        public string SupportEmail { get; set; }
        public string SMSApiKey { get; set; }
        public string LayoutColor { get; set; }
        public bool RequireUsersApproval { get; set; }
        public ActionOptions Action { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string Address { get; set; }
        public string ImageName { get; set; }
        public string BackgroundImage { get; set; }
        public string FavIcon { get; set; }
        public string FontColor { get; set; }
        public List<CustomerTheme> Themes { get; set; }
        public List<UserGuide> UserGuides { get; set; }
        /// <summary>
        /// Each entry carries only a PaymentTypeID, read with the codes of Order (1 card, 2
        /// invoice, 3 budget, 4 payment in advance); a shop taking card and invoice lists IDs 1 and
        /// 2. Nothing here stops duplicate entries.
        /// </summary>
        public List<Customer_PaymentType> PaymentTypes { get; set; }
        public string SalesEmail { get; set; }
        public string SalesLinkEmail { get; set; }
        /// <summary>
        /// The same five bank members as BankDetails; the two are separate objects, so values must
        /// be copied between them.
        /// </summary>
        public string BankName { get; set; }
        public string AccountNumber { get; set; }
        public string IbanNumber { get; set; }
        public string IFSC { get; set; }
        public string SwiftNumber { get; set; }
        public string RegistrationNumber { get; set; }
        public string VAT { get; set; }
        /// <summary>
        /// Plain ints, so an unset default currency, invoice type or language reads 0 rather than
        /// null.
        /// </summary>
        public int DefaultCurrencyID { get; set; }
        public int DefaultInvoiceType { get; set; }
        public int DefaultLanguageID { get; set; }
        public bool AllowOrderSample { get; set; }
        public string ChangeDeliveryDateText { get; set; }
        public bool EnableCookiePolicy { get; set; }
        public bool EnableNewsletterSignupLink { get; set; }
        public bool EnableProductRoles { get; set; }
        public bool EnableProductTags { get; set; }
        public int? FirstSubcategoryRule { get; set; }
        public int? HomePageCategoryID { get; set; }
        public bool IsOpenBook { get; set; }
        public bool IsWebshopDropdown { get; set; }
        /// <summary>
        /// A string, unlike the bool flags around it, so its value is passed as text.
        /// </summary>
        public string isPrivate { get; set; }
        public bool IsSendEmailCheckedByDefault { get; set; }
        public bool isSocialMediaSharingEnabled { get; set; }
        public bool isWebShopActive { get; set; }
        public string LinkFacebook { get; set; }
        public string LinkGoogleplus { get; set; }
        public string LinkInstagram { get; set; }
        public string LinkLinkedin { get; set; }
        public string LinkTwitter { get; set; }
        public int? LN31ID { get; set; }
        public bool OrderConfirmationOnlyForISPs { get; set; }
        public int OrderNotificationAlarmWeeks { get; set; }
        public bool PasswordProtected { get; set; }
        public int PaymentTermsNumberOfDays { get; set; }
        public string PDPNoBrandingConfirmation { get; set; }
        public string ProductType { get; set; }
        public string SapID { get; set; }
        public string ShopDetailsName { get; set; }
        public bool ShowAdvancedSearchBranding { get; set; }
        public bool ShowAdvancedSearchColors { get; set; }
        public bool ShowAdvancedSearchPrices { get; set; }
        /// <summary>
        /// A bool?, so null is a third state apart from true and false, and code reading it must
        /// decide what null means.
        /// </summary>
        public bool? ShowCategoriesOnHomePage { get; set; }
        public bool ShowFiltersOnHomePage { get; set; }
        public bool ShowFixedPrices { get; set; }
        public bool ShowJoinOrdersOnHomePage { get; set; }
        public bool ShowPricesIncludingVAT { get; set; }
        public bool ShowProductUnits { get; set; }
        public bool ShowSortByFilter { get; set; }
        public bool ShowSupplierRating { get; set; }
        public int? SupplierID { get; set; }
        public bool TreatDeliveryWeeksAsDaysForISPs { get; set; }
        public bool UseChildCurrencyWhenPossible { get; set; }
        public bool UseManualIdWhenSortingByNewestOldest { get; set; }
        public int? TotalItemsCount { get; set; }
    }
}
