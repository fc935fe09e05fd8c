/*
 * Serves the customer (webshop) HTTP API under api/{language_id}/ by reading route and
 * query-string values from HttpContext.Current, parsing them into optional filters and handing
 * them to the DataLayer classes Customers and Users, whose results are returned mostly unchanged.
 * Customer creation checks UserGuides for repeated languages before calling Customers;
 * subscription signup overwrites the posted customer with fixed defaults, creates it, then creates
 * and mails an admin login through BulkCreationController and UsersController. Static helpers do
 * hybrid encryption: a fresh AES key encrypts data with AES-GCM through javax.crypto and a
 * certificate's RSA key wraps that AES key, and DecryptRequest undoes both steps. The SmartWork
 * flow decrypts a query-string payload into key=value pairs, finds or creates a user in one fixed
 * customer, and issues a token that VerifySmartWorkToken later splits and checks.
 */
using DataLayer;
using Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Configuration;
using System.Web.Http.ModelBinding;
using System.IO;
using WebService.Utils;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace WebService.Controllers
{
    /// <summary>
    /// Customer APIs
    /// </summary>
    public partial class CustomersController : BaseController<Customer>
    {
        /// <summary>
        /// Tag length in bytes; it equals the 128-bit tag length that encrypt and decrypt pass as a
        /// literal to GCMParameterSpec.
        /// </summary>
        private const byte GCM_TAG_LENGTH = 16;

        /// <summary>
        /// Gets Customers 
        /// </summary>
        /// <example>GET /api/customers</example>
        /// <returns>Customers collection</returns>
        [HttpGet]
        [Route("api/{language_id}/customers")]
        public BasePagingClass<Customer> GetCustomers()
        {
            // Taken from the route segment; the as-cast yields null rather than throwing when the
            // value is missing or not a string, and that null is passed straight to the data
            // layer.
            string languageCode = RequestContext.RouteData.Values["language_id"] as string;
            // The deleted and translations flags are true only when the query value is "true" in
            // any letter case; a missing key or any other value, such as "1" or "yes", gives
            // false.
            bool retrieveDeleted = HttpContext.Current.Request.QueryString["deleted"] != null && HttpContext.Current.Request.QueryString["deleted"].ToString().ToLower() == "true";
            bool retrieveTranslations = HttpContext.Current.Request.QueryString["translations"] != null && HttpContext.Current.Request.QueryString["translations"].ToString().ToLower() == "true";

            // Stays null when the key is absent or not a whole number, so "?ParentCustomerID=abc"
            // sends no parent filter rather than failing the request.
            int? parentCustomerID = null;
            if (HttpContext.Current.Request.QueryString["ParentCustomerID"] != null)
            {
                int temp = 0;
                if (Int32.TryParse(HttpContext.Current.Request.QueryString["ParentCustomerID"].ToString(), out temp))
                {
                    parentCustomerID = temp;
                }
            }

            // Same true-only parsing as the flags above; the trailing ? true : false leaves the
            // value unchanged.
            bool returnParentShops = HttpContext.Current.Request.QueryString["returnParentCustomer"] != null && HttpContext.Current.Request.QueryString["returnParentCustomer"].ToString().ToLower() == "true" ? true : false;

            // Optional single-customer filter, parsed like ParentCustomerID: a non-numeric value
            // leaves it null.
            int? customerID = null;
            if (HttpContext.Current.Request.QueryString["CustomerID"] != null)
            {
                int temp = 0;
                if (Int32.TryParse(HttpContext.Current.Request.QueryString["CustomerID"].ToString(), out temp))
                {
                    customerID = temp;
                }
            }

            // Both filters end up null when their keys are missing, because the query-string
            // indexer returns null and overwrites the empty-string start value.
            var companyName = string.Empty;
            companyName = HttpContext.Current.Request.QueryString["CompanyName"];

            var roleCode = String.Empty;
            roleCode= HttpContext.Current.Request.QueryString["RoleCode"];

            bool IsNeedParentShop = HttpContext.Current.Request.QueryString["IsNeedParentShop"] != null && HttpContext.Current.Request.QueryString["IsNeedParentShop"].ToString().ToLower() == "true" ? true : false;

            // Defaults of 1000 rows on page 1 apply only when both pageSize and pageIndex are
            // absent; if either key is present both stay null here and ApplyPaging receives nulls.
            int? pageSize = null;
            int? pageIndex = null;
            if (HttpContext.Current.Request.QueryString["pageSize"] == null && HttpContext.Current.Request.QueryString["pageIndex"] == null)
            {
                pageSize = 1000;
                pageIndex = 1;
            }
            // GetBool returns a nullable result, so absence is passed on as null instead of false,
            // unlike the flags parsed inline above.
            bool? isOrderbyname = QueryStringHelper.GetBool(HttpContext.Current, "isOrderbyname");
            // ApplyPaging comes from BaseController; its PageSize and PageIndex, not the local
            // variables, are what the data layer query receives.
            BasePagingClass<Customer> page = ApplyPaging("Customers", pageSize, pageIndex);

            List<Customer> customers = new Customers().getCustomers(page.PageSize, page.PageIndex, languageCode, retrieveDeleted, retrieveTranslations, parentCustomerID, customerID, returnParentShops, isOrderbyname, companyName, roleCode, IsNeedParentShop);
            // An empty result still returns a page object with a zero total instead of an error.
            if (customers.Count == 0)
            {
                page.TotalItemsCount = 0;
                page.ItemsCollection = customers;
                return page;
            }
            else
            {
                // The grand total travels on the rows themselves: the first row's TotalItemsCount
                // becomes the page total, so 10 returned rows whose first row carries 250 report
                // 250; a null value reports 0.
                page.TotalItemsCount = customers[0].TotalItemsCount.HasValue ? customers[0].TotalItemsCount.Value : 0;
                page.ItemsCollection = customers;
                return page;
            }

        }

        /// <summary>
        /// Gets a single Customer with the specified ID.
        /// </summary>
        /// <example>GET /api/customers/123</example>
        /// <returns>Customer</returns>
        [HttpGet]
        [Route("api/{language_id}/customers/{customerID}")]
        public Customer GetCustomer(int customerID)
        {
            string languageCode = RequestContext.RouteData.Values["language_id"] as string;
            // cf fills the name argument of getCustomer; it is null here so the lookup goes by
            // customerID, whereas the name overload passes 0 as the ID together with a name.
            string cf = null;

            // Same case-insensitive "true" parsing as in GetCustomers.
            bool retrieveDeleted = HttpContext.Current.Request.QueryString["deleted"] != null && HttpContext.Current.Request.QueryString["deleted"].ToString().ToLower() == "true";
            bool retrieveTranslations = HttpContext.Current.Request.QueryString["translations"] != null && HttpContext.Current.Request.QueryString["translations"].ToString().ToLower() == "true";

            Customer customer = new Customers().getCustomer(customerID, languageCode, retrieveDeleted, retrieveTranslations, cf);
            // A missing customer raises a plain Exception, which Web API turns into a 500 error
            // response rather than a 404.
            if (customer == null)
            {
                throw new Exception("Customer doesn't exist.");
            }
            return customer;
        }


        /// <summary>
        /// Gets a single Customer with the specified Name.
        /// </summary>
        /// <example>GET /api/customers?name="DEMO REWARD KART"</example>
        /// <returns>Customer</returns>
        [HttpGet]
        [Route("api/{language_id}/customers")]
        public Customer GetCustomer(string name)
        {

            // This overload reads the language from the languageCode query key, not from the route
            // segment used by the other actions.
            string languageCode = null;
            if (HttpContext.Current.Request.QueryString["languageCode"] != null)
            {
                languageCode = HttpContext.Current.Request.QueryString["languageCode"].ToString();
            }

            // Without a languageCode key the language is looked up from the customer name, and
            // whatever GetCustomerLanguage returns, null included, is passed on.
            if (languageCode == null)
            {
                languageCode = GetCustomerLanguage(name);
            }

            // Optional; stays null when the userLanguageCode key is absent.
            string userLanguageCode = null;
            if (HttpContext.Current.Request.QueryString["userLanguageCode"] != null)
            {
                userLanguageCode = HttpContext.Current.Request.QueryString["userLanguageCode"].ToString();
            }

            int? userID = null;

            // userID stays null when missing or non-numeric, for example "?userID=x".
            if (HttpContext.Current.Request.QueryString["userID"] != null)
            {
                int tempUserID = 0;
                if (Int32.TryParse(HttpContext.Current.Request.QueryString["userID"].ToString(), out tempUserID))
                {
                    userID = tempUserID;
                }
            }

            // name must be non-null, since ToLower would throw here; lowercasing means the data
            // layer receives the name in lower case whatever the caller sent.
            string name1 = name.ToLower();
            // An ID of 0 together with a non-null name makes this lookup go by name, the reverse
            // of the ID overload above.
            int customerID1 = 0;
            bool retrieveDeleted1 = HttpContext.Current.Request.QueryString["deleted"] != null && HttpContext.Current.Request.QueryString["deleted"].ToString().ToLower() == "true";
            bool retrieveTranslations1 = HttpContext.Current.Request.QueryString["translations"] != null && HttpContext.Current.Request.QueryString["translations"].ToString().ToLower() == "true";
            Customer customer = new Customers().getCustomer(customerID1, languageCode, retrieveDeleted1, retrieveTranslations1, name1, userLanguageCode, userID);
            // Same not-found handling as the ID overload: a plain Exception and a 500 response.
            if (customer == null)
            {
                throw new Exception("Customer doesn't exist.");
            }
            return customer;
        }


        /// <summary>
        /// Creates new Customer.
        /// </summary>
        /// <param name="customer">Customer to create</param>
        /// <example>POST /api/customers</example>
        /// <returns>CustomerID</returns>
        [HttpPost]
        [Route("api/{language_id}/customers")]
        public int? CreateCustomer(Customer customer)
        {
            // Rejects a customer that carries two user guides for the same LanguageID by comparing
            // each guide with every later one; guides with LanguageIDs 1, 2, 1 fail when index 0
            // meets index 2. A null UserGuides list skips the check.
            if (customer.UserGuides != null)
            {
                bool foundDoubles = false;
                for (int loopCounter1 = 0; loopCounter1 < customer.UserGuides.Count; loopCounter1++)
                {
                    foundDoubles = false;
                    for (int loopCounter2 = loopCounter1 + 1; loopCounter2 < customer.UserGuides.Count; loopCounter2++)
                    {
                        if (customer.UserGuides[loopCounter2].LanguageID == customer.UserGuides[loopCounter1].LanguageID)
                        {
                            foundDoubles = true;
                            break;
                        }
                    }
                    // The break leaves the outer loop as soon as a pair is found, so the reset of
                    // foundDoubles at the top of each pass cannot clear a hit.
                    if (foundDoubles) break;
                }

                if (foundDoubles)
                {
                    // The duplicate is reported as a 400 response whose model-state key is
                    // customer.UserGuides, so clients can attach the message to that field.
                    ModelStateDictionary modelstate = new ModelStateDictionary();
                    modelstate.AddModelError("customer.UserGuides", "Double user guides for same language found in customer.UserGuides");
                    throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelstate));
                }
            }

            // Returns the nullable ID produced by the data layer as the response body.
            Customers custs = new Customers();
            return custs.createCustomer(customer);
        }

        /// <summary>
        /// Passes Users.IsValidDomainName through unchanged and never returns null;
        /// CreateSubscriptionCustomer treats a true result from this same call as the domain
        /// already being in use.
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/IsDomainNameValid")]
        public bool? IsDomainNameValid(string DomainName)
        {
            if (new Users().IsValidDomainName(DomainName))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Passes Users.IsValidCompanyName through unchanged; the nullable return type is never
        /// null here.
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/IsCompanyNameValid")]
        public bool? IsCompanyNameValid(string CompanyName)
        {
            if (new Users().IsValidCompanyName(CompanyName))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        [HttpPost]
        [Route("api/{language_id}/SubscriptionCustomer")]
        public CreationError CreateSubscriptionCustomer(Customer customer)
        {
            // ObjCreationError is the only value returned; it stays null until PostUser's out
            // parameter or one of the catch blocks sets it.
            List<CreationError> lstCreationError = new List<CreationError>();
            CreationError ObjCreationError = null;
            // Any posted payment types are replaced by a single entry with PaymentTypeID 4.
            customer.PaymentTypes = new List<Customer_PaymentType>() { new Customer_PaymentType() { PaymentTypeID = 4 } };
            try
            {
                // Themes must hold at least one entry; a null or empty list throws here and lands
                // in the outer catch with the customer-creation error.
                customer.LayoutColor = customer.Themes[0].Main;
                customer.FontColor = customer.Themes[0].Lable;
                // The contact email is copied into the sales, support and sales-link addresses, so
                // signup needs only one address.
                customer.SalesEmail = customer.ContactEmail;
                customer.SupportEmail = customer.ContactEmail;
                // From here on, fixed values overwrite whatever the client sent for these fields;
                // the literal strings and numbers are stored as they are.
                customer.AccountNumber = "1234567890";
                customer.Action = ActionOptions.Add;
                customer.AllowOrderSample = false;
                customer.BackgroundImage = null;
                customer.BankName = "Rewardkart Bank";
                customer.ChangeDeliveryDateText = null;
                // CustomerID is cleared so that any ID in the posted body is not passed to the
                // create call.
                customer.CustomerID = null;
                customer.DefaultCurrencyID = 20;
                customer.DefaultInvoiceType = 1;
                customer.DefaultLanguageID = 1;
                customer.EnableCookiePolicy = false;
                customer.EnableNewsletterSignupLink = false;
                customer.EnableProductRoles = false;
                customer.EnableProductTags = false;
                customer.FavIcon = null;
                customer.FirstSubcategoryRule = null;
                customer.HomePageCategoryID = null;
                customer.IbanNumber = "12345678901";
                customer.IFSC = "12345678901";
                customer.IsOpenBook = false;
                customer.isPrivate = "true";
                customer.IsSendEmailCheckedByDefault = false;
                customer.isSocialMediaSharingEnabled = false;
                customer.isWebShopActive = true;
                customer.LinkFacebook = null;
                customer.LinkGoogleplus = null;
                customer.LinkInstagram = null;
                customer.LinkLinkedin = null;
                customer.LinkTwitter = null;
                customer.LN31ID = null;
                customer.OrderConfirmationOnlyForISPs = false;
                customer.OrderNotificationAlarmWeeks = 0;
                customer.ParentCustomerID = null;
                // Password protection and user approval are switched on for every shop created
                // through this endpoint.
                customer.PasswordProtected = true;
                customer.PaymentTermsNumberOfDays = 0;
                customer.PDPNoBrandingConfirmation = null;
                customer.ProductType = null;
                customer.RegistrationNumber = "9876543210";
                customer.RequireUsersApproval = true;
                customer.SalesLinkEmail = customer.ContactEmail;
                customer.SapID = null;
                customer.ShopDetailsName = null;
                customer.ShowAdvancedSearchBranding = true;
                customer.ShowAdvancedSearchColors = false;
                customer.ShowAdvancedSearchPrices = true;
                customer.ShowAdvancedSearchPrices = true;
                customer.ShowCategoriesOnHomePage = null;
                customer.ShowFiltersOnHomePage = true;
                customer.ShowFixedPrices = false;
                customer.ShowJoinOrdersOnHomePage = false;
                customer.ShowPricesIncludingVAT = false;
                customer.ShowProductUnits = false;
                customer.ShowSortByFilter = true;
                customer.ShowSupplierRating = false;
                customer.SupplierID = null;
                customer.SwiftNumber = "12345678901";
                customer.TreatDeliveryWeeksAsDaysForISPs = false;
                customer.UseChildCurrencyWhenPossible = false;
                customer.UseManualIdWhenSortingByNewestOldest = true;
                customer.VAT = "9876543210";
                // A true result means the domain is already used; the exception goes to the outer
                // catch, so the client gets the generic customer-creation message rather than this
                // text.
                if (new Users().IsValidDomainName(customer.DomainName))
                {
                    throw new Exception("The Domain Name is already used.Please enter different domain name");
                }
                int? customerID = 0;
                Customers custs = new Customers();
                customerID = custs.CreateSubscriptionCustomer(customer);
                // A null or non-positive ID skips login creation, and since no exception occurred
                // the method then returns null.
                if (customerID > 0)
                {
                    try
                    {
                        // Builds the shop's first admin login from the customer's contact data:
                        // user name and email are both the contact email, and the password is the
                        // one posted with the customer.
                        User adminUser = new User();
                        UserResponse user = new UserResponse();
                        adminUser.FirstName = null;
                        adminUser.LastName = null;
                        adminUser.Name = customer.Name;
                        adminUser.Email = customer.ContactEmail;
                        adminUser.UserName = customer.ContactEmail;
                        adminUser.Password = customer.Password;
                        adminUser.PhoneNumber = customer.ContactNumber;
                        adminUser.CompanyName = customer.CompanyName;
                        adminUser.Department = string.Empty;
                        adminUser.JobPosition = string.Empty;
                        adminUser.RoleCode = "Webshop_Admin";
                        adminUser.WorkSite = string.Empty;
                        adminUser.City = string.Empty;
                        adminUser.Country = "IN";
                        adminUser.CurrencyID = 20;
                        adminUser.LanguageID = 1;
                        adminUser.EmailForInvoices = customer.ContactEmail;
                        adminUser.Address = customer.Address;
                        adminUser.Address2 = string.Empty;
                        adminUser.Address3 = string.Empty;
                        adminUser.PostalCode = string.Empty;
                        // issameAsInvoice is fixed to false, so only the else branch runs:
                        // delivery fields are emptied apart from country, email and contact
                        // person.
                        bool issameAsInvoice = false;
                        adminUser.isSameAsInvoiceAddress = issameAsInvoice;
                        if (issameAsInvoice)
                        {
                            adminUser.DeliveryCompanyName = adminUser.CompanyName;
                            adminUser.DeliveryPhoneNumber = adminUser.PhoneNumber;
                            adminUser.DeliveryAddress = adminUser.Address;
                            adminUser.DeliveryAddress2 = adminUser.Address2;
                            adminUser.DeliveryAddress3 = adminUser.Address3;
                            adminUser.DeliveryCity = adminUser.City;
                            adminUser.DeliveryCountry = adminUser.Country;
                            adminUser.DeliveryEmail = adminUser.Email;
                            adminUser.DeliveryContactPerson = adminUser.Name;
                            adminUser.DeliveryPostalCode = adminUser.PostalCode;
                            adminUser.DeliveryInstructions = string.Empty;
                        }
                        else
                        {
                            adminUser.DeliveryCompanyName = string.Empty;
                            adminUser.DeliveryPhoneNumber = string.Empty;
                            adminUser.DeliveryAddress = string.Empty;
                            adminUser.DeliveryAddress2 = string.Empty;
                            adminUser.DeliveryAddress3 = string.Empty;
                            adminUser.DeliveryCity = string.Empty;
                            adminUser.DeliveryCountry = "IN";
                            adminUser.DeliveryEmail = adminUser.Email;
                            adminUser.DeliveryContactPerson = adminUser.Name;
                            adminUser.DeliveryInstructions = string.Empty;
                            adminUser.DeliveryPostalCode = string.Empty;
                        }
                        adminUser.VAT = string.Empty;
                        adminUser.PanNumer = string.Empty;
                        adminUser.IsRequireUsersApproved = true;
                        adminUser.isDeleted = false;
                        adminUser.PaymentByCard = false;
                        adminUser.PaymentByInvoice = false;
                        adminUser.DiscountPercentage = 0.0;
                        adminUser.EANNumber = string.Empty;
                        adminUser.FirstLogin = true;
                        adminUser.UserType = "U";
                        // Ties the admin login to the newly created customer and its domain.
                        adminUser.CustomerID = customerID;
                        adminUser.DomainName = customer.DomainName;
                        BulkCreationController bulkCreationController = new BulkCreationController();
                        // PostUser returns the created user and fills ObjCreationError through its
                        // out parameter.
                        user = bulkCreationController.PostUser(adminUser, out ObjCreationError);
                        // A "Fail" message records the error; any other message sends the welcome
                        // mail that carries the admin password.
                        if (user.Messgae == "Fail")
                        {
                            lstCreationError.Add(ObjCreationError);
                        }
                        else
                        {
                            UsersController ObjUserController = new UsersController();
                            var userObj = ObjUserController.SendMailToUser(customer.Name, customer.ContactEmail, adminUser.Password, customer.ContactEmail, customer.CompanyName, "en", customerID, null, customer.DomainName,"Y", true);

                        }
                        // The new user and customer IDs are stamped onto the returned
                        // CreationError so the caller receives them on success too; if PostUser
                        // left it null, the exception raised here is handled by the catch below.
                        ObjCreationError.UserID = user.UserID;
                        ObjCreationError.CustomerID = customerID;
                    }
                    catch (Exception ex)
                    {
                        // Reached after the customer already exists, so the message speaks of the
                        // login only; the ?? keeps any error object PostUser already filled.
                        ObjCreationError = ObjCreationError ?? new CreationError();
                        ObjCreationError.Error = "Unable to create the login.Please try again";
                        ObjCreationError.UserName = customer.Name;
                        lstCreationError.Add(ObjCreationError);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures before or during customer creation, including the domain check
                // and a missing theme, and reports them under the customer name.
                ObjCreationError = ObjCreationError ?? new CreationError();
                ObjCreationError.Error = "Unable to create the Customer.Please try again";
                ObjCreationError.UserName = customer.Name;
                lstCreationError.Add(ObjCreationError);
            }
            // Null when creation returned no positive ID; otherwise the object carries either IDs
            // or an error message.
            return ObjCreationError;
        }

        [HttpPost]
        [Route("api/{language_id}/customersWithValidation")]
        public int? CreateCustomerWithValidation(Customer customer)
        {
            ModelStateDictionary modelstate = new ModelStateDictionary();
            // DomainName and ImageName are required; null or "" fails with a 400 keyed
            // customer.MandatoryFields, a whitespace-only value passes, and the first failing
            // check ends the request.
            if (customer.DomainName == null || customer.DomainName == "")
            {
                modelstate.AddModelError("customer.MandatoryFields", "Please Enter Domain Name");
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelstate));
            }
            if (customer.ImageName == null || customer.ImageName == "")
            {
                modelstate.AddModelError("customer.MandatoryFields", "Please upload Logo");
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelstate));
            }
            // Same duplicate-language check for user guides as CreateCustomer, run only after the
            // mandatory fields pass.
            if (customer.UserGuides != null)
            {
                bool foundDoubles = false;
                for (int loopCounter1 = 0; loopCounter1 < customer.UserGuides.Count; loopCounter1++)
                {
                    foundDoubles = false;
                    for (int loopCounter2 = loopCounter1 + 1; loopCounter2 < customer.UserGuides.Count; loopCounter2++)
                    {
                        if (customer.UserGuides[loopCounter2].LanguageID == customer.UserGuides[loopCounter1].LanguageID)
                        {
                            foundDoubles = true;
                            break;
                        }
                    }
                    if (foundDoubles) break;
                }

                if (foundDoubles)
                {
                    modelstate.AddModelError("customer.UserGuides", "Double user guides for same language found in customer.UserGuides");
                    throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelstate));
                }
            }

            // Uses the same createCustomer call as CreateCustomer, so the two endpoints differ
            // only in the checks above.
            Customers custs = new Customers();
            return custs.createCustomer(customer);
        }


        /// <summary>
        /// Update a Customers 
        /// </summary>
        /// <param name="customer">Customer to update</param>
        /// <example>POST /api/customers/1234</example>
        /// <returns>Boolean flag</returns>
        [HttpPost]
        [Route("api/{language_id}/customers/{customerID}")]
        public bool UpdateCustomer(int customerID, Customer customer)
        {
            // Entries marked Delete are left out of the duplicate check on both sides, so guides
            // for language 1 marked Delete and Add in one request pass, letting a client replace a
            // guide for a language in a single update.
            if (customer.UserGuides != null)
            {
                bool foundDoubles = false;
                for (int loopCounter1 = 0; loopCounter1 < customer.UserGuides.Count; loopCounter1++)
                {
                    foundDoubles = false;
                    if (customer.UserGuides[loopCounter1].Action != ActionOptions.Delete)
                    {
                        for (int loopCounter2 = loopCounter1 + 1; loopCounter2 < customer.UserGuides.Count; loopCounter2++)
                        {
                            if (customer.UserGuides[loopCounter2].Action != ActionOptions.Delete)
                            {
                                if (customer.UserGuides[loopCounter2].LanguageID == customer.UserGuides[loopCounter1].LanguageID)
                                {
                                    foundDoubles = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (foundDoubles) break;
                }

                if (foundDoubles)
                {
                    ModelStateDictionary modelstate = new ModelStateDictionary();
                    modelstate.AddModelError("customer.UserGuides", "Double user guides for same language found in customer.UserGuides");
                    throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelstate));
                }
            }
            bool isCustomerUpdated;
            Customers custs = new Customers();
            // Notifications below are sent only when the data layer reports the update succeeded.
            isCustomerUpdated = custs.updateCustomer(customer, customerID);
            if (isCustomerUpdated)
            {
                // Subscription details are looked up by customer; SMS needs both the
                // subscription's IsSMSEnabled and the IsSaasSMS flag from the base controller.
                var subscriptionDetails = new Users().GetSubScriptionDetails(null, customerID);
                if (subscriptionDetails.IsSMSEnabled && IsSaasSMS)
                {
                    new SMSController().SMSSend(customer.ContactNumber, "ChildShopRequest", "en", null, 0);
                }
                // The ChildShopCreate mail goes to the contact email whether or not an SMS was
                // sent.
                new UsersController().SendUserMail("", "", customer.ContactEmail, "", "en", customerID, "", "", false, false, "ChildShopCreate", false, customer.CompanyName, null, null, null);
            }
            return isCustomerUpdated;
        }



        /// <summary>
        /// Update customer supplier 
        /// </summary>
        /// <param name="cs">Customer_Supplier to update</param>
        /// <example>PUT /api/customer_supplier/</example>
        /// <returns>Boolean flag</returns>
        [HttpPut]
        [Route("api/{language_id}/customer_supplier")]
        public bool UpdateCustomerSupplier(CustomerSupplier cs)
        {
            Customers custs = new Customers();
            // Passes the customer-supplier link straight to the data layer and returns its success
            // flag.
            return custs.updateCustomerSupplier(cs);
        }

        /// <summary>
        /// Delete Customers 
        /// </summary>
        /// <param name="id">Customer to delete ID</param>
        /// <example>DELETE /api/customers/1234</example>
        /// <returns>Boolean flag</returns>
        [HttpDelete]
        [Route("api/{language_id}/customers/{id}")]
        public bool DeleteCustomer(int id)
        {
            Customers custs = new Customers();
            // Returns the data layer's success flag for deleting the customer with this ID.
            return custs.deleteCustomer(id);
        }

        /// <summary>
        /// The route-less public method checks a domain with an optional customerID from the query
        /// string, which stays null when missing or non-numeric.
        /// </summary>
        public bool GetDomainExist(string domain)
        {
            bool isvalid = false;
            int? customerID = null;

            if (HttpContext.Current.Request.QueryString["customerID"] != null)
            {
                int tempcustomerID = 0;
                if (Int32.TryParse(HttpContext.Current.Request.QueryString["customerID"].ToString(), out tempcustomerID))
                {
                    customerID = tempcustomerID;
                }
            }
            isvalid = new Customers().isDomainExist(domain, customerID);
            return isvalid;
        }

        /// <summary>
        /// Gets all the Customers List.
        /// </summary>
        /// <example>GET /api/customers/list</example>
        /// <returns>DataTable</returns>
        [HttpGet]
        [Route("api/{language_id}/customers/list")]
        public System.Data.DataTable GetCustomersList()
        {
            // The three optional filters are parsed alike: an absent or non-numeric value leaves
            // each one null.
            int? parentCustomerID = null;
            if (HttpContext.Current.Request.QueryString["ParentCustomerID"] != null)
            {
                int temp = 0;
                if (Int32.TryParse(HttpContext.Current.Request.QueryString["ParentCustomerID"].ToString(), out temp))
                {
                    parentCustomerID = temp;
                }
            }
            int? UsersupplierID = null;
            if (HttpContext.Current.Request.QueryString["userSupplierID"] != null)
            {
                int temp = 0;
                if (Int32.TryParse(HttpContext.Current.Request.QueryString["userSupplierID"].ToString(), out temp))
                {
                    UsersupplierID = temp;
                }
            }

            int? userUndersupplierID = null;
            if (HttpContext.Current.Request.QueryString["userUndersupplierID"] != null)
            {
                int temp = 0;
                if (Int32.TryParse(HttpContext.Current.Request.QueryString["userUndersupplierID"].ToString(), out temp))
                {
                    userUndersupplierID = temp;
                }
            }

            bool returnParentShops = HttpContext.Current.Request.QueryString["returnParentCustomer"] != null && HttpContext.Current.Request.QueryString["returnParentCustomer"].ToString().ToLower() == "true" ? true : false;
            // Unlike GetCustomers, ordering by name here is a plain bool, so absence means false
            // rather than null.
            bool isOrderbyname = HttpContext.Current.Request.QueryString["isOrderbyname"] != null && HttpContext.Current.Request.QueryString["isOrderbyname"].ToString().ToLower() == "true" ? true : false;
            DataTable customersTable = new DataTable();
            // The empty DataTable created above is replaced by the data layer's result.
            customersTable = new Customers().getCustomersList(parentCustomerID, UsersupplierID, userUndersupplierID, returnParentShops, isOrderbyname);
            if (customersTable != null || customersTable.Rows.Count < 0)
                return customersTable;
            else
                throw new Exception("No Customers exist.");
        }

        public string GetCustomerLanguage(string cName)
        {
            // The "dk" start value is overwritten unconditionally, so the result is whatever
            // getCustomerLanguage returns, null included.
            string defaultLanguage = "dk";

            defaultLanguage = new Customers().getCustomerLanguage(cName);

            return defaultLanguage;
        }

        [HttpGet]
        [Route("api/{language_id}/customers/subdomain")]
        public HttpResponseMessage GetSubDomain()
        {
            // Both lookup keys are optional; a missing one stays null and simply fails to match.
            string customerName = null;
            if (HttpContext.Current.Request.QueryString["customerName"] != null)
            {
                customerName = HttpContext.Current.Request.QueryString["customerName"].ToString();
            }
            string domain = null;
            if (HttpContext.Current.Request.QueryString["domain"] != null)
            {
                domain = HttpContext.Current.Request.QueryString["domain"].ToString();
            }
            // Subdomain.xml is read from the application base directory on every request, so edits
            // to the file apply without a restart.
            XDocument xdoc = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "/Subdomain.xml");
            // Takes the first Customer element whose Name equals customerName or whose Domain
            // equals domain, case-sensitively; every Customer element needs Name and Domain
            // children, and the match needs a Subdomain child, or the lookup throws.
            var counterSubDomain = xdoc.Descendants("Customer").Where(o => o.Element("Name").Value == customerName || o.Element("Domain").Value == domain).Select(o => o.Element("Subdomain").Value).FirstOrDefault();
            // The body is built by string concatenation, so no match yields {"Subdomain":""}
            // because concatenating null adds nothing.
            var response = new HttpResponseMessage()
            {
                Content = new StringContent("{\"Subdomain\":\"" + counterSubDomain + "\"}", System.Text.Encoding.UTF8, "application/xml")
            };
            return response;
        }


        /// <summary>
        /// Updates WebshopDropdownStatus 
        /// </summary>
        /// <example>PUT /api/UpdateWebshopdropdownStatus</example>
        /// <returns>Boolean flag</returns>
        [HttpPut]
        [Route("api/{language_id}/UpdateWebshopdropdownStatus")]
        public bool UpdateWebshopdropdownStatus(WebshopDropdownStatus cs)
        {
            // Passes the dropdown status to the data layer and returns its flag.
            return new Customers().UpdateWebshopdropdownStatus(cs);
        }


        /// <summary>
        /// Updates Openbook Status 
        /// </summary>
        /// <example>PUT /api/UpdateOpenbookStatus</example>
        /// <returns>Boolean flag</returns>
        [HttpPut]
        [Route("api/{language_id}/UpdateOpenbookStatus")]
        public bool UpdateOpenbookStatus(OpenbookStatus openbook)
        {
            // Passes the open-book status to the data layer and returns its flag.
            return new Customers().UpdateOpenbookStatus(openbook);
        }


        /// <summary>
        /// Updates Webshop Status
        /// </summary>
        /// <example>PUT /api/UpdateWebshopPublish</example>
        /// <returns>Boolean flag</returns>
        [HttpPut]
        [Route("api/{language_id}/UpdateWebshopPublish")]
        public bool UpdateWebshopPublish(WebshopStatus webshop)
        {
            // The publish endpoint is backed by Customers.UpdateWebshopStatus.
            return new Customers().UpdateWebshopStatus(webshop);
        }
        /// <summary>
        /// Gets all the sub domains.
        /// </summary>
        /// <example>GET /api/customers/subdomains</example>
        /// <returns>XDocument</returns>
        [HttpGet]
        [Route("api/{language_id}/customers/subdomains")]
        public XDocument GetSubDomains()
        {
            // Returns the whole Subdomain.xml document; xdoc.Document is the same document that
            // was loaded.
            XDocument xdoc = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "/Subdomain.xml");
            return xdoc.Document;
        }


        /// <summary>
        /// Get Webshop side menu details
        /// </summary>
        /// <example>GET /api/customers/GetWebshopSideMenuDetails</example>
        /// <returns>Side menu details</returns>
        [HttpGet]
        [Route("api/{language_id}/customers/GetWebshopSideMenuDetails")]
        public List<WebshopSideMenuModal> GetWebshopSideMenuDetails()
        {
            List<WebshopSideMenuModal> objchildshop = new List<WebshopSideMenuModal>();
            // Both IDs are optional and passed on as null when absent.
            int? customerID = QueryStringHelper.GetInt(HttpContext.Current, "CustomerID");
            int? userID = QueryStringHelper.GetInt(HttpContext.Current, "UserID");
            objchildshop = new Customers().GetWebshopSideMenuDetails(customerID, userID);
            return objchildshop;
        }


        /// <summary>
        /// Gets a single bank detail of the parentcustomer with the specified parentcustomerid.
        /// </summary>
        /// <example>GET /api/{language_id}/customers/GetParentBankDetails/parentcustomerID</example>
        /// <returns>BankDetails</returns>
        [HttpGet]
        [Route("api/{language_id}/customers/GetParentBankDetails/{parentcustomerID}")]
        public BankDetails GetBankDetails(int parentcustomerID)
        {
            BankDetails objbankdetails = new BankDetails();
            // The empty BankDetails created above is replaced by whatever the data layer returns
            // for this parent customer.
            objbankdetails = new Customers().getBankDetails(parentcustomerID);
            return objbankdetails;
        }

        /// <summary>
        /// Get Reward Credit History
        /// </summary>
        /// <param name="id">Customer ID</param>
        [HttpGet]
        [Route("api/{language_id}/customer/RewardCredit/{id}")]
        public List<RewardPoints> GetRewardCreditDetails(int id)
        {
            // Credit history for the customer ID in the route, returned as the data layer builds
            // it.
            var addCreditHIstroy = new Customers().GetRewaredCreditHistroy(id);
            return addCreditHIstroy;
        }

        /// <summary>
        /// Get Used Reward and total Reward
        /// </summary>
        /// <param name="id">Customer ID</param>
        [HttpGet]
        [Route("api/{language_id}/customer/RewardUsedss/{id}")]
        public List<RewardUsage> GetUsedRewardHistory(int id)
        {
            // Served under the RewardUsedss route, separate from RewardUsed, which returns the
            // paged statement below.
            var usedRewardHistory = new Customers().UsedRewardHistory(id);
            return usedRewardHistory;
        }


        /// <summary>
        /// Added Reward Points to Childshop.
        /// </summary>
        /// <example>POST /api/customer/AddReward</example>
        /// <returns>int</returns>
        [HttpPost]
        [Route("api/{language_id}/customer/AddReward")]
        public int PostAddRewards(AddRewards ObjAddRewards)
        {
            // The data layer's result code drives the response: 0 and 1 become 400 errors with
            // different messages, 2 triggers the welcome and credit notifications, and any other
            // value is returned without notifications.
            int RewardCredit = new Customers().CreditRewardPoints(ObjAddRewards);
            if (RewardCredit == 0)
            {
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Please try after sometime"));
            }
            else if (RewardCredit == 1)
            {
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Campaign already Added for the User"));
            }
            else if (RewardCredit == 2)
            {
                // Two mails are sent for code 2, a welcome mail and a credit confirmation, both
                // carrying the campaign and point values.
                new UsersController().SendUserMail("", "", ObjAddRewards.Email, "", "en", ObjAddRewards.UserId, "", "", false, false, "ChildWelcomeMail", false, "", ObjAddRewards.CampaignId, ObjAddRewards.RewardPoints, null);
                new UsersController().SendUserMail("", "", ObjAddRewards.Email, "", "en", ObjAddRewards.UserId, "", "", false, false, "RewardCreditSuccess", false, "", ObjAddRewards.CampaignId, ObjAddRewards.RewardPoints, null);
                // Subscription details are looked up by user here, not by customer as in
                // UpdateCustomer.
                var subscriptionDetails = new Users().GetSubScriptionDetails(ObjAddRewards.UserId, null);
                if (subscriptionDetails.IsSMSEnabled && IsSaasSMS)
                {
                    new SMSController().SMSSend(ObjAddRewards.PhoneNumber, "WelcomeSMS", "en", ObjAddRewards.UserId, 0);
                    new SMSController().SMSSend(ObjAddRewards.PhoneNumber, "RewardPointsCredited", "en", ObjAddRewards.UserId, 0);
                }
            }
            // On success the client receives the code itself, for example 2.
            return RewardCredit;
        }

        /// <summary>
        /// Get Reward Statement
        /// </summary>
        /// <example>GET /api/customer/RewardUsed/customerId</example>
        [HttpGet]
        [Route("api/{language_id}/customer/RewardUsed/{id}")]
        public AddHistory GetRewardStatement(int id)
        {
            // Defaults of size 1 and page 1 apply when the keys are absent; a present but
            // non-numeric value makes TryParse set the variable to 0, so "?pageSize=x" sends 0,
            // not 1.
            int PageSize = 1;
            int PageIndex = 1;
            if (HttpContext.Current.Request.QueryString["pageSize"] != null)
            {
                Int32.TryParse(HttpContext.Current.Request.QueryString["pageSize"].ToString(), out PageSize);
            }

            if (HttpContext.Current.Request.QueryString["pageIndex"] != null)
            {
                Int32.TryParse(HttpContext.Current.Request.QueryString["pageIndex"].ToString(), out PageIndex);
            }
            var objRewards = new Customers().RewardStatement(id, PageSize, PageIndex);
            // Echoes the paging values used so the client can tell which page it received.
            AddHistory rewards = new AddHistory() { PageIndex = PageIndex, PageSize = PageSize, Summary = objRewards };
            return rewards;
        }

        /// <summary>
        /// Get Campaign Master 
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/customer/Campaign")]
        public DataTable GetCampagn()
        {
            // Returns the campaign master table from the data layer as is.
            var lstcampaign = new Customers().GetCampaignMaster();
            return lstcampaign;
        }

        /// <summary>
        /// Get Reward Points 
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/customer/GetRewardPoints/{Id}")]
        public DataTable GetRewardPoints(int Id)
        {
            // Reward points for the given ID, returned as the data layer's table.
            var lstcampaign = new Customers().GetRewardPoints(Id);
            return lstcampaign;
        }



        /// <summary>
        /// Get ChildShops 
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/customer/childshops")]
        public List<Customer> GetChildShops()
        {
            try
            {
                string languageCode = RequestContext.RouteData.Values["language_id"] as string;
                int? parentCustomerID = null;
                // parentCustomerID is required and must be an integer; its absence raises an
                // HttpResponseException inside the try.
                if (HttpContext.Current.Request.QueryString["parentCustomerID"] != null && Int32.TryParse(HttpContext.Current.Request.QueryString["parentCustomerID"].ToString(), out int customerID))
                {
                    parentCustomerID = customerID;
                }
                else
                {
                    throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "parentCustomerID field is required."));
                }
                DateTime? orderPlacedFromDate = null;
                if (HttpContext.Current.Request.QueryString["orderPlacedFromDate"] != null)
                {
                    if (DateTime.TryParse(HttpContext.Current.Request.QueryString["orderPlacedFromDate"].ToString(), out DateTime fromDate))
                    {
                        // The from-date is cut to midnight so the whole first day is included.
                        orderPlacedFromDate = fromDate.Date;
                    }
                }
                DateTime? orderPlacedToDate = null;
                if (HttpContext.Current.Request.QueryString["orderPlacedToDate"] != null)
                {
                    if (DateTime.TryParse(HttpContext.Current.Request.QueryString["orderPlacedToDate"].ToString(), out DateTime toDate))
                    {
                        // The to-date is moved to the last second of that day, so a to-date of day
                        // D covers up to D 23:59:59; unparseable dates leave the bound null.
                        orderPlacedToDate = toDate.Date.AddDays(1).AddSeconds(-1);
                    }
                }
                int? userID = null;
                if (HttpContext.Current.Request.QueryString["UserID"] != null)
                {
                    // The user filter is optional and stays null when missing or non-numeric.
                    if (Int32.TryParse(HttpContext.Current.Request.QueryString["UserID"].ToString(), out int nUserID))
                    {
                        userID = nUserID;
                    }
                }
                var customers = new Customers().GetChildShops(parentCustomerID, orderPlacedFromDate, orderPlacedToDate, userID);
                return customers;

            }
            catch (Exception)
            {
                // Every exception from the try block leaves as this 500 response with a fixed
                // message; the original detail is not returned.
                var resp = new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = new StringContent("Error getting child shops: "),
                    ReasonPhrase = "Error getting child shops"
                };
                throw new HttpResponseException(resp);
            }
        }


        #region for smartworkUsers

        /// <summary>
        /// Validate User Request
        /// </summary>
        /// <param name="user"></param>
        /// <param name="ObjCreationError"></param>
        /// <returns></returns>
        public int ValidateRequest(User user, out CreationError ObjCreationError)
        {
            // Returns 0 when all checks pass and 1 at the first failure, with the reason in
            // ObjCreationError.Error.
            ObjCreationError = new CreationError();
            try
            {
                // Reading UserName first means a null user throws here and the catch reports a
                // generic validation failure.
                ObjCreationError.UserName = user.UserName;
                // Checks run in a fixed order, Email, Name, FirstName, LastName, PhoneNumber,
                // RewardPoints, RoleCode, Password, and only the first failure is reported, so a
                // user missing both LastName and PhoneNumber hears only about LastName.
                if (string.IsNullOrEmpty(user.Email))
                {
                    ObjCreationError.Error = "Email Number Should Not be Empty";
                    return 1;
                }
                if (string.IsNullOrEmpty(user.Name))
                {
                    ObjCreationError.Error = "Name Should Not be Empty";
                    return 1;
                }
                if (string.IsNullOrEmpty(user.FirstName))
                {
                    ObjCreationError.Error = "FirstName Should Not be Empty";
                    return 1;
                }
                if (string.IsNullOrEmpty(user.LastName))
                {
                    ObjCreationError.Error = "LastName Should Not be Empty";
                    return 1;
                }
                if (string.IsNullOrEmpty(user.PhoneNumber))
                {
                    ObjCreationError.Error = "PhoneNumber Should Not be Empty";
                    return 1;
                }
                // Null, zero and negative point values all fail.
                if (user.RewardPoints == null || user.RewardPoints <= 0)
                {
                    ObjCreationError.Error = "RewardPoints Should Not be Empty";
                    return 1;
                }
                if (string.IsNullOrEmpty(user.RoleCode))
                {
                    ObjCreationError.Error = "Role Should Not be Empty";
                    return 1;
                }
                if (string.IsNullOrEmpty(user.Password))
                {
                    ObjCreationError.Error = "Unable to generate Password";
                    return 1;
                }
            }
            catch (Exception ex)
            {
                ObjCreationError.Error = "Unble to Validate the Request.Please try after sometime";
                return 1;              
            }
            return 0;
        }

        /// <summary>
        /// Read once when the type is initialised; the PasswordSerious setting must exist, because
        /// ToString on a missing setting throws during type initialisation and stops every use of
        /// this controller.
        /// </summary>
        private static readonly string validChars = ConfigurationManager.AppSettings["PasswordSerious"].ToString();

        /// <summary>
        /// Create a random password
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        private static string CreateRandomPassword(int length = 6)
        {
            // Each character takes 4 random bytes as an unsigned integer modulo the number of
            // allowed characters, so with N characters a value of 1000 picks index 1000 % N; the
            // default length is 6.
            char[] chars = new char[length];
            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < length; i++)
                {
                    rng.GetBytes(buffer);
                    chars[i] = validChars[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)validChars.Length)];
                }
            }
            return new string(chars);
        }


        /// <summary>
        /// Get All Subscription
        /// </summary>
        /// <returns>DataTable</returns>
        [HttpGet]
        [Route("api/{language_id}/customer/GetallSubScriptions")]
        public DataTable GetallSubScriptions()
        {
            // Returns the subscription table from the data layer as is.
            return new Customers().GetAllSubscription();
        }

        /// <summary>
        /// Maintenance Screen
        /// </summary>
        /// <returns>bool</returns>
        [HttpGet]
        [Route("api/{language_id}/customer/MaintenanceScreen")]
        public bool MaintenanceScreen(string DomainName,string Status)
        {
            // A GET that passes DomainName and Status from the query string to the data layer and
            // returns its flag.
            return new Customers().MaintenanceScreen(DomainName,Status);
        }

        /// <summary>
        /// Maintenance Screen
        /// </summary>
        /// <returns>bool</returns>
        [HttpGet]
        [Route("api/{language_id}/customer/MaintenanceScreenStatus")]
        public bool MaintenanceScreenStatus(string DomainName)
        {
            // Returns the maintenance flag the data layer holds for the domain.
            return new Customers().MaintenanceScreenStatus(DomainName);
        }

        #region INB Encryption Decryption Methods
        /// <summary>
        /// Password for the PFX file that INBRSADecryptionNew imports; like the paths below it is
        /// read once at type initialisation and must exist in AppSettings.
        /// </summary>
        private static readonly string PrivateCertificateKey = ConfigurationManager.AppSettings["INBPrivateCertificateKey"].ToString();
        /// <summary>
        /// IV shared by every encrypt and decrypt call made through EncryptRequest and
        /// DecryptRequest; the other party must use the same bytes for GCM to succeed.
        /// </summary>
        private static readonly byte[] AesGcmIV = Convert.FromBase64String("XcFYLk2bwVKkgT8ulnmc8w==");
        /// <summary>
        /// Certificate whose public key wraps the AES key in EncryptRequest.
        /// </summary>
        private static readonly string INBPublicKeyCertPath = ConfigurationManager.AppSettings["INBYONOPublicKeyCertPath"].ToString();
        /// <summary>
        /// PFX file whose private key unwraps the incoming AES key in DecryptRequest.
        /// </summary>
        private static readonly string INBSBIPrivateKeyCertPath = ConfigurationManager.AppSettings["INBSBIPrivateKeyCertPath"].ToString();
        /// <summary>
        /// These two fields read the same settings as the two fields above.
        /// </summary>
        private static readonly string SBIPublicKeyCertPath = ConfigurationManager.AppSettings["INBYONOPublicKeyCertPath"].ToString();
        private static readonly string SBIPrivateKeyCertPath = ConfigurationManager.AppSettings["INBSBIPrivateKeyCertPath"].ToString();
        /// <summary>
        /// Generate Secret Key
        /// </summary>
        /// <returns></returns>
        private static INBEncDecRequest AESSymenticKeyGeneration()
        {           
            // Returns the new key in two forms: raw bytes for AES and Base64 text for RSA
            // wrapping; a failure returns null instead of throwing.
            INBEncDecRequest objAESKey = new INBEncDecRequest();
            try
            {
                using (var aes = System.Security.Cryptography.Aes.Create("AES"))
                {
                    // A fresh random key is made on every call, so each encrypted payload carries
                    // its own key.
                    aes.GenerateKey();
                    objAESKey.SecretKey = aes.Key;//Encryption and decryption process for AES only requires the Secret Key
                    objAESKey.Key = Convert.ToBase64String(aes.Key);
                }
            }
            catch (Exception ex)
            {
                objAESKey = null;
            }
            return objAESKey;
        }

        /// <summary>
        /// Encrypt data with AES-GCM
        /// </summary>
        /// <param name="plaintext"></param>
        /// <param name="key"></param>
        /// <param name="IV"></param>
        /// <returns></returns>
        public static string encrypt(string plaintext, byte[] key, byte[] IV)
        {           
          
            // Uses AES in GCM mode with a 128-bit tag; the text is turned into ASCII bytes, so
            // non-ASCII characters become '?' before encryption.
            byte[] encMessage = null;
            try
            {
                // Logs only the plaintext length.
                CommonUtils.WriteLogFile("Step1::encrypt", Convert.ToString(plaintext.Length));
                javax.crypto.Cipher cipher = javax.crypto.Cipher.getInstance("AES/GCM/NoPadding");
                javax.crypto.spec.SecretKeySpec keySpec = new javax.crypto.spec.SecretKeySpec(key, "AES");
                javax.crypto.spec.GCMParameterSpec gCMParameterSpec = new javax.crypto.spec.GCMParameterSpec(128, IV);
                cipher.init(javax.crypto.Cipher.ENCRYPT_MODE, keySpec, gCMParameterSpec);                
                // doFinal in GCM mode returns the ciphertext with the authentication tag appended,
                // and decrypt expects that same layout.
                encMessage = cipher.doFinal(System.Text.Encoding.ASCII.GetBytes(plaintext));
                CommonUtils.WriteLogFile("step2 ::encrypt", Convert.ToString(encMessage));

            }
            catch (Exception ex)
            {
                // A failure is logged and encMessage stays null, so Convert.ToBase64String then
                // throws and the caller sees an ArgumentNullException.
                CommonUtils.WriteLogFile("encrypt:Exception", ex.Message);
                CommonUtils.Log4NetWriteException("INBController:encrypt", ex, "PelviLinAPIRequestProcess");
            }
            return Convert.ToBase64String(encMessage);

        }

        /// <summary>
        /// Encrypt the secret key with the public key certificate
        /// </summary>
        /// <param name="SecretKey"></param>
        /// <param name="publicCertificatePath"></param>
        /// <returns></returns>
        private static string INBRSAEncryptionNew(string SecretKey, string publicCertificatePath)
        {            
            // Returns the wrapped key as Base64, or null after logging when any step fails.
            string strBase64OutPut = "";
            try
            {
                // The configured value is a virtual path, mapped here to a file on disk.
                string PublicCertificateFilePath = System.Web.Hosting.HostingEnvironment.MapPath(publicCertificatePath);
                // The incoming key is the Base64 form from AESSymenticKeyGeneration, decoded back
                // to the raw key bytes before wrapping.
                byte[] secretkeyByte = Convert.FromBase64String(SecretKey);
                System.Security.Cryptography.X509Certificates.X509Certificate2Collection certCollection = new System.Security.Cryptography.X509Certificates.X509Certificate2Collection();
                certCollection.Import(PublicCertificateFilePath);
                System.Security.Cryptography.X509Certificates.X509Certificate2 certf2 = certCollection[0];
                System.Security.Cryptography.X509Certificates.X509Certificate2 certs = new System.Security.Cryptography.X509Certificates.X509Certificate2(PublicCertificateFilePath);
                // The cast requires the certificate's public key to be an
                // RSACryptoServiceProvider; any other key type throws and yields null.
                using (System.Security.Cryptography.RSACryptoServiceProvider rsa =
                (System.Security.Cryptography.RSACryptoServiceProvider)certs.PublicKey.Key)
                {
                    // PKCS#1 v1.5 padding, which INBRSADecryptionNew uses to unwrap.
                    byte[] encryptedData = rsa.Encrypt(secretkeyByte, System.Security.Cryptography.RSAEncryptionPadding.Pkcs1);
                    strBase64OutPut = Convert.ToBase64String(encryptedData);
                }
            }
            catch (Exception ex)
            {
                strBase64OutPut = null;
                CommonUtils.WriteLogFile("INBRSAEncryptionNew:Exception", ex.Message);
                CommonUtils.Log4NetWriteException("INBController:INBRSAEncryptionNew", ex, "PelviLinAPIRequestProcess");

            }
            return strBase64OutPut;
        }

        /// <summary>
        /// Decrypt data with AES-GCM
        /// </summary>
        /// <param name="cipherText"></param>
        /// <param name="key"></param>
        /// <param name="IV"></param>
        /// <returns></returns>
        public static string decrypt(string cipherText, byte[] key, byte[] IV)
        {

            // Mirrors encrypt: same algorithm, 128-bit tag and IV, with the input expected as
            // Base64 of ciphertext followed by tag.
            byte[] plainTextBytes = null;
            try
            {
                javax.crypto.Cipher cipher = javax.crypto.Cipher.getInstance("AES/GCM/NoPadding");
                javax.crypto.spec.SecretKeySpec keySpec = new javax.crypto.spec.SecretKeySpec(key, "AES");
                javax.crypto.spec.GCMParameterSpec gCMParameterSpec = new javax.crypto.spec.GCMParameterSpec(128, IV);
                cipher.init(javax.crypto.Cipher.DECRYPT_MODE, keySpec, gCMParameterSpec);
                // doFinal checks the GCM tag, so a wrong key, wrong IV or altered data throws
                // here.
                plainTextBytes = cipher.doFinal(Convert.FromBase64String(cipherText));
            }
            catch (Exception ex)
            {
            }

            // After a failure plainTextBytes is null and GetString throws, so the error reaches
            // DecryptRequest's catch.
            return System.Text.Encoding.ASCII.GetString(plainTextBytes);

        }

        /// <summary>
        /// INBRSADecryptionNew
        /// </summary>
        /// <param name="Base64EncryptedData"></param>
        /// <param name="privateCertificatePath"></param>
        /// <returns></returns>
        public static string INBRSADecryptionNew(string Base64EncryptedData, string privateCertificatePath)
        {
            // Unwraps an RSA-encrypted AES key with a PFX private key and returns it as Base64, or
            // null when the certificate has no private key or any step fails.
            string strDecryptedString = null;
            try
            {
                CommonUtils.WriteLogFile("Step1.1::DecryptRequest", Convert.ToString(Base64EncryptedData + privateCertificatePath + AesGcmIV));
                string privateKeyFilePath = System.Web.Hosting.HostingEnvironment.MapPath(privateCertificatePath);
                CommonUtils.WriteLogFile("Step1.2::DecryptRequest", Convert.ToString(Base64EncryptedData + privateKeyFilePath + AesGcmIV));

                // An empty mapped path falls back to a fixed file path.
                if (string.IsNullOrEmpty(privateKeyFilePath))
                {
                    privateKeyFilePath = @"C:\\Users\\demo-user\\Source\\Repos\\Rewardkart\\WebService\\Certificate\\shop.example 2021-22.pfxx";
                }
                byte[] secretKeyDecodeBase64 = Convert.FromBase64String(Base64EncryptedData);
                System.Security.Cryptography.X509Certificates.X509Certificate2Collection certCollection = new System.Security.Cryptography.X509Certificates.X509Certificate2Collection();
                // Imports the PFX with the configured password into the machine key set and
                // persists the key, so the process needs rights to that store.
                certCollection.Import(File.ReadAllBytes(privateKeyFilePath), PrivateCertificateKey, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.MachineKeySet |
    System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.PersistKeySet);
                System.Security.Cryptography.X509Certificates.X509Certificate2 certf2 = new System.Security.Cryptography.X509Certificates.X509Certificate2();
                certf2 = certCollection[0];
                CommonUtils.WriteLogFile("Step1.3::DecryptRequest", Convert.ToString(Base64EncryptedData + privateKeyFilePath + AesGcmIV));

                // Without a private key the method returns null and DecryptRequest fails when it
                // decodes the key.
                if (certf2.HasPrivateKey)
                {
                    using (System.Security.Cryptography.RSACryptoServiceProvider rsa =
                    (System.Security.Cryptography.RSACryptoServiceProvider)certf2.PrivateKey)
                    {
                        // PKCS#1 v1.5 padding, matching INBRSAEncryptionNew; the result is
                        // Base64-encoded again so callers get the same form that the wrapping side
                        // took as input.
                        byte[] plaintextarr = rsa.Decrypt(secretKeyDecodeBase64, System.Security.Cryptography.RSAEncryptionPadding.Pkcs1);
                        strDecryptedString = Convert.ToBase64String(plaintextarr);
                    }
                }
                CommonUtils.WriteLogFile("Step1.3.1::DecryptRequest", Convert.ToString(Base64EncryptedData + privateKeyFilePath + AesGcmIV));
            }
            catch (Exception ex)
            {
                CommonUtils.WriteLogFile("Step1.4 Exception::DecryptRequest", Convert.ToString(ex));
                CommonUtils.Log4NetWriteException("INBContoller: INBRSADecryptionNew Exception", ex, "PelviLinAPIRequestProcess");
            }
            return strDecryptedString;
        }

        /// <summary>
        /// Encryption Public function
        /// </summary>
        /// <param name="RequestData"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("api/{language_id}/customer/EncryptRequest")]
        public EncResponse EncryptRequest(EncRequest RequestData)
        {
            // Order matters: make a fresh AES key, encrypt the data with it and the shared IV,
            // then wrap the key with the public certificate; the receiver needs both Data and Key.
            EncResponse encResponse = new EncResponse();
            try
            {
                CommonUtils.WriteLogFile("Step1::EncryptRequest", Convert.ToString(RequestData.Data.Length));
                INBEncDecRequest objAESKeyGen = AESSymenticKeyGeneration();

                // Uses the raw key bytes, while the next line wraps the Base64 form of the same
                // key.
                encResponse.Data = encrypt(RequestData.Data, objAESKeyGen.SecretKey, AesGcmIV); ;
                encResponse.Key = INBRSAEncryptionNew(objAESKeyGen.Key, INBPublicKeyCertPath);
                CommonUtils.WriteLogFile("Step4::EncryptRequest", Convert.ToString(encResponse.Key));

                // URL-encoding turns Base64 characters such as +, / and = into percent escapes so
                // both values survive as query-string parameters, which is how GetSmartWorkToken
                // receives them.
                encResponse.Data = HttpUtility.UrlEncode(encResponse.Data);
                encResponse.Key = HttpUtility.UrlEncode(encResponse.Key);
            }
            catch (Exception ex)
            {
                // Any exception returns the response filled so far, so a client may get empty or
                // partial fields instead of an error status.
                return encResponse;
            }
            return encResponse;
        }


        /// <summary>
        /// Encryption and Decryption Class
        /// </summary>
        public class INBEncDecRequest
        {
            /// <summary>
            /// SecretKey holds the raw AES key bytes and Key the same bytes as Base64.
            /// </summary>
            public byte[] SecretKey;
            public string Key;
        }




        /// <summary>
        /// Decryption Public Function 
        /// </summary>
        /// <param name="RequestData"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("api/{language_id}/customer/DecryptRequest")]
        public EncResponse DecryptRequest(DecRequest RequestData)
        {
            // Reverses EncryptRequest: unwrap the AES key with the private certificate, decode it
            // from Base64, then AES-GCM-decrypt the data with the shared IV.
            EncResponse encResponse = new EncResponse();
            try
            {
                CommonUtils.WriteLogFile("Step1::DecryptRequest", Convert.ToString(RequestData.Data + RequestData.Data + AesGcmIV));

                /* Decrpt secret key using Private certificate file pfx      */
                encResponse.Key = INBRSADecryptionNew(RequestData.Key, INBSBIPrivateKeyCertPath);
                CommonUtils.WriteLogFile("Step2::DecryptRequest", Convert.ToString(!string.IsNullOrEmpty(encResponse.Key)));

                // A null key from a failed unwrap makes this decode throw, and the catch returns
                // the response with Data still null.
                byte[] decryptedKey = Convert.FromBase64String(encResponse.Key);
                CommonUtils.WriteLogFile("Step3::DecryptRequest", Convert.ToString(RequestData.Data + RequestData.Data + AesGcmIV));
                // Data becomes the plaintext only when the GCM tag checks out.
                encResponse.Data = decrypt(RequestData.Data, decryptedKey, AesGcmIV);
                CommonUtils.WriteLogFile("Step4::DecryptRequest", Convert.ToString(RequestData.Data + RequestData.Data + AesGcmIV));

            }
            catch (Exception ex)
            {
                // Errors are not reported to the caller; an empty Data is the only sign of
                // failure.
                return encResponse;

            }
            return encResponse;
        }

        #endregion INB Encryption Decryption Methods
        /// <summary>
        /// Get Smart Work User and Token API
        /// </summary>
        /// <param name="Data"></param>
        /// <param name="Key"></param>
        /// <returns></returns>        
        [HttpGet]
        [Route("api/{language_id}/customer/GetSmartWorkToken")]
        public User GetSmartWorkToken(string Data,string Key)
        {
            // Starts as an empty User, which is what the caller gets back if any step fails.
            User response = new User();
            
            EncResponse DecryptData = new EncResponse();
            DecRequest requestData = new DecRequest();
            UsersController UsersController = new UsersController();
            SwuserToken swuserToken = new SwuserToken();
            Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
            string smartworkStatus = string.Empty;
            try
            {
                requestData.Data = Data;
                requestData.Key = Key;
                // A second controller instance serves only to reach DecryptRequest, which relies
                // on static members and not on the request.
                CustomersController customersController = new CustomersController();
                DecryptData = customersController.DecryptRequest(requestData);
                // The decrypted text must be key=value pairs joined by '&'; a null Data throws
                // here and ends in the catch with an empty User.
                string[] pairs = DecryptData.Data.Split('&');

                foreach(string pair in pairs)
                {
                    string[] keyValue = pair.Split('=');
                    // A pair must split into exactly two parts, so "a=b=c" or a bare "a" is
                    // skipped; a repeated key keeps its last value, and values are not
                    // URL-decoded.
                    if (keyValue.Length == 2)
                    {
                        string key = keyValue[0];
                        string value = keyValue[1];
                        keyValuePairs[key] = value;
                    }
                }

                // Extract values using keys
                swuserToken.UserName = keyValuePairs["UserName"];
                // All twelve keys must be present, because a missing one throws
                // KeyNotFoundException and the empty User is returned; note that the Address key
                // fills AddressLine1.
                swuserToken.Email = keyValuePairs["Email"];
                swuserToken.Mobile = keyValuePairs["Mobile"];
                swuserToken.FirstName = keyValuePairs["FirstName"];
                swuserToken.LastName = keyValuePairs["LastName"];
                swuserToken.CompanyName = keyValuePairs["CompanyName"];
                swuserToken.AddressLine1 = keyValuePairs["Address"];
                swuserToken.City = keyValuePairs["City"];
                swuserToken.Country = keyValuePairs["Country"];
                swuserToken.Pincode = keyValuePairs["Pincode"];
                swuserToken.SmartWorkEntityID = keyValuePairs["SmartWorkEntityID"];
                swuserToken.SWcompanyId = keyValuePairs["SWcompanyId"];



                // Finds or creates the user and gives it a fresh token.
                response = CreateSmartWorkUser(swuserToken);               
            }
            catch (Exception ex)
            {
                // Failures are logged and the empty User created at the start is returned.
                CommonUtils.WriteLogFile("Exception::GetSmartWorkToken", Convert.ToString(ex));
                CommonUtils.Log4NetWriteException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "LinkNetworkAPIRequestProcess");
            }
            return response;
        }

        /// <summary>
        /// Get Smart Work Token and Verify
        /// </summary>
        /// <returns></returns>        
        [HttpGet]
        [Route("api/{language_id}/customer/VerifySmartWorkToken")]
        public User VerifySmartWorkToken(string ClientToken)
        {
            // Tokens from CreateSmartWorkUser decrypt to timestamp-username-customerID; part 0,
            // stored in the variable named email, is therefore the timestamp and part 2 the
            // customer ID.
            string decData = DataLayer.Security.DecryptForAngular(ClientToken);
            ModelStateDictionary modelstate = new ModelStateDictionary();
            
            int UserID = 0;
            // A token with fewer than three '-' separated parts throws before the try block and
            // escapes this method.
            string email = decData.Split('-')[0];
            // A user name that itself contains '-' shifts the parts, so part 2 is no longer the
            // customer ID.
            string customerid = decData.Split('-')[2];
            int Customerid;
            // If parsing fails, TryParse leaves Customerid at 0, and that 0 is what the later
            // lookups receive.
            if (Int32.TryParse(customerid, out Customerid))
            {

            }
            User usr = new User();
            try
            {
                // The data layer checks the whole token; 0 or below is answered with a 400
                // response.
                UserID = new Users().VerifySmartWorkToken(ClientToken);
                if (UserID <= 0)
                {
                    modelstate.AddModelError("user.VerifyToken", "Invalid token or token Expired. Authentication failed");
                    throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelstate));
                }
                
                // The user is loaded for the customer ID taken from the token and marked as
                // accessed by a parent.
                usr = new Users().getUserAfterTokenVerified(UserID, Customerid, false);
                usr.IsParentAccessing = true;
                bool isReqApproval = false;
                // The two ifs together set RequireUsersApproval to the opposite of the customer's
                // setting: true becomes false and false becomes true.
                isReqApproval = new Customers().isRequireUsersApproval(Customerid);
                if (isReqApproval)
                {
                    usr.RequireUsersApproval = false;
                }
                if(!isReqApproval)
                {
                    usr.RequireUsersApproval = true;
                }

            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                CommonUtils.Log4NetWriteException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "LinkNetworkAPIRequestProcess");
            }
            return usr;
        }

        /// <summary>
        /// The smart-work portal's user, in the smart-work shop, with a new token to log in with (VerifySmartWorkToken).
        /// A user new to the shop is made with a generated password, which is mailed to it.
        /// </summary>
        public User CreateSmartWorkUser(SwuserToken swuserToken)
        {
            // Every SmartWork user is placed in this one customer, and the same number is written
            // into the token.
            const int SmartWorkCustomerID = 1120;
            // Name is trimmed, so a missing first or last name leaves no stray space, for example
            // "" + " " + "Doe" gives "Doe".
            User user = new User
            {
                UserName = swuserToken.UserName,
                Email = swuserToken.Email,
                FirstName = swuserToken.FirstName,
                LastName = swuserToken.LastName,
                Name = (swuserToken.FirstName + " " + swuserToken.LastName).Trim(),
                PhoneNumber = swuserToken.Mobile,
                CompanyName = swuserToken.CompanyName,
                Address = swuserToken.AddressLine1,
                City = swuserToken.City,
                Country = swuserToken.Country,
                PostalCode = swuserToken.Pincode,
                DeliveryAddress = swuserToken.AddressLine1,
                DeliveryCity = swuserToken.City,
                DeliveryCountry = swuserToken.Country,
                DeliveryPostalCode = swuserToken.Pincode,
                RewardPoints = swuserToken.RewardPoints,
                RoleCode = "User",
                UserType = "U",
                CustomerID = SmartWorkCustomerID,
                CurrencyID = 20,
                LanguageID = 1,
                IsRequireUsersApproved = true,
                isDeleted = false,
                Token = DataLayer.Security.EncryptForAngular(DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "-" + swuserToken.UserName + "-" + SmartWorkCustomerID)
            };
            // A result of 0 is taken to mean no user with this name exists in the customer, so one
            // is created below.
            int userID = new Users().UpdateSmartWorkToken(user.UserName, SmartWorkCustomerID, user.Token);
            if (userID == 0)
            {
                // A 10-character password is generated for new users only and sent in the welcome
                // mail.
                user.Password = GenerateRandomPassword(10);
                // A null UserID from PostUser becomes 0.
                userID = new BulkCreationController().PostUser(user, out CreationError creationError).UserID ?? 0;
                var mail = new UsersController().SendMailToUserSW(user.Name, user.UserName, user.Password, user.Email, user.CompanyName, "en", SmartWorkCustomerID, null, null, "N", true);
            }
            // Reloads the user from the data layer, so the caller gets the stored record rather
            // than the object built above.
            return new Users().getUser(userID, false, null);
        }

        /// <summary>
        /// Generate Random Password
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>        
        private static string GenerateRandomPassword(int length)
        {
            StringBuilder password = new StringBuilder();

            // 88 characters: 26 lower-case, 26 upper-case, 10 digits and 26 symbols.
            string characters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789!@#$%^&*()_+-=[]{}|;:,.<>?";

            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < length; i++)
                {
                    rng.GetBytes(buffer);
                    // Each 4-byte random value is taken modulo 88; a value of 1000 gives 1000 % 88
                    // = 32, which is 'G' because 'A' sits at index 26.
                    int index = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)characters.Length);
                    char c = characters[index];
                    password.Append(c);
                }
            }

            return password.ToString();
        }
        #endregion End for smartwork
        #region SMART WORK API Integration


        /// <summary>
        /// Encryption and Decryption Class
        /// </summary>
        public class EncResponse
        {
            /// <summary>
            /// Data is the ciphertext after EncryptRequest and the plaintext after DecryptRequest;
            /// Key is the wrapped key after EncryptRequest and the unwrapped Base64 AES key after
            /// DecryptRequest.
            /// </summary>
            public string Data { get; set; }
            public string Key { get; set; }
            public string EncodedData { get; set; }
        }

        /// <summary>
        /// EncRequest
        /// </summary>
        public class EncRequest
        {
            /// <summary>
            /// EncryptRequest reads only Data, the plaintext to encrypt.
            /// </summary>
            public string Data { get; set; }
            public string Key { get; set; }

        }

        /// <summary>
        /// DecRequest
        /// </summary>
        public class DecRequest
        {
            /// <summary>
            /// Data is the Base64 AES-GCM ciphertext with its tag; Key is the Base64 RSA-wrapped
            /// AES key.
            /// </summary>
            public string Data { get; set; }
            public string Key { get; set; }
        }
        #endregion end SMART WORK API Integration

    }
}
