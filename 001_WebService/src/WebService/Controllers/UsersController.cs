using DataLayer;
using Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using WebService.Utils;
 
namespace WebService.Controllers
{
    public partial class UsersController : BaseController<User>
    {
        /// <summary>
        /// Returns one user by ID. returnAllDeliveryAddresses is true only for the query text
        /// "true" in any letter case, and distributorUserID is passed only when it parses as an
        /// int, otherwise null. An id of 0 skips the database and returns an empty User. A non-zero
        /// id the data layer cannot find raises a plain Exception with the English User_Not_Found
        /// text, because language_id is fixed to "en" here rather than read from the route. The
        /// login actions and PutUser call this method directly to reload a user.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/users/{id}")]
        public User GetUser(int id)
        {
            User user = new User();
            string language_id = "en";
            bool returnAllDeliveryAddresses = HttpContext.Current.Request.QueryString["returnAllDeliveryAddresses"] != null && HttpContext.Current.Request.QueryString["returnAllDeliveryAddresses"].ToString().ToLower() == "true" ? true : false;
            int? distributorUserID =  null;
            int distributorUID;
            if (HttpContext.Current.Request.QueryString["distributorUserID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["distributorUserID"].ToString(), out distributorUID))
            {
                distributorUserID = distributorUID;
            }
            // This fresh object is the value returned when id is 0, since the data layer is not
            // called on that path.
            user = new User();
            if (id != 0)
            {
                DataLayer.Users Dusers = new DataLayer.Users();
                user = Dusers.getUser(id, returnAllDeliveryAddresses, distributorUserID);
            }
            if (user == null)
            {
                throw new Exception(MultiLingualResource.GetText("User_Not_Found", language_id));
            }
            return user;
        }

        /// <summary>
        /// Paged, filtered user list for one customer. Every text filter is trimmed and passed as
        /// null when absent or blank, so blank query values never reach the data layer as filters.
        /// roleID falls back to 0 and distributorUserID to null when absent or not an int, and
        /// includeDeleted is false on every call. Page size and index come from ApplyPaging with
        /// the key "Users".
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/users/list/{customerID}")]
        public BasePagingClass<User> GetUsers(int customerID)
        {
            bool includeDeleted = false;
            int roleID = 0;
            {
                int roleIDD;
                if (HttpContext.Current.Request.QueryString["roleID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["roleID"].ToString(), out roleIDD) ){
                    roleID = roleIDD;
                }
            }
            string username = null;
            if (HttpContext.Current.Request.QueryString["username"] != null && HttpContext.Current.Request.QueryString["username"].ToString().Trim() != "")
            {
                username = HttpContext.Current.Request.QueryString["username"].ToString().Trim();
            }
            string name = null;
            if (HttpContext.Current.Request.QueryString["name"] != null && HttpContext.Current.Request.QueryString["name"].ToString().Trim() != "")
            {
                name = HttpContext.Current.Request.QueryString["name"].ToString().Trim();
            }
            string companyName = null;
            if (HttpContext.Current.Request.QueryString["companyName"] != null && HttpContext.Current.Request.QueryString["companyName"].ToString().Trim() != "")
            {
                companyName = HttpContext.Current.Request.QueryString["companyName"].ToString().Trim();
            }
            string email = null;
            if (HttpContext.Current.Request.QueryString["email"] != null && HttpContext.Current.Request.QueryString["email"].ToString().Trim() != "")
            {
                email = HttpContext.Current.Request.QueryString["email"].ToString().Trim();
            }
            string country = null;
            if (HttpContext.Current.Request.QueryString["country"] != null && HttpContext.Current.Request.QueryString["country"].ToString().Trim() != "")
            {
                country = HttpContext.Current.Request.QueryString["country"].ToString().Trim();
            }
            string roleCode = null;
            if (HttpContext.Current.Request.QueryString["RoleCode"] != null && HttpContext.Current.Request.QueryString["RoleCode"].ToString().Trim() != "")
            {
                roleCode = HttpContext.Current.Request.QueryString["RoleCode"].ToString().Trim();
            }
            bool IsRequireUsersApproved = false;
            if (HttpContext.Current.Request.QueryString["IsRequireUsersApproved"] != null && HttpContext.Current.Request.QueryString["IsRequireUsersApproved"].ToString().Trim() != "")
            {
                // Boolean.Parse accepts only "true" or "false" in any letter case, with
                // surrounding spaces allowed; any other non-blank value, such as "1", throws
                // FormatException and fails the request.
                IsRequireUsersApproved = Boolean.Parse(HttpContext.Current.Request.QueryString["IsRequireUsersApproved"].ToString());
            }
            int? distributorUserID = null;
            { int distP;
                if (HttpContext.Current.Request.QueryString["distributorUserID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["distributorUserID"].ToString(), out distP))
                {
                    distributorUserID = distP;
                }
            }
            // Only the text "true", in any letter case, turns on child shop users; "1" or "yes"
            // leave the flag false.
            bool includChildShopUsers = HttpContext.Current.Request.QueryString["includChildShopUsers"] != null && HttpContext.Current.Request.QueryString["includChildShopUsers"].ToString().ToLower() == "true" ? true : false;
            string key = "Users";
            BasePagingClass<User> users = ApplyPaging(key, null, null);
            List<User> usersCollection = new Users().getUsers(users.PageSize, users.PageIndex, includeDeleted, customerID, roleID, username, name, companyName, email, country, roleCode, IsRequireUsersApproved, distributorUserID, includChildShopUsers);
            // An empty page has no row to read a total from, so the total is set to 0 directly.
            if (usersCollection.Count == 0)
            {
                users.TotalItemsCount = 0;
                users.ItemsCollection = usersCollection;
                return users;
            }
            // Each returned row carries the grand total of matches, so the total is read from the
            // first row, with null counted as 0. Example: PageSize 20, PageIndex 2 and 57 matches
            // return up to 20 rows that each hold TotalItemsCount 57, so the reply reports 57.
            users.TotalItemsCount = usersCollection[0].TotalItemsCount ?? 0;
            users.ItemsCollection = usersCollection;
            return users;
        }

        /// <summary>
        /// Uses the same paging pattern as GetUsers, but for widget data. customerID is optional
        /// (null when absent or not numeric), and two flags that turn on only for "true" select
        /// child shop users and deleted users. The total again comes from the first row's
        /// TotalItemsCount, or is 0 for an empty list.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/users/widget")]
        public BasePagingClass<User> GetUsersWidgetData()
        {
            int? customerID = null;
            {
                int cusID;
                if (HttpContext.Current.Request.QueryString["customerID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["customerID"].ToString(), out cusID))
                {
                    customerID = cusID;
                }
            }
            bool includChildShopUsers = HttpContext.Current.Request.QueryString["includChildShopUsers"] != null && HttpContext.Current.Request.QueryString["includChildShopUsers"].ToString().ToLower() == "true" ? true : false;
            bool showDeletedUsers = HttpContext.Current.Request.QueryString["showDeletedUsers"] != null && HttpContext.Current.Request.QueryString["showDeletedUsers"].ToString().ToLower() == "true" ? true : false;
            string key = "Users";
            BasePagingClass<User> users = ApplyPaging(key, null, null);
            List<User> usersCollection = new Users().GetUsersWidgetData(users.PageSize, users.PageIndex, customerID, includChildShopUsers, showDeletedUsers);
            if (usersCollection.Count == 0)
            {
                users.TotalItemsCount = 0;
            }
            else
            {
                users.TotalItemsCount = usersCollection[0].TotalItemsCount ?? 0;
            }
            users.ItemsCollection = usersCollection;
            return users;
        }

        /// <summary>
        /// Logs in with username and password, taking the role code as a parameter and the optional
        /// customerId and domain from the query. loginUser returns 0 when nothing matches, which
        /// gives a 404 User_Not_Found. A match without the requested role gives a 404
        /// Access_Denied. Both messages use the route language. On success the user is reloaded
        /// through GetUser.
        /// </summary>
        public User GetLogin(string username, string password, string RoleCode)
        {
            User user = new User();
            string language_id = RequestContext.RouteData.Values["language_id"].ToString();
            // RoleCode must be non-null, because ToLower on null throws before any lookup. The
            // superadmin code, compared without regard to letter case, is replaced by the role
            // code the data layer holds for this username, and that role code is then used for
            // both login and the role check.
            if (RoleCode.ToLower() == "evrafen_superadmin") {
                RoleCode = new Users().GetRoleCode(username);
            }
            // GetInt yields null when customerId is absent, and domain stays null unless a
            // non-blank value is given; both are forwarded to loginUser as they are.
            int?  customerID = QueryStringHelper.GetInt(System.Web.HttpContext.Current, "customerId");
            string domain = null;
            if (HttpContext.Current.Request.QueryString["domain"] != null && HttpContext.Current.Request.QueryString["domain"].ToString().Trim() != "")
            {
                domain = HttpContext.Current.Request.QueryString["domain"].ToString().Trim();
            }
            Users us = new Users();
            int userid = us.loginUser(username, password, customerID, RoleCode, domain);
            if (userid == 0)
            {
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.NotFound, MultiLingualResource.GetText("User_Not_Found", language_id)));
            }

            bool roleExist = us.checkRoleExist(userid, RoleCode);

            if (roleExist)
            {
                user = GetUser(userid);
                bool IsRequireUsersApproved = false;

                // RequireUsersApproval on the returned user is set to the opposite of the customer
                // setting: a customer that requires approval yields false, and one that does not
                // yields true.
                Customers customer = new Customers();
                IsRequireUsersApproved = customer.isRequireUsersApproval(user.CustomerID);

                if (IsRequireUsersApproved)
                {
                    user.RequireUsersApproval = false;
                }
                else
                {
                    user.RequireUsersApproval = true;
                }

                return user;
            }
            else
            {
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.NotFound, MultiLingualResource.GetText("Access_Denied", language_id)));
            }
        }


        /// <summary>
        /// Runs the same login sequence as GetLogin, except that the domain is a parameter and the
        /// login flag is forwarded to loginUser. Error texts here are always in English. The method
        /// also sets IsSubScriptionValid from CheckSubScriptionValidity for the found user ID.
        /// </summary>
        public User GetLoginOTP(string username, string password, string RoleCode, string Domain,bool login = false)
        {
            User user = new User();
            if (RoleCode.ToLower() == "evrafen_superadmin")
            {
                RoleCode = new Users().GetRoleCode(username);
            }
            int? customerID = QueryStringHelper.GetInt(System.Web.HttpContext.Current, "customerId");
            int userid = new Users().loginUser(username, password, customerID, RoleCode, Domain, login);

            if (userid == 0)
            {
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.NotFound, MultiLingualResource.GetText("User_Not_Found", "en")));
            }

            bool roleExist = new Users().checkRoleExist(userid, RoleCode);

            if (roleExist)
            {
                user = GetUser(userid);
                bool IsRequireUsersApproved = false;

                Customers customer = new Customers();
                IsRequireUsersApproved = customer.isRequireUsersApproval(user.CustomerID);

                if (IsRequireUsersApproved)
                {
                    user.RequireUsersApproval = false;
                }
                else
                {
                    user.RequireUsersApproval = true;
                }

                // The subscription result is copied as it is: an invalid subscription still
                // returns the user, with IsSubScriptionValid false and no error.
                bool CheckSubScriptionValidity = new Users().CheckSubScriptionValidity(userid);
                if (!CheckSubScriptionValidity)
                {
                    user.IsSubScriptionValid = false;
                }
                else
                {
                    user.IsSubScriptionValid = true;
                }
                return user;
            }
            else
            {
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.NotFound, MultiLingualResource.GetText("Access_Denied", "en")));
            }
        }


        public bool GetUserNameExist(string username, int customerID, int userID)
        {
            Users ud = new Users();
            return ud.UsernameExist(username, customerID, userID);

        }
        public List<User> GetUsersInRole(string roleName)
        {
            Users users = new Users();
            List<User> usersCollection = users.getUsersInRole(roleName);
            if (usersCollection.Count == 0)
            {
                List<User> users1 = new List<User>();
                return users1;
            }
            else
            {
                return usersCollection;
            }
        }
        /// <summary>
        /// Takes no input; the result is the data layer's updatePasswords flag.
        /// </summary>
        public bool PatchUser()
        {
            Users users = new Users();
            bool isUpdated = users.updatePasswords();         
            return isUpdated;
        }


        public bool DeleteUser(int id)
        {
            Users users = new Users();
            bool isDelete = users.deleteUser(id);
            return isDelete;
        }
        /// <summary>
        /// A null name returns an empty list without a database call. An empty string is still
        /// passed on to the search.
        /// </summary>
        public List<SearchUsers> GetSearchUsers(string name, int customerID)
        {

            Users users = new Users();
            List<SearchUsers> usersCollection = new List<SearchUsers>();

            if (name != null)
            {
                usersCollection = users.getSearchUsers(name, customerID);
            }
            return usersCollection;

        }

        /// <summary>
        /// forgotPassword returns a user record whose Email is null when no user matches the
        /// username and customer, and that case gives a 404 User_Not_Found2. On a match,
        /// user.Password is mailed through the password template with a subject in the user's own
        /// language. The reply text uses the route language instead.
        /// </summary>
        public string PostForgotPassword(string username, int customerID)
        {

            string language_id = RequestContext.RouteData.Values["language_id"].ToString();
            global::Models.User user = new Users().forgotPassword(username, customerID);
            if (user.Email != null)
            {
                string ET_ForgotPasswordSubject = MultiLingualResource.GetText("Forgot_Password", user.LanguageCode);
                SendEmail(username, user.Password, customerID, user.Email, ET_ForgotPasswordSubject, user.Name, user.LanguageCode);
                return MultiLingualResource.GetText("Password_Sent", language_id);
            }
            else
            {
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.NotFound,  MultiLingualResource.GetText("User_Not_Found2", language_id)));
            }

        }


        /// <summary>
        /// Sets a new password after checking the autopass value through recoveryPassword. When
        /// newpass and confpass differ, the method returns false without an error. Otherwise the
        /// new password must pass checkPassword (a 400 with the model state if not). Then
        /// recoveryPassword must return a user with an Email (a 404 Wrong_Password if not). Finally
        /// the new password is mailed with the fixed subject "reset" and true is returned.
        /// </summary>
        public bool PostRecoveryPassword(string username, string autopass, string newpass, string confpass, int customerID)
        {
            string language_id = RequestContext.RouteData.Values["language_id"].ToString();
            bool isPasswordReset = false;
            if (newpass == confpass)
            {
               
                // Complexity is checked before the data layer is called, so a password that fails
                // checkPassword never reaches recoveryPassword.
                if (!isPasswordValid(newpass, username, out ModelStateDictionary ms))
                {
                    throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, ms)); // from NuGet System.Net.Http.Formatting Package
                }
                global::Models.User objUSer = new Users().recoveryPassword(username, newpass, autopass, customerID);
                if (objUSer.Email != null)
                {
                    string Subject = "reset";
                    SendEmail(username, newpass, customerID, objUSer.Email, Subject, objUSer.Name, objUSer.LanguageCode);                    
                    
                }
                else
                {
                    throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.NotFound, MultiLingualResource.GetText("Wrong_Password", language_id)));
                }
                isPasswordReset = true;
            }
            return isPasswordReset;

        }
        /// <summary>
        /// Login variant that reads a JSON body. RoleCode is trimmed and must not be null, while
        /// Domain is trimmed only when present. The rest follows GetLoginOTP: superadmin role
        /// lookup, loginUser (0 gives a 404 User_Not_Found), role check (a 404 Access_Denied),
        /// reload through GetUser, approval flag and subscription validity. Messages are in the
        /// route language.
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/{language_id}/users/login")]
        public User LoginUser(UserLogin userLoginData)
        {
            User user;
            
            string language_id = RequestContext.RouteData.Values["language_id"].ToString();
            userLoginData.RoleCode = userLoginData.RoleCode.Trim();
            if (userLoginData.Domain != null)
                userLoginData.Domain = userLoginData.Domain.Trim();
            if (userLoginData.RoleCode.ToLower() == "evrafen_superadmin")
            {
                userLoginData.RoleCode = new Users().GetRoleCode(userLoginData.UserName);
            }
            Users us = new Users();
            int userid = us.loginUser(userLoginData.UserName, userLoginData.Password, userLoginData.CustomerID, userLoginData.RoleCode, userLoginData.Domain);

            if (userid == 0)
            {
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.NotFound, MultiLingualResource.GetText("User_Not_Found", language_id)));
            }

            bool roleExist = us.checkRoleExist(userid, userLoginData.RoleCode);

            if (roleExist)
            {
                user = GetUser(userid);
                Customers customer = new Customers();
                bool IsRequireUsersApproved = customer.isRequireUsersApproval(user.CustomerID);
                // Inverts the customer setting as GetLogin does, so a customer that requires
                // approval gives false.
                user.RequireUsersApproval = (IsRequireUsersApproved) ? false : true;
                bool CheckSubScriptionValidity = new Users().CheckSubScriptionValidity(userid);
                if (!CheckSubScriptionValidity)
                {
                    user.IsSubScriptionValid = false;
                }
                else
                {
                    user.IsSubScriptionValid = true;
                }
                return user;
            }
            else
            {
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.NotFound, MultiLingualResource.GetText("Access_Denied", language_id)));
            }
        }
        /// <summary>
        /// Full update of a user, accepted as POST or PUT. Validation runs before any write: a
        /// country name or CountryID is required, then a delivery country name or
        /// DeliveryCountryID. Only the first missing pair is reported, as a 400 with the model
        /// state. After a successful updateUser the user is reloaded, notification mails and
        /// possibly an SMS follow, and the reloaded user is returned; a failed update returns null.
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.HttpPut]
        [System.Web.Http.Route("api/{language_id}/users/{id}")]
        public User PutUser(int id, User user)
        {
            User obj = new User();
            Users users = new Users();
            ModelStateDictionary ms = new ModelStateDictionary();

            bool isSuccess = false;
            string Subject = string.Empty;
            // obj is still a fresh User at this point, so LanguageCode starts from its default and
            // is overwritten after the reload.
            string LanguageCode = obj.UserLanguageCode;
            if (string.IsNullOrWhiteSpace(user.Country) && !user.CountryID.HasValue)
            {
                ms.AddModelError("user.Country", "Either Country or CountryID field is required.");
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, ms));
            }
            else if (string.IsNullOrWhiteSpace(user.DeliveryCountry) && !user.DeliveryCountryID.HasValue)
            {
                ms.AddModelError("user.DeliveryCountry", "Either DeliveryCountry or DeliveryCountryID field is required.");
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, ms));
            }

            isSuccess = users.updateUser(user, id);
            if (isSuccess)
            {
                // Deleted users are reloaded through getDeletedUser with the isDeleted flag. The
                // other path goes through GetUser, which throws when no user is found.
                if (user.isDeleted == true)
                {
                    obj = users.getDeletedUser(id, false, user.isDeleted);
                }
                else
                {
                    obj = GetUser(id);
                }
                LanguageCode = obj.UserLanguageCode;
                // Approval mails go out when the request marks the user approved. Parent shops get
                // the ParentShop_Approved template and all other users get ChildRegister_Success.
                // The template name is passed to SendUserMail, which also uses it as the resource
                // key for the subject.
                if (user.IsRequireUsersApproved == true)
                {
                    if (user.IsParentShop == true)
                    {
                        Subject = "ParentShop_Approved";
                    }
                    else
                    {
                        Subject = "ChildRegister_Success";
                    }
                    // The welcome SMS is sent only when the subscription for this user and
                    // customer has SMS enabled and IsSaasSMS is set. It uses the reloaded user's
                    // phone number and language.
                    var subs = new Users().GetSubScriptionDetails(id, user.CustomerID);
                    string SMSRequired = string.Empty;
                    if (subs.IsSMSEnabled && IsSaasSMS)
                    {
                        SMSRequired = "Y";
                        SMSController _SMSController = new SMSController();
                        _SMSController.SMSSend(obj.PhoneNumber, "WelcomeEmail", LanguageCode, obj.CustomerID, 0);
                    }
                    // SendUserMail returns a Task that is not awaited here, so the reply can go
                    // out before the mail is sent, and a mail error does not reach the caller.
                    SendUserMail(obj.UserName, user.Password, obj.Email, obj.CompanyName, LanguageCode, obj.CustomerID, obj.CustomerTheme, obj.DomainName, true, obj.IsParentShop, Subject);
                    // For parent shops, or for one specific delivery company name, the same mail
                    // is also sent to two fixed administrative addresses.
                    if ((user.IsParentShop == true) || (user.DeliveryCompanyName == "BRALALIN"))
                    {

                        SendUserMail(obj.UserName, user.Password, "approvals@shop-admin.example", obj.CompanyName, LanguageCode, obj.CustomerID, obj.CustomerTheme, obj.DomainName, true, obj.IsParentShop, Subject);

                        SendUserMail(obj.UserName, user.Password, "operations@shop-admin.example", obj.CompanyName, LanguageCode, obj.CustomerID, obj.CustomerTheme, obj.DomainName, true, obj.IsParentShop, Subject);
             
                    }

                }
                // The rejection mail for a deleted user uses the reloaded record's contact
                // details, and its Task is not awaited either.
                if (user.isDeleted == true)
                {
                    var result = SendMailToRejectedUser(obj.UserName, user.Password, obj.Email, obj.CompanyName, LanguageCode, obj.CustomerTheme, obj.CustomerImage, obj.ContactNumber, obj.ContactEmail, obj.CustomerWebsite);
                }
              
                return obj;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the data layer's success flag for storing the user's language and currency
        /// choice.
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.HttpPut]
        [System.Web.Http.Route("api/{language_id}/updateuserlanguageandcurrency/{user_id}")]
        public bool UpdateUserLanguageAndCurrency(int user_id, UserLanguageAndCurrency userLC)
        {
            Users users = new Users();

            return users.updateUserLanguageAndCurrency(userLC, user_id);
        }


        /// <summary>
        /// field_value_pair arrives as a single route segment and is parsed by updateUserField, so
        /// the data layer defines its format. Characters that are not allowed in a URL path must be
        /// encoded by the caller.
        /// </summary>
        [System.Web.Http.HttpPut]
        [System.Web.Http.Route("api/{language_id}/users/{id}/{field_value_pair}")]
        public bool PutUserDetail(int id, string field_value_pair)
        {
            Users users = new Users();
            return users.updateUserField(field_value_pair, id);
        }

        /// <summary>
        /// The data layer returns the ID of the user who owns the address, and a value of 0 or
        /// below when nothing was updated; in that case null is returned instead of a user.
        /// returnAllDeliveryAddresses decides whether all addresses come back with the reloaded
        /// user.
        /// </summary>
        [System.Web.Http.HttpPut]
        [System.Web.Http.Route("api/{language_id}/users/updateuserdeliveryaddressdefaultstatus/{usersDeliveryAddressID}/{isDefaultAddress}")]
        public User updateUserDeliveryAddressDefaultStatus(int usersDeliveryAddressID, bool isDefaultAddress)
        {
            Users users = new Users();
            bool returnAllDeliveryAddresses = HttpContext.Current.Request.QueryString["returnAllDeliveryAddresses"] != null && HttpContext.Current.Request.QueryString["returnAllDeliveryAddresses"].ToString().ToLower() == "true" ? true : false;
            int userID = users.updateUserDeliveryAddressDefaultStatus(usersDeliveryAddressID, isDefaultAddress);
            User user = null;
            if (userID > 0)
            {
                user = users.getUser(userID, returnAllDeliveryAddresses,  null);
            }
            return user;
        }

        /// <summary>
        /// Follows the same reload rule as the default-status action: a positive user ID returned
        /// by the delete reloads that user, and any other value makes the reply null.
        /// </summary>
        [System.Web.Http.HttpDelete]
        [System.Web.Http.Route("api/{language_id}/users/deleteuserdeliveryaddress/{usersDeliveryAddressID}")]
        public User DeleteUserDeliveryAddress(int usersDeliveryAddressID)
        {
            Users users = new Users();
            bool returnAllDeliveryAddresses = HttpContext.Current.Request.QueryString["returnAllDeliveryAddresses"] != null && HttpContext.Current.Request.QueryString["returnAllDeliveryAddresses"].ToString().ToLower() == "true" ? true : false;
            int userID = users.deleteUserDeliveryAddress(usersDeliveryAddressID);
            User user = null;
            if (userID > 0)
            {
                user = users.getUser(userID, returnAllDeliveryAddresses, null);
            }
            return user;
        }
       
        /// <summary>
        /// Accepts DELETE or PUT and returns the data layer's flag for removing the user's personal
        /// data.
        /// </summary>
        [System.Web.Http.HttpDelete]
        [System.Web.Http.HttpPut]
        [System.Web.Http.Route("api/{language_id}/users/deleteuserpermanently/{user_id}")]
        public bool DeleteUserPersonalData(int user_id)
        {
            Users users = new Users();
            return users.deleteUserPersonalData(user_id);           

        }

        /// <summary>
        /// Body-based twin of PostForgotPassword with the same rules: a mail for a record with an
        /// Email, and a 404 User_Not_Found2 otherwise.
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/{language_id}/users/ForgotPassword")]
        public string ForgotPassword(ForgotPassword fp)
        {
            
            string language_id = RequestContext.RouteData.Values["language_id"].ToString();
            global::Models.User user = new Users().forgotPassword(fp.UserName, fp.CustomerID);
            if (user.Email != null)
            {
                string ET_ForgotPasswordSubject = MultiLingualResource.GetText("Forgot_Password", user.LanguageCode);
                SendEmail(fp.UserName, user.Password, fp.CustomerID, user.Email, ET_ForgotPasswordSubject, user.Name, user.LanguageCode);
                return MultiLingualResource.GetText("Password_Sent", language_id);
            }
            else
            {
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.NotFound, MultiLingualResource.GetText("User_Not_Found2", language_id)));
            }
        }
        /// <summary>
        /// Imports numOfUsers users through importUsers. Each default ID is replaced from the query
        /// string only when the value parses as an int. testData and onlySendEmails turn on only
        /// for "true". Without onlySendEmails, the data layer's text is returned unchanged.
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/{language_id}/users/import/{numOfUsers}")]
        public string ImportUsers(int numOfUsers)
        {
            int defaultCustomerID = 1;
            {
                int defaultCID;
                if (HttpContext.Current.Request.QueryString["defaultCustomerID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["defaultCustomerID"].ToString(), out defaultCID))
                {
                    defaultCustomerID = defaultCID;
                }
            }
            int defaultRoleID = 4;
            {
                int defaultRoleIDD;
                if (HttpContext.Current.Request.QueryString["defaultRoleID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["defaultRoleID"].ToString(), out defaultRoleIDD))
                {
                    defaultRoleID = defaultRoleIDD;
                }
            }
            int defaultLanguageID = 2;
            {
                int defaultLanguageIDD;
                if (HttpContext.Current.Request.QueryString["defaultLanguageID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["defaultLanguageID"].ToString(), out defaultLanguageIDD))
                {
                    defaultLanguageID = defaultLanguageIDD;
                }
            }
            int defaultCurrencyID = 2;
            {
                int defaultCurrencyIDD;
                if (HttpContext.Current.Request.QueryString["defaultCurrencyID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["defaultCurrencyID"].ToString(), out defaultCurrencyIDD))
                {
                    defaultCurrencyID = defaultCurrencyIDD;
                }
            }
            bool testData = HttpContext.Current.Request.QueryString["testData"] != null && HttpContext.Current.Request.QueryString["testData"].ToString().ToLower() == "true" ? true : false;
            bool onlySendEmails = HttpContext.Current.Request.QueryString["onlySendEmails"] != null && HttpContext.Current.Request.QueryString["onlySendEmails"].ToString().ToLower() == "true" ? true : false;

            Users users = new Users();
            string retVal = users.importUsers(defaultCustomerID, defaultRoleID, defaultLanguageID, defaultCurrencyID, numOfUsers, testData, onlySendEmails);

            if (onlySendEmails)
            {
                if (retVal != "")
                {
                    // In email mode the data layer returns records joined by [separator1], and
                    // each record holds an address and an HTML body joined by [separator2]. Every
                    // record must contain [separator2]; without it, index 1 is out of range and
                    // the request fails. An empty string means there is nothing to send.
                    string[] users_ = retVal.Split(new string[] { "[separator1]" }, StringSplitOptions.None);
                    string ETSubject = "WSA webshop user account created";
                    string supportEmail = ConfigurationManager.AppSettings["SupportEmail"].ToString();
                    bool first = true;

                    foreach (string u in users_)
                    {
                        string userEmail = u.Split(new string[] { "[separator2]" }, StringSplitOptions.None)[0];
                        string body = u.Split(new string[] { "[separator2]" }, StringSplitOptions.None)[1];

                        // The first flag limits sending to the first record's body, which is
                        // passed to SendHtmlEmail with the support address and a fixed check
                        // address. The reply still counts every record, so three records give "3
                        // emails sent".
                        if (first)
                        {
                            AutoGeneratedEmailsController autoGeneratedController = new AutoGeneratedEmailsController();
                            var result = autoGeneratedController.SendHtmlEmail(supportEmail, "import-check@mail.example", ETSubject, body);

                            first = false;
                        }
                    }
                    return users_.Length + " emails sent";
                }
                else
                {
                    return "No emails sent";
                }
            }
            else
            {
                return retVal;
            }
        }

        /// <summary>
        /// UpdateToken signals an unknown user and customer combination with an empty string, which
        /// becomes a 400 with a model error under user.GetToken. Any other value is returned as the
        /// token.
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/{language_id}/users/Token")]
        public string GetToken(userToken ut)
        {
            string Token = new Users().UpdateToken(ut);
             
            if (Token == "")
            {
                ModelStateDictionary ms = new ModelStateDictionary();
                ms.AddModelError("user.GetToken", "Invalid user and customer details");
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, ms));
            }
            else
            {
                return Token;
            }
        }
        /// <summary>
        /// Builds a sign-up notice from the registration template for the customer and language,
        /// fills in the contact fields and mails it to the customer's support address. A customer
        /// with a ParentCustomerID also has a copy sent to the parent's contact email. The work
        /// runs on a Task started here and awaited, so the caller's await ends only after both
        /// sends were handed to SendHtmlEmail.
        /// </summary>
        public async Task SendMailToAdmin(string Name, string Address, string Email, string PhoneNumber, string CompanyName, string City, string Country, int? CustomerId, string LanguageCode, Customer customer)
        {

            var task = new Task(() =>
            {
                string body = autoGeneratedController.UserRegistrationBodyTemplate(LanguageCode, customer);
                // Replace with a null value removes the placeholder, so a null field leaves a
                // blank in the mail instead of throwing.
                body = body.Replace("{Name}", Name);
                body = body.Replace("{Address}", Address);
                body = body.Replace("{Email}", Email);
                body = body.Replace("{PhoneNumber}", PhoneNumber);
                body = body.Replace("{CompanyName}", CompanyName);
                body = body.Replace("{City}", City);
                body = body.Replace("{CountryName}", Country);
                var userResult = autoGeneratedController.SendHtmlEmail(SenderEmail, customer.SupportEmail, "New User Signed Up", body);
                if (customer.ParentCustomerID != null)
                {
                    var adminResult = autoGeneratedController.SendHtmlEmail(SenderEmail, customer.ParentCustomerContactEmail, "New User Signed Up", body);

                }
            });
            task.Start();
            await task;

        }
        /// <summary>
        /// Sends the approved-user mail. The customerName argument is replaced by the name
        /// GetCustomerName finds for the username and domain. The three customer IDs are read again
        /// from AppSettings into locals that hide the static fields. A null Email sends nothing.
        /// The template depends on IsBulk, and the password is inserted only for bulk mails; other
        /// mails get an empty string in its place.
        /// </summary>
        public async Task SendMailToUser(string customerName, string UserName, string Password, string Email, string CompanyName, string LanguageCode, int? CustomeID, string CustomerTheme,string DomainName, string Subscription, bool IsBulk = false)
        {
            var task = new Task(() =>
            {
                if (Email != null)
                {

                    customerName = new Customers().GetCustomerName(UserName, DomainName);

                    int UPSCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["UPSCustomerID"].ToString());
                    int GNCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["GNCustomerID"].ToString());
                    int BOCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["BOCustomerID"].ToString());
                    string customerDomain = string.Empty;
                    
                    // Domain text rule: the three configured customer IDs and subscription
                    // customers ("Y") join DomainName to the wsadomain setting with a hyphen, and
                    // all others join it to the domain setting with a dot. Example: DomainName
                    // "shop1" gives "shop1-" plus wsadomain or "shop1." plus domain, and the
                    // result replaces {WebshopURL} in the localized text.
                    if(CustomeID == UPSCustomerID || CustomeID == GNCustomerID || CustomeID == BOCustomerID || Subscription =="Y")
                    {
                        customerDomain = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "-" + ConfigurationManager.AppSettings["wsadomain"].ToString());
                    }
                    else
                    {
                        customerDomain = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "." + ConfigurationManager.AppSettings["domain"].ToString());
                    }
                    
                    string DomainURL = string.Empty;
                    string ForgotPasswordLink = string.Empty;
                    DomainURL = ConfigurationManager.AppSettings["domainURL"].ToString();
                    // Every occurrence of the lowercase text "domain" in the domainURL setting is
                    // replaced by DomainName. The forgot-password link then appends activeusername
                    // with the user name unencoded.
                    DomainURL = DomainURL.Replace("domain", DomainName);
                    ForgotPasswordLink = DomainURL + "?activeusername=" + UserName;
                    string Body = autoGeneratedController.ApprovedRequiredUserBodyTemplate(LanguageCode, CustomerTheme, DomainName, IsBulk);
                    // Order matters here. These replacements match the bare words
                    // ForgotPasswordLink and LoginLink, including inside the braced tokens, and
                    // insert anchors that themselves contain {ForgotPasswordLink} and {LoginLink};
                    // the later replacements then fill those in with URLs. Language codes are
                    // compared case-sensitively, so "DK" or any other language keeps the
                    // template's own tokens, which are still filled below.
                    if (LanguageCode == "dk")
                    {
                        string ForgotPasswordLinkText = "<span><a href='{ForgotPasswordLink}'> her</a></span>.";
                        string LoginLinkText = "<span><a href='{LoginLink}'>logger ind</a></span>";
                        Body = Body.Replace("ForgotPasswordLink", ForgotPasswordLinkText);
                        Body = Body.Replace("LoginLink", LoginLinkText);
                    }
                    if (LanguageCode == "en")
                    {
                        string ForgotPasswordLinkText = "<span><a href='{ForgotPasswordLink}'> here</a></span>";
                        string LoginLinkText = "<span><a href='{LoginLink}'>log in</a></span>";
                        Body = Body.Replace("ForgotPasswordLink", ForgotPasswordLinkText);
                        Body = Body.Replace("LoginLink", LoginLinkText);
                    }


                    // Subscription mails override both the domain text and the login URL, using
                    // the NewdomainURL setting with the same "domain" substitution. The
                    // forgot-password link was built earlier and still uses domainURL.
                    if (Subscription == "Y")
                    {
                        customerDomain = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "-" + ConfigurationManager.AppSettings["wsadomain"].ToString());
                        DomainURL = ConfigurationManager.AppSettings["NewdomainURL"].ToString();
                        DomainURL = DomainURL.Replace("domain", DomainName);
                    }

                    Body = Body.Replace("{NewWebshopUrl}", customerDomain);
                    Body = Body.Replace("{UserName}", UserName);
                    Body = Body.Replace("{customerName}", customerName);
                    Body = Body.Replace("{CompanyUrl}", DomainURL);
                    Body = Body.Replace("{ForgotPasswordLink}", ForgotPasswordLink);
                    Body = Body.Replace("{LoginLink}", DomainURL);
                    if (IsBulk)
                        Body = Body.Replace("{GenPassword}", Password);
                    else
                        Body = Body.Replace("{GenPassword}", "");

                    string ET_UserApprovedSubject = string.Empty;
                    ET_UserApprovedSubject = MultiLingualResource.GetText("ET_UserApprovedSubject", LanguageCode);

                    var result = autoGeneratedController.SendHtmlEmail(SenderEmail, Email, ET_UserApprovedSubject, Body);

                }
               
            });
            task.Start();
            await task;
        }
        /// <summary>
        /// Sends the rejection mail from the general RejectedUserEmailTemplate, with localized
        /// subject and body text and the shop's contact details. The icon URL is built from the
        /// FilesURL40 setting and the CustomerImages folder only when ImageUrl is non-empty;
        /// otherwise it is null and Replace removes {baseiconUrl}. CustomerTheme must be non-null,
        /// because ToString is called on it. Nothing is sent when Email is null.
        /// </summary>
        private async Task SendMailToRejectedUser(string UserName, string Password, string Email, string CompanyName, string LanguageCode, string CustomerTheme, string ImageUrl, string PhoneNumber, string ContactEmail, string CustomerWebsite)
        {
            var task = new Task(() =>
              {
            
                 string baseiconUrl = !string.IsNullOrEmpty(ImageUrl) ? ConfigurationManager.AppSettings["FilesURL40"] + "/CustomerImages/" + ImageUrl : null;
                if (Email != null)
                  {
                    string Body = autoGeneratedController.GeneralBodyTemplate(LanguageCode, "RejectedUserEmailTemplate", UserName);

                      string ET_UserApprovedSubject = string.Empty;

                      ET_UserApprovedSubject = MultiLingualResource.GetText("ET_RejectedUserSubject", LanguageCode);
                      Body = Body.Replace("{BodyContent}", MultiLingualResource.GetText("ET_RejectedBodyContent", LanguageCode));
                      Body = Body.Replace("{CustomerTheme}", CustomerTheme.ToString());
                      Body = Body.Replace("{CustomerEmail}", ContactEmail);
                      Body = Body.Replace("{baseiconUrl}", baseiconUrl);
                  Body = Body.Replace("{CustomerContactNumber}", PhoneNumber);
                  Body = Body.Replace("{CustomerWebsite}", CustomerWebsite);
                     
                    var result = autoGeneratedController.SendHtmlEmail(SenderEmail, Email, ET_UserApprovedSubject, Body);
                 }



              });
            task.Start();
            await task;
        }
        /// <summary>
        /// checkPassword returns the literal "OK!" for an acceptable password and an error text
        /// otherwise. That text becomes the model error under user.PasswordComplexity, so the
        /// result is false exactly when the returned text differs from "OK!".
        /// </summary>
        public bool isPasswordValid(string password, string username, out ModelStateDictionary ms)
        {
            bool isSuccess = true;
            ms = new ModelStateDictionary();
            string ret = Users.checkPassword(password, username);
            if (ret != "OK!")
            {
                ms.AddModelError("user.PasswordComplexity", ret);
            }

            if (ms.Count > 0)
                isSuccess = false;

            return isSuccess;
        }

        /// <summary>
        /// General templated mail. With a null Email, only the first trace step is written.
        /// LanguageCode defaults to "EN" when empty. A positive CustomeID is passed as the ID to
        /// GetChildRewardDetails, which supplies the name, campaign and company name; if no name
        /// comes back, UserName is used. The template is read asynchronously by TemplateName, which
        /// is also the resource key for the subject. The numbered trace logs show how far a call
        /// got.
        /// </summary>
        public async Task SendUserMail(string UserName, string Password, string Email, string CompanyName, string LanguageCode, int? CustomeID, string CustomerTheme, string DomainName, bool Approved, bool? IsParentShop, string TemplateName, bool IsBulk = false, string Values = null, int? CampaignId = null, decimal? RewardPoints = null, string attachmentpath = null)
        {
            string Body = string.Empty;
            string DomainURL = string.Empty;
            string ForgotPasswordLink = string.Empty;
            string NewDomainURL = string.Empty;
            CommonUtils.WriteEmailTraceLog(UserName, "Step 1 SendUserMail", Email);
            

            if (Email != null)
            {
                CommonUtils.WriteEmailTraceLog(UserName, "Step 2 SendUserMail", Email);
                string RewardCardLogo = EmailTemplateImagesUrl + "BralaLinLogo.png";
                if (string.IsNullOrEmpty(LanguageCode))
                    LanguageCode = "EN";

                // Uses the static IDs, so the hyphen form with wsadomain applies only to those
                // three customers, with no subscription case. A null CustomeID compares unequal to
                // all of them and gets the dot form.
                if (CustomeID == UPSCustomerID || CustomeID == GNCustomerID || CustomeID == BOCustomerID)
                {
                    NewDomainURL = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "-" + ConfigurationManager.AppSettings["wsadomain"].ToString());
                }
                else
                {
                    NewDomainURL = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "." + ConfigurationManager.AppSettings["domain"].ToString());
                }
                CommonUtils.WriteEmailTraceLog(UserName, "Step 3 SendUserMail", Email);
                GetUserRewards ObjUser = new GetUserRewards();

                if (CustomeID > 0)
                {
                    CommonUtils.WriteEmailTraceLog(UserName, "Step 4 SendUserMail", Email);
                    int userId = (int)CustomeID;
                    ObjUser = new Users().GetChildRewardDetails(userId, CampaignId, TemplateName);
                }
                CommonUtils.WriteEmailTraceLog(UserName, "Step 5 SendUserMail", Email);
                if (string.IsNullOrEmpty(ObjUser.Name))
                {
                    ObjUser.Name = UserName;
                    CommonUtils.WriteEmailTraceLog(UserName, "Step 6 SendUserMail", Email);
                }
                string customerName = new Customers().GetCustomerName(UserName, DomainName);
                CommonUtils.WriteEmailTraceLog(UserName, "Step 7 SendUserMail", Email);

                DomainURL = ConfigurationManager.AppSettings["domainURL"].ToString();
                DomainURL = DomainURL.Replace("domain", DomainName);
                Body = await autoGeneratedController.ReadTemplate(LanguageCode, CustomerTheme, DomainName, TemplateName);
                Body = Body.Replace("{UserName}", ObjUser.Name);
                Body = Body.Replace("{BralaLinLogo}", RewardCardLogo);
                Body = Body.Replace("{OrderNumber}", Values);
                Body = Body.Replace("{ChilShopLink}", NewDomainURL);
                Body = Body.Replace("{CampaignName}", ObjUser.CampaignName);
                Body = Body.Replace("{CustomerName}", customerName);
                // A null RewardPoints gives an empty string from Nullable.ToString, and a null
                // Values removes {OrderNumber}, so optional fields leave blanks instead of
                // failing.
                Body = Body.Replace("{RewardPoint}", RewardPoints.ToString());
                Body = Body.Replace("{CompanyName}", ObjUser.CompanyName);
                CommonUtils.WriteEmailTraceLog(UserName, "Step 8 SendUserMail", Email);
                string filename = string.Empty;
                // Path.GetFileName returns null for a null path and an empty string for a path
                // ending in a separator, and both cases choose the plain send. Example:
                // "files\invoice.pdf" gives "invoice.pdf", so the mail goes out with the
                // attachment.
                filename = Path.GetFileName(attachmentpath);
                CommonUtils.WriteEmailTraceLog(UserName, "Step 9 SendUserMail", Email);
                if (!String.IsNullOrEmpty(filename))
                {
                    CommonUtils.WriteEmailTraceLog(UserName, "Step 10 SendUserMail", Email);
                    autoGeneratedController.SendHtmlEmailWithAttachment(SenderEmail, Email, MultiLingualResource.GetText(TemplateName, LanguageCode), Body, null, attachmentpath);
                }
                else
                {
                    CommonUtils.WriteEmailTraceLog(UserName, "Step 11 SendUserMail", Email);
                    autoGeneratedController.SendHtmlEmail(SenderEmail, Email, MultiLingualResource.GetText(TemplateName, LanguageCode), Body, null);
                }
                CommonUtils.WriteEmailTraceLog(UserName, "Step 12 SendUserMail", Email);
            }
        }

        /// <summary>
        /// Variant of SendUserMail that can copy others. Without an attachment, the mail goes
        /// through SendHtmlCCEmail with CCEMailList; a non-empty attachmentpath sends it with the
        /// attachment and without the copy list. Here {UserName} takes the UserName argument and
        /// {CustomerName} takes the reward record's Name, with no fallback when that name is empty.
        /// No trace logs are written.
        /// </summary>
        public async Task SendUserandCCMail(string UserName, string Password, string Email, string CompanyName, string LanguageCode, int? CustomeID, string CustomerTheme, string DomainName, bool Approved, bool? IsParentShop, string TemplateName, bool IsBulk = false, string Values = null, int? CampaignId = null, decimal? RewardPoints = null, string attachmentpath = null, string CCEMailList=null)
        {
            string Body = string.Empty;
            string DomainURL = string.Empty;
            string ForgotPasswordLink = string.Empty;
            string NewDomainURL = string.Empty;

            if (Email != null)
            {
                string RewardCardLogo = EmailTemplateImagesUrl + "BralaLinLogo.png";
                if (string.IsNullOrEmpty(LanguageCode))
                    LanguageCode = "EN";

                if (CustomeID == UPSCustomerID || CustomeID == GNCustomerID || CustomeID == BOCustomerID)
                {
                    NewDomainURL = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "-" + ConfigurationManager.AppSettings["wsadomain"].ToString());
                }
                else
                {
                    NewDomainURL = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "." + ConfigurationManager.AppSettings["domain"].ToString());
                }
                GetUserRewards ObjUser = new GetUserRewards();

                if (CustomeID > 0)
                {
                    int userId = (int)(CustomeID);
                    ObjUser = new Users().GetChildRewardDetails(userId, CampaignId, TemplateName);
                }

                DomainURL = ConfigurationManager.AppSettings["domainURL"].ToString();
                DomainURL = DomainURL.Replace("domain", DomainName);
                Body = await autoGeneratedController.ReadTemplate(LanguageCode, CustomerTheme, DomainName, TemplateName);
                Body = Body.Replace("{UserName}", UserName);
                Body = Body.Replace("{BralaLinLogo}", RewardCardLogo);
                Body = Body.Replace("{OrderNumber}", Values);
                Body = Body.Replace("{ChilShopLink}", NewDomainURL);
                Body = Body.Replace("{CampaignName}", ObjUser.CampaignName);
                Body = Body.Replace("{CustomerName}", ObjUser.Name);
                Body = Body.Replace("{RewardPoint}", RewardPoints.ToString());
                Body = Body.Replace("{CompanyName}", ObjUser.CompanyName);
                if (attachmentpath != "" && attachmentpath!=null)
                {
                    autoGeneratedController.SendHtmlEmailWithAttachment(SenderEmail, Email, MultiLingualResource.GetText(TemplateName, LanguageCode), Body, null, attachmentpath);
                }
                else
                {
                    autoGeneratedController.SendHtmlCCEmail(SenderEmail, Email, MultiLingualResource.GetText(TemplateName, LanguageCode), Body, CCEMailList);
                }


            }
        }

        /// <summary>
        /// Reward balance mail for a child shop, with the template read using an empty theme.
        /// {DebitCredit} shows SpendReward. {BalanceCredit} shows the reward record's balance only
        /// when it is above zero; otherwise Replace with null removes the token. {CompanyName}
        /// receives the campaign name. Attachment handling matches SendUserandCCMail, without the
        /// copy list.
        /// </summary>
        public async Task SendChildUserMail(string Email, string LanguageCode, int? CustomeID, string TemplateName, string DomainName, int? CampaignId, string OrderNumber, decimal? BalanceReward, decimal? SpendReward, string attachmentpath = null)
        {
            string Body = string.Empty;
            string DomainURL = string.Empty;
            string ForgotPasswordLink = string.Empty;
            string NewDomainURL = string.Empty;
            if (Email != null)
            {
                string RewardCardLogo = EmailTemplateImagesUrl + "BralaLinLogo.png";
                if (string.IsNullOrEmpty(LanguageCode))
                    LanguageCode = "EN";

                if (CustomeID == UPSCustomerID || CustomeID == GNCustomerID || CustomeID == BOCustomerID)
                {
                    NewDomainURL = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "-" + ConfigurationManager.AppSettings["wsadomain"].ToString());
                }
                else
                {
                    NewDomainURL = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "." + ConfigurationManager.AppSettings["domain"].ToString());
                }
                GetUserRewards ObjUser = new GetUserRewards();

                if (CustomeID > 0)
                {
                    int userId = (int)(CustomeID);
                    ObjUser = new Users().GetChildRewardDetails(userId, CampaignId, TemplateName);
                }
               
                Body = await autoGeneratedController.ReadTemplate(LanguageCode, "", DomainName, TemplateName);
                Body = Body.Replace("{BralaLinLogo}", RewardCardLogo);
                Body = Body.Replace("{OrderNumber}", OrderNumber);
                Body = Body.Replace("{ChilShopLink}", NewDomainURL);
                Body = Body.Replace("{CustomerName}", ObjUser.Name);
                Body = Body.Replace("{DebitCredit}", SpendReward.ToString());
                Body = Body.Replace("{BalanceCredit}", ObjUser.BalanceRewards > 0 ?  ObjUser.BalanceRewards.ToString() : null);
                Body = Body.Replace("{CompanyName}", ObjUser.CampaignName);
                if (attachmentpath != "" && attachmentpath !=null)
                {
                    autoGeneratedController.SendHtmlEmailWithAttachment(SenderEmail, Email, MultiLingualResource.GetText(TemplateName, LanguageCode), Body, null, attachmentpath);
                }
                else
                {
                    autoGeneratedController.SendHtmlEmail(SenderEmail, Email, MultiLingualResource.GetText(TemplateName, LanguageCode), Body, null);
                }

            }
        }

        /// <summary>
        /// Admin password change over GET, with Password and Email taken from the query string.
        /// Empty values give a 400, and so does a null or negative UserId, while 0 is passed on.
        /// When PasswordUpdateByAdmin reports success, the PasswordChangeByAdmin template mail goes
        /// to Email in English through a new controller instance, without waiting, and true is
        /// returned; otherwise false.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/users/PasswordChangeByAdmin/{UserId}/{AdminId}")]
        public async Task<bool> PasswordChangeByAdmin(int? UserId,int AdminId)
        {
            string Password = System.Web.HttpContext.Current.Request.QueryString["Password"].ToString();
            string Email = System.Web.HttpContext.Current.Request.QueryString["Email"].ToString();
            if (string.IsNullOrEmpty(Password))
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Password Should not be empty"));
            if (string.IsNullOrEmpty(Email))
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Email Should not be empty"));
            if (UserId == null || UserId < 0)
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to change Password.Please try after some time"));
            bool result = await new Users().PasswordUpdateByAdmin(Password, UserId, AdminId);
            if(result)
            {
                UsersController UserMail = new UsersController();
                UserMail.SendUserMail("", "", Email, "", "en", null, "","", false, false, "PasswordChangeByAdmin");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the KYC data for the user, and only the first row counts. A DBNull KYCStatus makes
        /// Convert.ToBoolean throw. When the status is false and the user's subscription has SMS
        /// enabled with IsSaasSMS on, the KYCverification SMS goes to the stored mobile number
        /// without waiting. The action returns no content in every case.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/users/KYCStatus/{UserId}")]
        public async Task KYCStatus(int UserId)
        {
            DataTable UserData =  new Users().GetKYCStatus(UserId);
            if (UserData.Rows.Count > 0)
            {
                bool KYCStatus = Convert.ToBoolean(UserData.Rows[0]["KYCStatus"]);
                string Email = Convert.ToString(UserData.Rows[0]["Email"]);
                string mobile= Convert.ToString(UserData.Rows[0]["Mobile"]);
                if (KYCStatus==false)
                {
                    var  SubScripition = new Users().GetSubScriptionDetails(UserId, null);
                    if (SubScripition.IsSMSEnabled && IsSaasSMS)
                    {
                        SMSController _SMSController = new SMSController();

                        _SMSController.SMSSend(mobile, "KYCverification", "en", null);
                    }
                }
            }

        }

        /// <summary>
        /// Gift card mail. It fills the user name, amount, product, card number, PIN and terms link
        /// into the template named by TemplateName, builds the domain text with the same rule as
        /// SendUserMail, and attaches a file when attachmentpath is neither null nor empty.
        /// </summary>
        public async Task VoucherCodeUserMail(string UserName, int CustomeID, string ProductName,
            string Email, string CompanyName, string LanguageCode, int Amount, string GiftCardNumber,
            string CardPIN, string DomainName, string TemplateName, string CustomerTheme, string TermandConditionURL = null, string attachmentpath = null)
        {
            string Body = string.Empty;
            string DomainURL = string.Empty;
            string ForgotPasswordLink = string.Empty;
            string NewDomainURL = string.Empty;
            if (Email != null)
            {
                string RewardCardLogo = EmailTemplateImagesUrl + "BralaLinLogo.png";
                if (string.IsNullOrEmpty(LanguageCode))
                    LanguageCode = "EN";

                if (CustomeID == UPSCustomerID || CustomeID == GNCustomerID || CustomeID == BOCustomerID)
                {
                    NewDomainURL = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "-" + ConfigurationManager.AppSettings["wsadomain"].ToString());
                }
                else
                {
                    NewDomainURL = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "." + ConfigurationManager.AppSettings["domain"].ToString());
                }


                DomainURL = ConfigurationManager.AppSettings["domainURL"].ToString();
                DomainURL = DomainURL.Replace("domain", DomainName);
                Body = await autoGeneratedController.ReadTemplate(LanguageCode, CustomerTheme, DomainName, TemplateName);
                Body = Body.Replace("{UserName}", UserName);
                Body = Body.Replace("{BralaLinLogo}", RewardCardLogo);
                Body = Body.Replace("{Amount}", Convert.ToString(Amount));
                Body = Body.Replace("{ChilShopLink}", NewDomainURL);
                Body = Body.Replace("{ProductName}", ProductName);
                Body = Body.Replace("{GiftCardNumber}", GiftCardNumber);
                Body = Body.Replace("{CardPIN}", CardPIN);
                Body = Body.Replace("{TermandConditionURL}", TermandConditionURL);

                if (attachmentpath != "" && attachmentpath != null)
                {
                    autoGeneratedController.SendHtmlEmailWithAttachment(SenderEmail, Email, MultiLingualResource.GetText(TemplateName, LanguageCode), Body, null, attachmentpath);
                }
                else
                {
                    autoGeneratedController.SendHtmlEmail(SenderEmail, Email, MultiLingualResource.GetText(TemplateName, LanguageCode), Body, null);
                }
            }
        }


        /// <summary>
        /// ChangePassword returns a user whose Email is null when the username and customer name do
        /// not match, which gives a 404 User_Not_Found2. On success the reply reuses the
        /// Password_Sent text, although this action sends no mail itself.
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/{language_id}/users/ChangePassword")]
        public string ChangePassword(ChangePassword CP)
        {
            string language_id = RequestContext.RouteData.Values["language_id"].ToString();
            global::Models.User user = new Users().ChangePassword(CP.UserName, CP.Password, CP.CustomerName);
            if (user.Email != null)
            {
                return MultiLingualResource.GetText("Password_Sent", language_id);
            }
            else
            {
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.NotFound, MultiLingualResource.GetText("User_Not_Found2", language_id)));
            }

        }




        /// <summary>
        /// OTP login for a recipient found by email or mobile. The lookup columns are read by
        /// position: 0 is the user ID, 1 the user name and 2 the customer ID. With several rows the
        /// last one wins, and with none the IDs keep their defaults. A random OTP is then checked,
        /// stored with UpdateRecipientEmailOTP, mailed and sent by SMS. The response echoes the
        /// inputs plus the found user name and ID, and never the OTP.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/Users/Recipientlogin")]
        public async Task<RecipientResponse> Recipientlogin(string Email, string Mobile)
        {
            string UserName = string.Empty;
            int CustomerID = 0;
            string CustomerTheme = string.Empty;
            DataTable Result = new System.Data.DataTable();
            Result =  new Users().Recipientlogin(Email, Mobile);
            RecipientResponse Response = new RecipientResponse();
            Response.Mobile = Mobile;
            Response.Email = Email;

            for (int row = 0; row < Result.Rows.Count; row++)
            {
                Response.UserName = Result.Rows[row][1].ToString();
                Response.UserId = Convert.ToInt32(Result.Rows[row][0].ToString());
                CustomerID = Convert.ToInt32(Result.Rows[row][2].ToString());

            }

            int OneTimePassword = CommonUtils.GetRandomNo();
            
            // The blank-input check runs after the lookup and the OTP generation, so a request
            // with neither value still reaches the database once before the 400.
            if(String.IsNullOrWhiteSpace(Email) && String.IsNullOrWhiteSpace(Mobile))
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Email Id or Mobile Number required"));
            // An OTP of 0 or below is treated as a failed generation.
            if (OneTimePassword <= 0)
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to generate OTP.Please try again"));
            if (!new Users().UpdateRecipientEmailOTP(Mobile, Email, OneTimePassword,Response.UserId))
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to generate OTP.Please try again"));
            // The customer name is looked up by the found user ID and upper-cased for the mail; a
            // blank name becomes an empty string.
            string NewcustomerName = await new ContactValidation().GetCustomerName(Response.UserId);
            await SendEmail(UserName, OneTimePassword, Email, "EN", CustomerTheme, string.IsNullOrWhiteSpace(NewcustomerName) ? "" : NewcustomerName.ToUpper());
            // The SMS Task is not awaited, so the response can return before the gateway answers
            // and an SMS failure does not change it. The email above is awaited.
            SMSSend(Mobile, "OTPVerification", "en", CustomerID, OneTimePassword);
            NewcustomerName = null;
            return Response;
        }
       

        /// <summary>
        /// These instance fields are read from AppSettings each time a controller is created. A
        /// missing key makes ToString throw NullReferenceException during construction, so every
        /// key must exist for any action of this controller to run.
        /// </summary>
        private string SenderEmail = ConfigurationManager.AppSettings["SupportEmail"].ToString();
        private string EmailTemplateImagesUrl = ConfigurationManager.AppSettings["EmailTemplateImagesUrl"].ToString();
        private string PasswordTemplateUrl = ConfigurationManager.AppSettings["EmailTemplateUrl"].ToString();
        private string baseUrl = ConfigurationManager.AppSettings["baseApiUrl"].ToString();
        /// <summary>
        /// Shared by the mail helpers of one controller instance; code that creates a new
        /// UsersController gets its own.
        /// </summary>
        AutoGeneratedEmailsController autoGeneratedController = new AutoGeneratedEmailsController();
        /// <summary>
        /// These IDs are read once per process during type initialization. A missing or non-numeric
        /// setting makes every use of the type fail with TypeInitializationException.
        /// </summary>
        static readonly int UPSCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["UPSCustomerID"].ToString());
        static readonly int GNCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["GNCustomerID"].ToString());
        static readonly int BOCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["BOCustomerID"].ToString());

        /// <summary>
        /// OTP mail: the template for the language and theme receives the OTP, user name, logo URL
        /// and customer name, and the subject is localized. The work runs on a started Task that
        /// the caller awaits, and a null Email sends nothing.
        /// </summary>
        public async Task SendEmail(string UserName,int OTP, string Email, string LanguageCode,string CustomerTheme, string CustomerName)
        {
            var task = new Task(() =>
            {

                if (Email != null)
                {
                    string Body = new AutoGeneratedEmailsController().EmailOTPBodyTemplate(LanguageCode, CustomerTheme);
                    string RewardCardLogo = EmailTemplateImagesUrl + "BralaLinLogo.png";
                    Body = Body.Replace("{OTP}", OTP.ToString());
                    Body = Body.Replace("{UserName}", UserName);
                    Body = Body.Replace("{BralaLinLogo}", RewardCardLogo);
                    Body = Body.Replace("{CustomerName}", CustomerName);
                    string Subject = string.Empty;
                    Subject = MultiLingualResource.GetText("ET_EmailOTPSubject", LanguageCode);
                    var result = new AutoGeneratedEmailsController().SendHtmlEmail(SenderEmail, Email, Subject, Body);

                }

            });
            task.Start();
            await task;
        }
        /// <summary>
        /// Sends the user its password (a new one, or the one just set) in the password template; the task that sends
        /// it is not awaited.
        /// </summary>
        private void SendEmail(string UserName, string Password, int CustomerID, string Email, string Subject, string Name, string LanguageCode)
        {
            // The template is fetched synchronously over HTTP, from baseApiUrl plus the
            // EmailTemplateUrl folder, on every call; a download error propagates to the calling
            // action.
            string Body;
            using (var client = new WebClient())
            {
                Body = client.DownloadString(baseUrl + "/" + PasswordTemplateUrl + "/PasswordTemplate.html");
            }
            Body = Body.Replace("{Hi}", MultiLingualResource.GetText("ET_Hi", LanguageCode));
            // User values are HTML-encoded so they appear as text in the HTML body, while the
            // localized labels are inserted unencoded.
            Body = Body.Replace("{Name}", WebUtility.HtmlEncode(Name));
            Body = Body.Replace("{UserNameLabel}", MultiLingualResource.GetText("ET_UserName", LanguageCode));
            Body = Body.Replace("{UserName}", WebUtility.HtmlEncode(UserName));
            Body = Body.Replace("{PasswordLabel}", MultiLingualResource.GetText("ET_PasswordLabel", LanguageCode));
            Body = Body.Replace("{Password}", WebUtility.HtmlEncode(Password));
            var result = autoGeneratedController.SendHtmlEmail(SenderEmail, Email, Subject, Body);
        }
        /// <summary>
        /// Convert.ToString turns a missing setting into null, so these four may be absent without
        /// breaking type initialization. SMSAPIKey uses ToString and must be present.
        /// </summary>
        static readonly string SMSSender = Convert.ToString(ConfigurationManager.AppSettings["SMSSender"]);
        static readonly string SMSBaseURL = Convert.ToString(ConfigurationManager.AppSettings["SMSBaseURL"]);
        static readonly string SMSUserId = Convert.ToString(ConfigurationManager.AppSettings["SMSUserId"]);
        static readonly string SMSPassword = Convert.ToString(ConfigurationManager.AppSettings["SMSPassword"]);
        static readonly string SMSAPIKey = ConfigurationManager.AppSettings["SMSAPIKey"].ToString();
        /// <summary>
        /// Builds the text and template ID for the customer, then sends them through the gateway.
        /// The result is false when the gateway call throws or its reply is not accepted.
        /// </summary>
        public async Task<bool> SMSSend(string Mobile, string Template, string LanguageCode, int? CustomerId, int OTP = 0)
        {
            SMSContentList SMSContent = new SMSContentList();
            SMSContent = await SMSBodyTemplate(LanguageCode, Template, CustomerId, OTP);
            return await PrepareSMSLink(Mobile, SMSContent.TemplateContent, SMSContent.TemplateId);
        }
        /// <summary>
        /// Loads the SMS template for the language and name, then fills in the company name, the
        /// domain (DomainName followed by DomainSuffix) and the OTP from the customer. A null
        /// CustomerId loads customer 1. If either the template or the customer is null, a new empty
        /// SMSContentList is returned and its unset content and template ID are passed on. The
        /// customer's SMSApiKey serves as the gateway template ID.
        /// </summary>
        public async Task<SMSContentList> SMSBodyTemplate(string languageCode, string TemplateName, int? CustomerId, int OTP = 0)
        {
            SMSContentList SMSContent = new SMSContentList();
            string SMSBody = String.Empty;
            string Domainname = string.Empty; int CustomerID = 0; string Templateid = string.Empty;

            Customer customer = new Customers().getCustomer(CustomerId == null ? 1 : Convert.ToInt32(CustomerId));
            SMSBody = await new Users().ReadSMSTemplate(languageCode, TemplateName);
            if (SMSBody !=null && customer != null)
            {
                SMSBody = SMSBody.Replace("{CompanyName}", customer.CompanyName);
                SMSBody = SMSBody.Replace("{Domain}", customer.DomainName + customer.DomainSuffix);
                // OTP defaults to 0 for non-OTP messages, so such a template that contains {OTP}
                // would show 0.
                SMSBody = SMSBody.Replace("{OTP}", OTP.ToString());

                SMSContent = new SMSContentList
                {
                    TemplateContent = SMSBody,
                    TemplateId = customer.SMSApiKey,
                    CustomerId = 0
                };
            }
            return SMSContent;
        }

        /// <summary>
        /// The gateway takes every value in one GET query string. Only the mobile number and the
        /// message are URL-encoded; the user ID, sender, entity key and template ID are appended as
        /// they are, and dtTimeNow is sent empty. The logged copy masks the password and entity key
        /// and leaves out the message text. Any exception is logged, and false is returned.
        /// </summary>
        public async static Task<bool> PrepareSMSLink(string MobileNo, string Message, string TemplateId)
        {
            bool strReturnMessage = false;

            try
            {
                string SMSLink = string.Concat(SMSBaseURL, "uid=", SMSUserId, "&pwd=", SMSPassword, "&mobile=",
                   HttpUtility.UrlEncode(MobileNo), "&msg=", HttpUtility.UrlEncode(Message), "&sid=", SMSSender, "&type=0&dtTimeNow=",
                   "&entityid=", SMSAPIKey, "&tempid=", TemplateId);
                string SMSLogLink = string.Concat(SMSBaseURL, "uid=", SMSUserId, "&pwd=***&mobile=",
                   MobileNo, "&sid=", SMSSender, "&type=0&dtTimeNow=",
                   "&entityid=***&tempid=", TemplateId);
                CommonUtils.Log4NetWriteInformation(SMSLogLink, "EvraFenAPIRequestProcess");
                bool Response = await GetSmsResponse(SMSLink);
                strReturnMessage = Response;

            }

            catch (Exception ex)
            {
                CommonUtils.Log4NetWriteException(MethodBase.GetCurrentMethod().Name, ex, "EvraFenAPIRequestProcess");


            }

            return strReturnMessage;
        }
        /// <summary>
        /// Sets the allowed TLS versions on ServicePointManager, which affects every later HTTP
        /// connection in the process. The request follows at most four redirects and sends the
        /// default credentials. The reply body must parse as an integer and pass the range check to
        /// yield true; any other body, or an exception, gives false, and the error is written to
        /// two logs.
        /// </summary>
        public async static Task<bool> GetSmsResponse(string sURL)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sURL);
            request.MaximumAutomaticRedirections = 4;
            request.Credentials = CredentialCache.DefaultCredentials;
            bool Response = false;

            try
            {
                // GetResponse blocks the calling thread; only reading the body is asynchronous.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream receiveStream = response.GetResponseStream())
                    {
                        using (StreamReader readStream = new StreamReader(receiveStream, System.Text.Encoding.UTF8))
                        {
                            string sResponse = await readStream.ReadToEndAsync();

                            int SMSResponse;
                            if (Int32.TryParse(sResponse, out SMSResponse))
                            {
                                if ((SMSResponse > 101) && (SMSResponse > 110))
                                {
                                    return Response = true;
                                }
                            }
                        }

                    }
                }
            }

            catch (Exception ex)
            {              
                CommonUtils.Log4NetWriteException(MethodBase.GetCurrentMethod().Name, ex, "PelviLinAPIRequestProcess");
                CommonUtils.WriteLogFile("CommonUtils::GetSmsResponse", Convert.ToString(ex.Message));
            }

            return Response;

        }


        /// <summary>
        /// ValidateOTPFullFillment decides the match. A mismatch gives a 400 rather than false, so
        /// this action only ever returns true.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/Users/RecipientValidateOTP")]
        public bool RecipientValidateEmailOTP(int UserID, int OTP)
        {
            DataTable Result = new System.Data.DataTable();
            string CustomerName = string.Empty;
            
            if (new Users().ValidateOTPFullFillment(UserID, OTP))
                   return true;
            else
                   throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Please enter the correct OTP"));
               
         }


        /// <summary>
        /// An exception from the data layer is logged and an empty DataTable is returned, so a
        /// failure looks the same to the caller as no data.
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/{language_id}/Users/EmailTrackingDetails")]
        public DataTable EmailTrackingDetails(EmailTrackingReq ObjReqEmailTrackingg)
        {
            DataTable EmailData = new System.Data.DataTable();
            try
            {
               

              EmailData = new Users().GetEmailID(ObjReqEmailTrackingg);

            }

            catch (Exception ex)
            {
                CommonUtils.Log4NetWriteException(MethodBase.GetCurrentMethod().Name, ex, "EvraFenAPIRequestProcess");


            }

            return EmailData;
        }

        /// <summary>
        /// As in EmailTrackingDetails, a failure is logged and an empty string is returned.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/Users/EmailUpdate")]
        public string EmailUpdate(int MailId,string RoleName)
        {
            string Email = string.Empty;
            try
            {


                Email =  new Users().EmailUpdate(MailId, RoleName);

            }

            catch (Exception ex)
            {
                CommonUtils.Log4NetWriteException(MethodBase.GetCurrentMethod().Name, ex, "EvraFenAPIRequestProcess");


            }

            return Email;
        }

        /// <summary>
        /// A failure is logged and the empty DataTable created above is returned.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/Users/GetSubcriptionValidityDetails")]
        public DataTable GetSubcriptionValidityDetails(int CustomerID)
        {
            DataTable SubcriptionValidity = new System.Data.DataTable();
            try
            {


                SubcriptionValidity =  new Users().GetSubcriptionValidityDetails(CustomerID);

            }

            catch (Exception ex)
            {
                CommonUtils.Log4NetWriteException(MethodBase.GetCurrentMethod().Name, ex, "EvraFenAPIRequestProcess");


            }

            return SubcriptionValidity;
        }

        /// <summary>
        /// A failure is logged and the status stays an empty string.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/Users/UpgradeSubscription")]
        public string UpgradeSubscription(int CustomerID, int SubscriptionID)
        {
            string status = string.Empty;
            try
            {


                status = new Users().UpgradeSubscription(CustomerID, SubscriptionID);
   
            }

            catch (Exception ex)
            {
                CommonUtils.Log4NetWriteException(MethodBase.GetCurrentMethod().Name, ex, "EvraFenAPIRequestProcess");


            }

            return status;
        }

        /// <summary>
        /// Uses the same filters and defaults as GetUsers, but getUsersDownload receives no page
        /// size or index, so the whole filtered list comes back. ApplyPaging still supplies the
        /// object that carries the list, and the total is read from the first row, or set to 0 when
        /// the list is empty.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/GetUsersDownload/list/{customerID}")]
        public BasePagingClass<User> GetUsersDownload(int customerID)
        {
            bool includeDeleted = false;
            int roleID = 0;
            {
                int roleIDD;
                if (HttpContext.Current.Request.QueryString["roleID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["roleID"].ToString(), out roleIDD))
                {
                    roleID = roleIDD;
                }
            }
            string username = null;
            if (HttpContext.Current.Request.QueryString["username"] != null && HttpContext.Current.Request.QueryString["username"].ToString().Trim() != "")
            {
                username = HttpContext.Current.Request.QueryString["username"].ToString().Trim();
            }
            string name = null;
            if (HttpContext.Current.Request.QueryString["name"] != null && HttpContext.Current.Request.QueryString["name"].ToString().Trim() != "")
            {
                name = HttpContext.Current.Request.QueryString["name"].ToString().Trim();
            }
            string companyName = null;
            if (HttpContext.Current.Request.QueryString["companyName"] != null && HttpContext.Current.Request.QueryString["companyName"].ToString().Trim() != "")
            {
                companyName = HttpContext.Current.Request.QueryString["companyName"].ToString().Trim();
            }
            string email = null;
            if (HttpContext.Current.Request.QueryString["email"] != null && HttpContext.Current.Request.QueryString["email"].ToString().Trim() != "")
            {
                email = HttpContext.Current.Request.QueryString["email"].ToString().Trim();
            }
            string country = null;
            if (HttpContext.Current.Request.QueryString["country"] != null && HttpContext.Current.Request.QueryString["country"].ToString().Trim() != "")
            {
                country = HttpContext.Current.Request.QueryString["country"].ToString().Trim();
            }
            string roleCode = null;
            if (HttpContext.Current.Request.QueryString["RoleCode"] != null && HttpContext.Current.Request.QueryString["RoleCode"].ToString().Trim() != "")
            {
                roleCode = HttpContext.Current.Request.QueryString["RoleCode"].ToString().Trim();
            }
            bool IsRequireUsersApproved = false;
            if (HttpContext.Current.Request.QueryString["IsRequireUsersApproved"] != null && HttpContext.Current.Request.QueryString["IsRequireUsersApproved"].ToString().Trim() != "")
            {
                IsRequireUsersApproved = Boolean.Parse(HttpContext.Current.Request.QueryString["IsRequireUsersApproved"].ToString());
            }
            int? distributorUserID = null;
            {
                int distP;
                if (HttpContext.Current.Request.QueryString["distributorUserID"] != null && int.TryParse(HttpContext.Current.Request.QueryString["distributorUserID"].ToString(), out distP))
                {
                    distributorUserID = distP;
                }
            }
            bool includChildShopUsers = HttpContext.Current.Request.QueryString["includChildShopUsers"] != null && HttpContext.Current.Request.QueryString["includChildShopUsers"].ToString().ToLower() == "true" ? true : false;
            string key = "Users";
            BasePagingClass<User> users = ApplyPaging(key, null, null);
            List<User> usersCollection = new Users().getUsersDownload(includeDeleted, customerID, roleID, username, name, companyName, email, country, roleCode, IsRequireUsersApproved, distributorUserID, includChildShopUsers);
            if (usersCollection.Count == 0)
            {
                users.TotalItemsCount = 0;
                users.ItemsCollection = usersCollection;
                return users;
            }
            users.TotalItemsCount = usersCollection[0].TotalItemsCount ?? 0;
            users.ItemsCollection = usersCollection;
            return users;
        }

        /// <summary>
        /// Synchronous copy of SendUserMail with the same steps and trace logs. The template is
        /// read with ReadTemplatee without awaiting, and the method returns only after the send
        /// call returns.
        /// </summary>
        public void SendUserMaill(string UserName, string Password, string Email, string CompanyName, string LanguageCode, int? CustomeID, string CustomerTheme, string DomainName, bool Approved, bool? IsParentShop, string TemplateName, bool IsBulk = false, string Values = null, int? CampaignId = null, decimal? RewardPoints = null, string attachmentpath = null)
        {
            string Body = string.Empty;
            string DomainURL = string.Empty;
            string ForgotPasswordLink = string.Empty;
            string NewDomainURL = string.Empty;
            CommonUtils.WriteEmailTraceLog(UserName, "Step 1 SendUserMail", Email);
            if (Email != null)
            {
                CommonUtils.WriteEmailTraceLog(UserName, "Step 2 SendUserMail", Email);
                string RewardCardLogo = EmailTemplateImagesUrl + "BralaLinLogo.png";
                if (string.IsNullOrEmpty(LanguageCode))
                    LanguageCode = "EN";

                if (CustomeID == UPSCustomerID || CustomeID == GNCustomerID || CustomeID == BOCustomerID)
                {
                    NewDomainURL = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "-" + ConfigurationManager.AppSettings["wsadomain"].ToString());
                }
                else
                {
                    NewDomainURL = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "." + ConfigurationManager.AppSettings["domain"].ToString());
                }
                CommonUtils.WriteEmailTraceLog(UserName, "Step 3 SendUserMail", Email);
                GetUserRewards ObjUser = new GetUserRewards();

                if (CustomeID > 0)
                {
                    CommonUtils.WriteEmailTraceLog(UserName, "Step 4 SendUserMail", Email);
                    int userId = (int)CustomeID;
                    ObjUser = new Users().GetChildRewardDetails(userId, CampaignId, TemplateName);
                }
                CommonUtils.WriteEmailTraceLog(UserName, "Step 5 SendUserMail", Email);
                if (string.IsNullOrEmpty(ObjUser.Name))
                {
                    ObjUser.Name = UserName;
                    CommonUtils.WriteEmailTraceLog(UserName, "Step 6 SendUserMail", Email);
                }
                string customerName = new Customers().GetCustomerName(UserName, DomainName);
                CommonUtils.WriteEmailTraceLog(UserName, "Step 7 SendUserMail", Email);

                DomainURL = ConfigurationManager.AppSettings["domainURL"].ToString();
                DomainURL = DomainURL.Replace("domain", DomainName);
                Body = autoGeneratedController.ReadTemplatee(LanguageCode, CustomerTheme, DomainName, TemplateName);
                Body = Body.Replace("{UserName}", ObjUser.Name);
                Body = Body.Replace("{BralaLinLogo}", RewardCardLogo);
                Body = Body.Replace("{OrderNumber}", Values);
                Body = Body.Replace("{ChilShopLink}", NewDomainURL);
                Body = Body.Replace("{CampaignName}", ObjUser.CampaignName);
                Body = Body.Replace("{CustomerName}", customerName);
                Body = Body.Replace("{RewardPoint}", RewardPoints.ToString());
                Body = Body.Replace("{CompanyName}", ObjUser.CompanyName);
                CommonUtils.WriteEmailTraceLog(UserName, "Step 8 SendUserMail", Email);
                string filename = string.Empty;
                filename = Path.GetFileName(attachmentpath);
                CommonUtils.WriteEmailTraceLog(UserName, "Step 9 SendUserMail", Email);
                if (!String.IsNullOrEmpty(filename))
                {
                    CommonUtils.WriteEmailTraceLog(UserName, "Step 10 SendUserMail", Email);
                    autoGeneratedController.SendHtmlEmailWithAttachment(SenderEmail, Email, MultiLingualResource.GetText(TemplateName, LanguageCode), Body, null, attachmentpath);
                }
                else
                {
                    CommonUtils.WriteEmailTraceLog(UserName, "Step 11 SendUserMail", Email);
                    autoGeneratedController.SendHtmlEmail(SenderEmail, Email, MultiLingualResource.GetText(TemplateName, LanguageCode), Body, null);
                }
                CommonUtils.WriteEmailTraceLog(UserName, "Step 12 SendUserMail", Email);
            }
        }
        /// <summary>
        /// Synchronous copy of SendMailToUser that runs on the caller's thread and sends through
        /// SendHtmlEmaill. The domain rules, the link replacements and their order, and the bulk
        /// password rule are the same.
        /// </summary>
        public void SendMailToUserr(string customerName, string UserName, string Password, string Email, string CompanyName, string LanguageCode, int? CustomeID, string CustomerTheme, string DomainName, string Subscription, bool IsBulk = false)
        {
                if (Email != null)
                {

                    customerName = new Customers().GetCustomerName(UserName, DomainName);

                    int UPSCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["UPSCustomerID"].ToString());
                    int GNCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["GNCustomerID"].ToString());
                    int BOCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["BOCustomerID"].ToString());
                    string customerDomain = string.Empty;

                    if (CustomeID == UPSCustomerID || CustomeID == GNCustomerID || CustomeID == BOCustomerID || Subscription == "Y")
                    {
                        customerDomain = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "-" + ConfigurationManager.AppSettings["wsadomain"].ToString());
                    }
                    else
                    {
                        customerDomain = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "." + ConfigurationManager.AppSettings["domain"].ToString());
                    }

                    string DomainURL = string.Empty;
                    string ForgotPasswordLink = string.Empty;
                    DomainURL = ConfigurationManager.AppSettings["domainURL"].ToString();
                    DomainURL = DomainURL.Replace("domain", DomainName);
                    ForgotPasswordLink = DomainURL + "?activeusername=" + UserName;
                    string Body = autoGeneratedController.ApprovedRequiredUserBodyTemplate(LanguageCode, CustomerTheme, DomainName, IsBulk);
                    if (LanguageCode == "dk")
                    {
                        string ForgotPasswordLinkText = "<span><a href='{ForgotPasswordLink}'> her</a></span>.";
                        string LoginLinkText = "<span><a href='{LoginLink}'>logger ind</a></span>";
                        Body = Body.Replace("ForgotPasswordLink", ForgotPasswordLinkText);
                        Body = Body.Replace("LoginLink", LoginLinkText);
                    }
                    if (LanguageCode == "en")
                    {
                        string ForgotPasswordLinkText = "<span><a href='{ForgotPasswordLink}'> here</a></span>";
                        string LoginLinkText = "<span><a href='{LoginLink}'>log in</a></span>";
                        Body = Body.Replace("ForgotPasswordLink", ForgotPasswordLinkText);
                        Body = Body.Replace("LoginLink", LoginLinkText);
                    }


                    if (Subscription == "Y")
                    {
                        customerDomain = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "-" + ConfigurationManager.AppSettings["wsadomain"].ToString());
                        DomainURL = ConfigurationManager.AppSettings["NewdomainURL"].ToString();
                        DomainURL = DomainURL.Replace("domain", DomainName);
                    }

                    Body = Body.Replace("{NewWebshopUrl}", customerDomain);
                    Body = Body.Replace("{UserName}", UserName);
                    Body = Body.Replace("{customerName}", customerName);
                    Body = Body.Replace("{CompanyUrl}", DomainURL);
                    Body = Body.Replace("{ForgotPasswordLink}", ForgotPasswordLink);
                    Body = Body.Replace("{LoginLink}", DomainURL);
                    if (IsBulk)
                        Body = Body.Replace("{GenPassword}", Password);
                    else
                        Body = Body.Replace("{GenPassword}", "");

                    string ET_UserApprovedSubject = string.Empty;
                    ET_UserApprovedSubject = MultiLingualResource.GetText("ET_UserApprovedSubject", LanguageCode);

                    autoGeneratedController.SendHtmlEmaill(SenderEmail, Email, ET_UserApprovedSubject, Body, null);

                }

        }

        /// <summary>
        /// Creates a user from the incoming token data and returns that user's token. Fixed values
        /// are stored with the record: customer 1120, currency 20, language 1, user type "g",
        /// approval required, and neither invoice nor card payment. A createUser result of 0 gives
        /// a 400. That exception, like any other thrown here, passes through the catch block, which
        /// logs it and rethrows it unchanged.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/{language_id}/users/GetSwToken")]
        public string GetRalvoVikToken(SwuserToken ut)
        {
            User user = new User();
            int? CustomeId = 0;
            string CurrentDateTime = string.Empty;
            try
            {
                user.UserName = ut.UserName;
                user.Email = ut.Email;
                user.FirstName = ut.FirstName;
                user.LastName = ut.LastName;
                user.City = ut.City;
                user.Country = ut.Country;
                user.PostalCode = ut.Pincode;
                user.PhoneNumber = ut.Mobile;
                user.CompanyName = ut.CompanyName;
                user.Address = ut.AddressLine1;
                user.RewardPoints = ut.RewardPoints;
                CurrentDateTime = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
                user.IsRequireUsersApproved = true;
                user.CustomerID = 1120;
                user.Name = ut.UserName;
                user.DeliveryAddress = ut.AddressLine1;
                user.DeliveryCity = ut.City;
                user.DeliveryCountry = ut.Country;
                user.DeliveryPostalCode = ut.Pincode;
                user.UserType = "g";
                user.isDeleted = false;
                user.PaymentByInvoice = false;
                user.PaymentByCard = false;
                user.CurrencyID = 20;
                user.LanguageID = 1;
                // ut.UserName must not be null, because ToString on null throws. The encrypted
                // text joins the local time in MM/dd/yyyy HH:mm:ss form, the user name and the
                // customer ID with hyphens; for user name u1 it has the form timestamp-u1-1120.
                user.Token = DataLayer.Security.EncryptForAngular(CurrentDateTime + "-" + user.UserName.ToString() + "-" + user.CustomerID);
                CustomeId = new Users().createUser(user);
                if (CustomeId == 0)
                {
                    ModelStateDictionary modelState = new ModelStateDictionary();
                    modelState.AddModelError("user.GetToken", "User is not created");
                    throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelState));
                }
            }
            catch (Exception ex)
            {
                CommonUtils.Log4NetWriteException(MethodBase.GetCurrentMethod().Name, ex, "EvraFenAPIRequestProcess");
                throw;
            }
            return user.Token;
        }


        /// <summary>
        /// Approved-user mail for the portal flow, run on a started Task. The domain text is
        /// computed as in SendMailToUser, but the shop URL, company URL and login link are a fixed
        /// portal address, and {UserName} receives customerName. Only "en" gets the anchor
        /// replacements. The password is inserted only for bulk mails.
        /// </summary>
        public async Task SendMailToUserSW(string customerName, string UserName, string Password, string Email, string CompanyName, string LanguageCode, int? CustomeID, string CustomerTheme, string DomainName, string Subscription, bool IsBulk = false)
        {
            var task = new Task(() =>
            {
                if (Email != null)
                {

                    int UPSCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["UPSCustomerID"].ToString());
                    int GNCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["GNCustomerID"].ToString());
                    int BOCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["BOCustomerID"].ToString());
                    string customerDomain = string.Empty;

                    if (CustomeID == UPSCustomerID || CustomeID == GNCustomerID || CustomeID == BOCustomerID || Subscription == "Y")
                    {
                        customerDomain = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "-" + ConfigurationManager.AppSettings["wsadomain"].ToString());
                    }
                    else
                    {
                        customerDomain = MultiLingualResource.GetText("ET_CommonWebshopUrlText", LanguageCode).Replace("{WebshopURL}", DomainName + "." + ConfigurationManager.AppSettings["domain"].ToString());
                    }

                    string DomainURL = string.Empty;
                    string ForgotPasswordLink = string.Empty;
                    DomainURL = ConfigurationManager.AppSettings["domainURL"].ToString();
                    DomainURL = DomainURL.Replace("domain", DomainName);
                    ForgotPasswordLink = DomainURL + "?activeusername=" + UserName;
                    string Body = autoGeneratedController.ApprovedRequiredUserBodyTemplate(LanguageCode, CustomerTheme, DomainName, IsBulk);
                    if (LanguageCode == "en")
                    {
                        string ForgotPasswordLinkText = "<span><a href='{ForgotPasswordLink}'> here</a></span>";
                        string LoginLinkText = "<span><a href='{LoginLink}'>log in</a></span>";
                        Body = Body.Replace("ForgotPasswordLink", ForgotPasswordLinkText);
                        Body = Body.Replace("LoginLink", LoginLinkText);
                    }

                    Body = Body.Replace("{NewWebshopUrl}", "http://workspace-portal.example/");
                    Body = Body.Replace("{UserName}", customerName);
                    Body = Body.Replace("{customerName}", customerName);
                    Body = Body.Replace("{CompanyUrl}", "http://workspace-portal.example/");
                    Body = Body.Replace("{ForgotPasswordLink}", ForgotPasswordLink);
                    Body = Body.Replace("{LoginLink}", "http://workspace-portal.example/");
                    if (IsBulk)
                        Body = Body.Replace("{GenPassword}", Password);
                    else
                        Body = Body.Replace("{GenPassword}", "");

                    string ET_UserApprovedSubject = string.Empty;
                    ET_UserApprovedSubject = MultiLingualResource.GetText("ET_UserApprovedSubject", LanguageCode);

                    var result = autoGeneratedController.SendHtmlEmail(SenderEmail, Email, ET_UserApprovedSubject, Body);

                }

            });
            task.Start();
            await task;
        }
    }

}
