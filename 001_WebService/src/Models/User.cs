/*
 * A user record spanning login, invoice address, a default delivery address flattened into the
 * Delivery* fields, a DeliveryAddresses list of UserDeliveryAddress, and its shop's domain, theme,
 * image and contacts. Non-nullable value fields such as FirstLogin, KYCStatus, DiscountPercentage
 * and CampaignId read as false or zero when not sent, while the nullable ones stay null.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// A user of a shop (customer), with its role, its default delivery address and the details of its shop.
    /// </summary>
    public class User
    {
        public int UserID { get; set; }
        public int? CustomerID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Name is kept apart from FirstName and LastName; nothing here builds one from the others.
        /// </summary>
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string CompanyName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Country is a name string and CountryID an optional id, each set on its own.
        /// </summary>
        public int? CountryID { get; set; }
        /// <summary>
        /// These single Delivery* strings sit beside the DeliveryAddresses list, which holds every
        /// address of the user.
        /// </summary>
        public string DeliveryCompanyName { get; set; }
        public string DeliveryAddress { get; set; }
        public string DeliveryCity { get; set; }
        public string DeliveryPostalCode { get; set; }
        public string DeliveryCountry { get; set; }
        public int? DeliveryCountryID { get; set; }
        public List<UserDeliveryAddress> DeliveryAddresses { get; set; }
        /// <summary>
        /// Three language fields, an optional id plus LanguageCode and a separate UserLanguageCode,
        /// each set on its own.
        /// </summary>
        public int? LanguageID { get; set; }
        public string LanguageCode { get; set; }
        public string UserLanguageCode { get; set; }
        public int? CurrencyID { get; set; }
        public string RoleCode { get; set; }
        public string UserType { get; set; }
        /// <summary>
        /// Two independent flags, so both, either or neither way of paying can be on.
        /// </summary>
        public bool PaymentByInvoice { get; set; }
        public bool PaymentByCard { get; set; }
        /// <summary>
        /// Nullable decimal, as in SwuserToken, so null differs from a balance of 0.
        /// </summary>
        public decimal? RewardPoints { get; set; }
        public bool KYCStatus { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// Nullable, unlike the plain bool IsDeleted of ProductBatch and ProductPreview.
        /// </summary>
        public bool? isDeleted { get; set; }
        /// <summary>
        /// IsRequireUsersApproved is a nullable flag and RequireUsersApproval a plain one; they are
        /// separate properties and nothing here keeps them equal.
        /// </summary>
        public bool? IsRequireUsersApproved { get; set; }
        public bool? IsParentShop { get; set; }
        public bool RequireUsersApproval { get; set; }
        public bool IsSubScriptionValid { get; set; }
        public bool IsParentAccessing { get; set; }
        public string DomainName { get; set; }
        public string CustomerTheme { get; set; }
        public string CustomerImage { get; set; }
        public string CustomerWebsite { get; set; }
        public string ContactEmail { get; set; }
        public string ContactNumber { get; set; }
        public int? TotalItemsCount { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string DeliveryAddress2 { get; set; }
        public string DeliveryAddress3 { get; set; }
        public string DeliveryPhoneNumber { get; set; }
        public string DeliveryEmail { get; set; }
        public string DeliveryContactPerson { get; set; }
        public string DeliveryInstructions { get; set; }
        /// <summary>
        /// Only a flag; this class does not copy the invoice address into the Delivery* strings.
        /// </summary>
        public bool isSameAsInvoiceAddress { get; set; }
        public string EmailForInvoices { get; set; }
        public string Department { get; set; }
        public string JobPosition { get; set; }
        public string WorkSite { get; set; }
        public string VAT { get; set; }
        /// <summary>
        /// Kept as a string, as are VAT and EANNumber, so leading zeros and letters survive.
        /// </summary>
        public string PanNumer { get; set; }
        public string EANNumber { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// A double, unlike the decimal money fields; 0 when not sent.
        /// </summary>
        public double DiscountPercentage { get; set; }
        public bool FirstLogin { get; set; }
        public int? SupplierID { get; set; }
        public int? UndersupplierID { get; set; }
        /// <summary>
        /// A plain int, so a user with no campaign reads as 0, whereas RewardPoints.CampaignID is
        /// nullable.
        /// </summary>
        public int CampaignId { get; set; }
        /// <summary>
        /// Optional dates, null when not known.
        /// </summary>
        public DateTime? UserDOB { get; set; }
        public DateTime? UserAnniversaryDate { get; set; }
        public DateTime? UserCompanyCreationDate { get; set; }
        public DateTime? UserCompanyJoiningDate { get; set; }
        public string UserGreetingType { get; set; }
        public string UserMailCCList { get; set; }
    }
}
