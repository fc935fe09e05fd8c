/*
 * Exposes HTTP endpoints for campaigns, reward points, campaign-to-product mappings and banners.
 * Each action creates a new CampaignBO and turns the numeric or boolean code it returns into a
 * return value or an HTTP 400 error. After a successful credit, the reward endpoints send emails
 * through UsersController. They also send SMS through SMSController when the user's subscription
 * and IsSaasSMS both allow it. Paging and filter values are read straight from the query string,
 * while banner master data is built once from a three-table DataSet and kept in the ASP.NET cache
 * under "BannerProduct".
 */
using DataLayer;
using Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;

namespace WebService.Controllers
{
    /// <summary>
    /// Campaign Controller
    /// </summary>
    public class CampaignController : BaseController<User>
    {

        /// <summary>
        /// Create the Campaign for the User.
        /// </summary>
        /// <param name="ObjCampaign"> Campaign Name with the dates</param>
        /// <returns>Is Campaign Created.</returns>
        [HttpPost]
        [Route("api/{language_id}/CreateCampaign")]
        public async Task<int> CreateCampaign(Campaign ObjCampaign)
        {
            // CampaignSave and IsError are only assigned by the plan check below; they are not
            // read when IsSaas is false.
            bool CampaignSave, IsError;
            // Plan limits are enforced only in SaaS mode; otherwise the campaign goes straight to
            // the business layer.
            if (IsSaas)
            {
                // The plan check runs only when the string form of CreatedBy is non-empty.
                if (!string.IsNullOrEmpty(ObjCampaign.CreatedBy.ToString()))
                {
                    // A false result means the customer's "Create Campaign" allowance is used up,
                    // and IsError reports a failure inside the check. The limit test comes first,
                    // so a call that returns false with IsError set reports the plan-limit message
                    // rather than the retry message.
                    CampaignSave = new Users().CustomerPlanValidation(ObjCampaign.CreatedBy, "Create Campaign", out IsError);
                    if (!CampaignSave)
                        throw new Exception("Create Campaign Count exceed with this Customer. Please Upgrade your Plan or add additional fee for per User Registration");
                    if (IsError)
                        throw new Exception("We are unable to process your request.Please try after sometime");
                }
            }
            // A positive code is passed back to the caller, 0 means a matching campaign already
            // exists, and a negative value is treated as a general failure. For example, 17
            // returns 17, 0 gives "Campaign already Avaliable", and -1 gives the retry message.
            int Campaign = await new CampaignBO().CreateCampaign(ObjCampaign);
            if (Campaign > 0)
            {
                return Campaign;
            }

            else if (Campaign == 0)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Campaign already Avaliable"));
            else
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Please try again after sometime"));
        }

        /// <summary>
        /// Update the Campaign Name with the dates
        /// </summary>
        /// <param name="ObjCampaign">Campaign Model</param>
        /// <returns>Is Updated or Not as true or false</returns>
        [HttpPost]
        [Route("api/{language_id}/UpdateCampaign")]
        public async Task<bool> UpdateCampaign(Campaign ObjCampaign)
        {
            // The business layer returns only true or false, so any false result becomes a 400
            // with a retry message.
            bool Campaign = await new CampaignBO().UpdateCampaign(ObjCampaign);
            if (Campaign == true)
                return true;
            else
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Please try again after sometime"));
        }

        /// <summary>
        /// Get the paged Campaign List
        /// </summary>
        /// <returns>List of the Campaigns</returns>
        public async Task<List<Campaign>> GetCampaign()
        {
            // Both paging values default to 1 when the parameter is absent. A present but
            // non-numeric value makes TryParse write 0, so "?pageSize=abc" passes 0, not 1.
            int PageSize = 1, PageIndex = 1;
            bool IsProductMap = false;
            if (System.Web.HttpContext.Current.Request.QueryString["pageSize"] != null)
                Int32.TryParse(System.Web.HttpContext.Current.Request.QueryString["pageSize"].ToString(), out PageSize);
            if (System.Web.HttpContext.Current.Request.QueryString["pageIndex"] != null)
                Int32.TryParse(System.Web.HttpContext.Current.Request.QueryString["pageIndex"].ToString(), out PageIndex);
            // Unlike the TryParse calls, Convert.ToBoolean throws a FormatException for anything
            // other than "true" or "false" (case-insensitive), so a bad IsProductMap value fails
            // the request.
            if (System.Web.HttpContext.Current.Request.QueryString["IsProductMap"] != null)
                IsProductMap = Convert.ToBoolean(System.Web.HttpContext.Current.Request.QueryString["IsProductMap"].ToString());
            return await new CampaignBO().GetCampaigns(PageSize, PageIndex, IsProductMap);
        }

        /// <summary>
        /// Get the Campaign w.r.t. Id
        /// </summary>
        /// <param name="Id">Campaign Id as a Primary Key</param>
        /// <returns>List of the Campaigns with the given Id</returns>
        public async Task<List<Campaign>> GetCampaign(int Id)
        {
            // Hands the id to the business layer unchanged and returns whatever list it produces,
            // which may hold zero or more campaigns.
            return await new CampaignBO().GetCampaign(Id);
        }

        /// <summary>
        /// Addings the rewards for the users w.r.t. the Campaign
        /// </summary>
        /// <param name="ObjAddRewards">List of the users with the reward points</param>
        /// <returns>Is Rewards Updated as True or False</returns>
        [HttpPost]
        [Route("api/{language_id}/Campaign/RewardPoints")]
        public async Task<bool> AddRewards(AddRewards ObjAddRewards)
        {
            // Result codes are 0 for failure, 1 when this campaign was already credited to the
            // user, and 2 for success. Any other value returns false without an error message.
            int RewardPoints = await new CampaignBO().AddRewardPoints(ObjAddRewards);
            if (RewardPoints == 0)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Please try after sometime"));
            else if (RewardPoints == 1)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Campaign already Added for the User"));
            else if (RewardPoints == 2)
            {
                // The welcome mail is sent before the reward-credit mail, both in "en". The
                // campaign id and the point count are passed as the last two arguments so the
                // templates can include them.
                UsersController _UserMail = new UsersController();
                _UserMail.SendUserMail("", "", ObjAddRewards.Email, "", "en", ObjAddRewards.UserId, "", "", false, false, "ChildWelcomeMail", false, "", ObjAddRewards.CampaignId, ObjAddRewards.RewardPoints);
                _UserMail.SendUserMail("", "", ObjAddRewards.Email, "", "en", ObjAddRewards.UserId, "", "", false, false, "RewardCreditSuccess", false, "", ObjAddRewards.CampaignId, ObjAddRewards.RewardPoints);
                // Subscription details are loaded only after a successful credit. SMS goes out
                // only when the subscription has SMS enabled and IsSaasSMS is also true.
                SubScriptionDetails SubReports = new Users().GetSubScriptionDetails(ObjAddRewards.UserId, null);
                if (SubReports.IsSMSEnabled && IsSaasSMS)
                {
                    SMSController _SMSController = new SMSController();
                    // The SMS order matches the mail order: welcome first, then the reward notice.
                    _SMSController.SMSSend(ObjAddRewards.PhoneNumber, "WelcomeSMS", "en", ObjAddRewards.UserId);
                    _SMSController.SMSSend(ObjAddRewards.PhoneNumber, "RewardPointsCredited", "en", ObjAddRewards.UserId);
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Updates several reward entries in one call. Success is detected by an exact match
        /// against the business layer's confirmation text, and any other returned text becomes the
        /// body of a 400 response. If that confirmation wording changes in CampaignBO, successful
        /// updates will be reported as errors here.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/Campaign/updatenRewardPoints")]
        public string  updateReward(List<updateRewards> ObjAddRewards)
        {
            
            string RewardPoints = new CampaignBO().updateReward(ObjAddRewards);
            if (RewardPoints== "User BudgetTrancation successfully Saved.")
            {
                return RewardPoints;
            }
            else
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, RewardPoints));
            
        }

        /// <summary>
        /// Get the Rewards Added List w.r.t. the Campaign
        /// </summary>
        /// <param name="CampaignId">Campaign Id as the Primary Key</param>
        /// <returns>List of the users with the RewardsPoints.</returns>
        [HttpGet]
        [Route("api/{language_id}/Campaign/GetRewardPointsCampaign/{CampaignId}")]
        public List<Getmy> GetRewardPointsCampaign(int CampaignId)
        {
            bool IsHistory = System.Web.HttpContext.Current.Request.QueryString["history"] != null && System.Web.HttpContext.Current.Request.QueryString["history"].ToString().ToLower() == "true";
            // Returns the users and reward points recorded for the given campaign id.
            return new CampaignBO().GetRewardPointsCampaign(CampaignId);
        }

        /// <summary>
        /// Credits more points without the per-user duplicate rule of AddRewards. Here code 1 means
        /// the campaign is not available. On success this path sends only the reward-credited
        /// messages, with the SMS before the mail and no welcome message.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/Campaign/ExtraRewards")]
        public async Task<bool> AddExtraRewards(AddRewards ObjAddRewards)
        {
            int RewardPoints = await new CampaignBO().AddExtraReward(ObjAddRewards);
            if (RewardPoints == 0)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Please try after sometime"));
            else if (RewardPoints == 1)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Campaign not avaliable"));
            else if (RewardPoints == 2)
            {
                SubScriptionDetails SubReports = new Users().GetSubScriptionDetails(ObjAddRewards.UserId, null);
                if (SubReports.IsSMSEnabled && IsSaasSMS)
                {
                    SMSController _SMSController = new SMSController();
                    _SMSController.SMSSend(ObjAddRewards.PhoneNumber, "RewardPointsCredited", "en", ObjAddRewards.UserId);
                }
                UsersController _UserMail = new UsersController();
                _UserMail.SendUserMail("", "", ObjAddRewards.Email, "", "en", ObjAddRewards.UserId, "", "", false, false, "RewardCreditSuccess", false, "", ObjAddRewards.CampaignId, ObjAddRewards.RewardPoints);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Get the users list for the Campaign
        /// </summary>
        /// <returns>List of the mapped users with the reward points</returns>
        [HttpGet]
        [Route("api/{language_id}/Campaign/MappedUserRewardList/{UserId}")]
        public async Task<List<CampaingMappedUser>> GetMappedRewardList(int UserId)
        {
            // Uses the same paging rules as GetCampaign: the default is 1 when a parameter is
            // absent and 0 when it is present but not numeric.
            int PageSize = 1, PageIndex = 1;
            if (System.Web.HttpContext.Current.Request.QueryString["pageSize"] != null)
                Int32.TryParse(System.Web.HttpContext.Current.Request.QueryString["pageSize"].ToString(), out PageSize);
            if (System.Web.HttpContext.Current.Request.QueryString["pageIndex"] != null)
                Int32.TryParse(System.Web.HttpContext.Current.Request.QueryString["pageIndex"].ToString(), out PageIndex);
            return await new CampaignBO().GetMappedRewardList(PageSize, PageIndex,UserId);
        }

        /// <summary>
        /// Creates a mapping even though it answers GET. The business layer takes the ids in the
        /// order product, campaign, user, which differs from the route order. Code 1 gives a 400
        /// for an existing mapping, 2 gives true, and anything else gives false.
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/CampaignProduct/{UserId}/{CampaignId}/{ProductId}")]
        public async Task<bool> CreateCampaignProduct(int UserId,int CampaignId, int ProductId)
        {
            int CampainProdudct = await new CampaignBO().CreateCampaignProduct(ProductId, CampaignId, UserId);
            if(CampainProdudct == 1)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Product already Mapped"));
            else if(CampainProdudct == 2)
                return true;
            return false;
        }

        /// <summary>
        /// Maps every product id in the array to one campaign and user with a separate
        /// business-layer call each. Only the code of the last call decides the response: for ids
        /// [5, 7], where 5 is already mapped (1) and 7 is new (2), the result is true. An empty
        /// array leaves the code at 0 and returns false.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/CampaignProductAll")]
        public async Task<bool> CampaignProductAll(CampaignProductList objCampaignProductList)
        {
            int ProductId = 0;
            int CampaignProduct = 0;
            for (int i = 0; i < objCampaignProductList.ProductId.Length; i++)
            {
                // Convert.ToInt32 throws on an element that is not numeric, which stops the loop;
                // mappings made for earlier elements are not undone here.
                ProductId = Convert.ToInt32(objCampaignProductList.ProductId[i]);
                CampaignProduct = await new CampaignBO().CreateCampaignProduct(ProductId, objCampaignProductList.CampaignId, objCampaignProductList.UserId);
            }
            
            if (CampaignProduct == 1)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Product already Mapped"));
            else if (CampaignProduct == 2)
                return true;
            return false;
        }

        /// <summary>
        /// Removes one product mapping through a GET route, using the same product, campaign, user
        /// argument order as the create call. Code 1 asks the client to retry.
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/DeleteProduct/{UserId}/{CampaignId}/{ProductId}")]
        public async Task<bool> DeleteMappedCampaignProduct(int UserId, int CampaignId, int ProductId)
        {
            int DeleteCampainProduct = await new CampaignBO().DeleteCampaignProduct(ProductId, CampaignId, UserId);
            if (DeleteCampainProduct == 1)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Please try again"));
            else if (DeleteCampainProduct == 2)
                return true;
            return false;
        }

        /// <summary>
        /// Batch delete with the same rule as CampaignProductAll: each id is processed in turn, and
        /// only the final code sets the response.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/DeleteProductALL")]
        public async Task<bool> DeleteMappedCampaignProductALL(CampaignProductList objCampaignProductList)
        {
            int ProductId = 0;
            int DeleteCampainProduct = 0;
            for (int i = 0; i < objCampaignProductList.ProductId.Length; i++)
            {
                ProductId = Convert.ToInt32(objCampaignProductList.ProductId[i]);
                DeleteCampainProduct = await new CampaignBO().DeleteCampaignProduct(ProductId, objCampaignProductList.CampaignId, objCampaignProductList.UserId);
            }

            if (DeleteCampainProduct == 1)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Please try again"));
            else if (DeleteCampainProduct == 2)
                return true;
            return false;
        }

        /// <summary>
        /// Batch exclusion with the same loop and last-result rule as the delete batch.
        /// ExcludeProductAll is called once per product id.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/ExcludeProductALL")]
        public async Task<bool> ExcludeMappedCampaignProductALL(CampaignProductList objCampaignProductList)
        {
            int ProductId = 0;
            int DeleteCampainProduct = 0;
            for (int i = 0; i < objCampaignProductList.ProductId.Length; i++)
            {
                ProductId = Convert.ToInt32(objCampaignProductList.ProductId[i]);
                DeleteCampainProduct = await new CampaignBO().ExcludeProductAll(ProductId, objCampaignProductList.CampaignId, objCampaignProductList.UserId);
            }

            if (DeleteCampainProduct == 1)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Please try again"));
            else if (DeleteCampainProduct == 2)
                return true;
            return false;
        }

        /// <summary>
        /// Mirrors ExcludeMappedCampaignProductALL but calls IncludeProductAll. The variable named
        /// for deletion holds the include result code.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/IncludeProductALL")]
        public async Task<bool> IncludeMappedCampaignProductALL(CampaignProductList objCampaignProductList)
        {
            int ProductId = 0;
            int DeleteCampainProduct = 0;
            for (int i = 0; i < objCampaignProductList.ProductId.Length; i++)
            {
                ProductId = Convert.ToInt32(objCampaignProductList.ProductId[i]);
                DeleteCampainProduct = await new CampaignBO().IncludeProductAll(ProductId, objCampaignProductList.CampaignId, objCampaignProductList.UserId);
            }

            if (DeleteCampainProduct == 1)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Please try again"));
            else if (DeleteCampainProduct == 2)
                return true;
            return false;
        }

        [HttpGet]
        [Route("api/{language_id}/CampaignProductList")]
        public async Task<List<CampaingMappedUser>> GetCampaignProductList()
        {
            // UserId stays 0 when the userId parameter is absent or not numeric. The paging values
            // follow the same defaults as the other list endpoints.
            int PageSize = 1, PageIndex = 1;
            int UserId = 0;
            if (System.Web.HttpContext.Current.Request.QueryString["pageSize"] != null)
                Int32.TryParse(System.Web.HttpContext.Current.Request.QueryString["pageSize"].ToString(), out PageSize);
            if (System.Web.HttpContext.Current.Request.QueryString["pageIndex"] != null)
                Int32.TryParse(System.Web.HttpContext.Current.Request.QueryString["pageIndex"].ToString(), out PageIndex);
            if (System.Web.HttpContext.Current.Request.QueryString["userId"] != null)
                Int32.TryParse(System.Web.HttpContext.Current.Request.QueryString["userId"].ToString(), out UserId);
            return await new CampaignBO().GetCampaignProductList(PageSize, PageIndex, UserId);
        }

        [HttpGet]
        [Route("api/{language_id}/CampaignPriceRangeList")]
        public async Task<List<PriceRangeList>> GetCampaignPriceRangeList()
        {
            // Takes no parameters and returns the price ranges from the business layer.
            return await new CampaignBO().GetPriceRangeList();
        }

        [HttpGet]
        [Route("api/{language_id}/CampaignProduct/{Campaignid}/{CustomerId}")]
        public async Task<List<CampaignProduct>> GetCampaignProductList(int Campaignid, int CustomerId)
        {
            // Shares its name with the paged GetCampaignProductList but takes two route values
            // instead of query parameters. The third to fifth arguments are fixed here, with only
            // the campaign and customer ids coming from the request.
            return await new CampaignBO().GetCampaignProductList(Campaignid, true,null,null,CustomerId);
        }

        [HttpGet]
        [Route("api/{language_id}/UserCampaignList/{UserId}")]
        public async Task<List<CampaingMappedUser>> UserCampaignList(int UserId)
        {
            // Returns the campaigns linked to the given user as the business layer lists them.
            return await new CampaignBO().GetUserCampaignList(UserId);
        }

        [HttpPost]
        [Route("api/{language_id}/Campaign/CreateBanner")]
        public async Task<bool> CreateBanner(BannerList objBanner1ListInfo)
        {
            // Any positive result counts as success; zero or a negative value becomes a 400
            // response.
            int UserResult = await new CampaignBO().CreateBanner(objBanner1ListInfo);
            if (UserResult > 0)
                return true;
            else
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to create the form.Please try again"));
        }

        [HttpGet]
        [Route("api/{language_id}/Campaign/GetBannerMaster")]
        public async Task<BannerDataMaster> GetBannerMaster()
        {
            // The as-cast yields null both when the key is missing and when the cached object has
            // another type, and either case rebuilds the data.
            BannerDataMaster BannerDataMasters = System.Web.HttpContext.Current.Cache["BannerProduct"] as BannerDataMaster;
            if (BannerDataMasters == null)
            {
                BannerDataMasters = new BannerDataMaster();
                DataSet ds = await new CampaignBO().GetBannerProducts();
                // When the DataSet has no tables, an empty BannerDataMaster with its lists left
                // unset is still cached below. Later calls then reuse that empty object instead of
                // querying again.
                if (ds.Tables.Count > 0)
                {
                    List<BannerProduct> BannerProducts = new List<BannerProduct>();
                    // The DataSet must hold three tables in this order: products, logo print
                    // types, then target audiences. Tables 1 and 2 are read without a count check
                    // once table 0 exists.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        BannerProduct ObjBannerProduct;
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            ObjBannerProduct = new BannerProduct();
                            // The ProductId and ProductName columns are converted directly, so a
                            // DBNull ProductId makes Convert.ToInt32 throw.
                            ObjBannerProduct.ProductId = Convert.ToInt32(dr["ProductId"]);
                            ObjBannerProduct.ProductName = Convert.ToString(dr["ProductName"]);
                            BannerProducts.Add(ObjBannerProduct);
                        }
                    }
                    List<LogoPrintType> LogoPrintTypes = new List<LogoPrintType>();
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        LogoPrintType ObjLogoPrint;
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            ObjLogoPrint = new LogoPrintType();
                            // The LogoId column maps to PrintLogoId and the Type column maps to
                            // Name.
                            ObjLogoPrint.PrintLogoId = Convert.ToInt32(dr["LogoId"]);
                            ObjLogoPrint.Name = Convert.ToString(dr["Type"]);
                            LogoPrintTypes.Add(ObjLogoPrint);
                        }
                    }
                    List<TargetAudience> TargetAudiences = new List<TargetAudience>();
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        TargetAudience ObjTargetAudience;
                        foreach (DataRow dr in ds.Tables[2].Rows)
                        {
                            ObjTargetAudience = new TargetAudience();
                            // Each row of the third table becomes one target audience entry built
                            // from its Id and CustomerType columns.
                            ObjTargetAudience.Id = Convert.ToInt32(dr["Id"]);
                            ObjTargetAudience.CustomerType = Convert.ToString(dr["CustomerType"]);
                            TargetAudiences.Add(ObjTargetAudience);
                        }
                    }
                    BannerDataMasters.BannerProducts = BannerProducts;
                    BannerDataMasters.LogoPrintTypes = LogoPrintTypes;
                    BannerDataMasters.TargetAudiences = TargetAudiences;
                }
                // Setting the cache through its indexer stores the object with no expiration or
                // dependency. It stays until the cache evicts it or the application restarts, so
                // database changes to these tables are not seen until then.
                System.Web.HttpContext.Current.Cache["BannerProduct"] = BannerDataMasters;
            }
            return BannerDataMasters;
        }


        [HttpGet]
        [Route("api/{language_id}/Campaign/GetBanners/{CustomerId}")]
        public async Task<DataTable> GetBannerList(int CustomerId)
        {
            // Returns the business layer's DataTable as-is, so the response columns are whatever
            // the data layer selects for that customer.
            return await new CampaignBO().GetBannerList(CustomerId);
        }

        [HttpGet]
        [Route("api/{language_id}/Campaign/GetBanner/{Id}")]
        public async Task<DataTable> GetBanner(int Id)
        {
            // Returns the raw DataTable for the banner with this id.
            return await new CampaignBO().GetBanner(Id);
        }
    }
}
