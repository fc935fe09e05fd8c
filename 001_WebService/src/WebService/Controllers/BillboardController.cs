using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using DataLayer;
using Models;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using log4net;
using System.Security.Principal;
using System.Web.Http.Results;

namespace WebService.Controllers
{
    public class BillboardController : BaseController<BillboardAd>
    {

        /// <summary>
        /// Get billboard ad based on the billboard ad id
        /// </summary>
        /// <param name="billboardAdID">Represents billboard ad id</param>
        /// <returns>Billboard Ad</returns>
        [HttpGet]
        [Route("api/{language_id}/billboard/{billboardAdID}")]
        public BillboardAd GetBillboardAd(int billboardAdID)
        {
            // Returns null unless exactly one ad matches. No match and several matches both give
            // null.
            BillboardAd ad = null;
            List<BillboardAd> ads = new BillboardAds().getBillboardAds(1, 1, billboardAdID);
            
            if (ads.Count == 1)
            {
                ad = ads[0];
            }

            return ad;
        }


        /// <summary>
        /// Creates the billboard ad in database
        /// </summary>
        /// <param name="customerId">Represents the customer id</param>
        /// <param name="ads">Represents the billboard ads</param>
        [HttpPost]
        [Route("api/{language_id}/billboard/add/{customerId}")]
        public void CreateBillboardAds(int customerId, List<BillboardAd> ads)
        {
            // A zero or negative customer id is rejected before any plan check or database write.
            if (customerId > 0)
            {
                // The plan limit is only checked for SaaS deployments. Otherwise ads are created
                // with no count check.
                if (IsSaas)
                {
                    bool validationSystemException;
                    bool validationResult;
                    validationResult = new Users().CustomerPlanValidation(customerId,"Billboard", out validationSystemException);

                    // The limit check runs first, so if both flags are set the caller sees the
                    // plan-limit message, not the retry message.
                    if (!validationResult)
                        throw new System.Exception("BillBoard addition Count exceed for this Customer. Please Upgrade your Plan to Get more benefits");

                    if (validationSystemException)
                        throw new System.Exception("We are unable to process your request.Please try after sometime");
               
                }
                new BillboardAds().createBillboardAds(customerId, ads);
            }
            else
                throw new Exception("Unable to add the banner.Please try again");
        }

        /// <summary>
        /// This route runs the same plan check as the route above, then writes through the
        /// child-shop variant with the campaign id.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/billboard/add/{customerId}/{campaignID}")]
        public void CreateBillboardAds(int customerId, int campaignID, List<BillboardAd> ads)
        {
            if (IsSaas)
            {
                bool validationSystemException;
                bool validationResult;
                validationResult = new Users().CustomerPlanValidation(customerId, "Billboard", out validationSystemException);

                if (!validationResult)
                    throw new System.Exception("BillBoard addition Count exceed for this Customer. Please Upgrade your Plan to Get more benefits");

                if (validationSystemException)
                    throw new System.Exception("We are unable to process your request.Please try after sometime");

            }

            new BillboardAds().createBillboardAdsChildshop(customerId, campaignID, ads);
        }


        /// <summary>
        /// Updates the billboard ad
        /// </summary>
        /// <param name="id">Represents the billboard ad id</param>
        /// <param name="ad">Represents the billboard ad object</param>
        [HttpPost]
        [Route("api/{language_id}/billboard/{id}")]
        public bool UpdateBillboardAd(int id, BillboardAd ad)
        {            
            return new BillboardAds().updateBillboardAd(ad, id);
        }


        /// <summary>
        /// Deletes the billboard ad
        /// </summary>
        /// <param name="id"></param>
        [HttpDelete]
        [Route("api/{language_id}/billboard/{id}")]
        public bool DeleteBillboardAd(int id)
        {            
            return new BillboardAds().deleteBillboardAd(id);
        }

        // changing billboard ad position and saving to database
        [HttpPut]
        [Route("api/{language_id}/billboard/changePosition")]
        public string changePosition(BillBoardPostion ad)
        {
            ModelStateDictionary validationResponse = new ModelStateDictionary();

            // A move to the same position is rejected before the database is touched.
            if (ad.DesiredPosition == ad.CurrentPosition)
            {
                validationResponse.AddModelError("billboard", "No changes applied. Since Moving to same position.");
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, validationResponse));
            }

            int updateChanges = new BillboardAds().changePosition(ad);
            string validations = string.Empty;

            // The data layer reports -1 for the same case, so both give the same message.
            if (updateChanges == -1)
            {
                validationResponse.AddModelError("billboard", "No changes applied. Since Moving to same position.");
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, validationResponse));
            }

            // A positive count means rows were moved. Zero is treated as invalid customer details.
            // Any other negative value falls through and returns an empty string.
            if (updateChanges > 0)
            {
                validations = "Position changed successfully.";
            }
            else if (updateChanges == 0)
            {
                validationResponse.AddModelError("billboard", "update failed. Please Pass Valid Customer Details");
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, validationResponse));
            }

            return validations;
        }

        /// <summary>
        /// Calls the location finder service.
        /// </summary>
        /// <param name="pinCode">The postal code.</param>
        [HttpPost]
        [Route("api/{language_id}/billboard/CallLocationFinderService")]
        public string CallLocationFinderService(string pinCode)
        {

            // Any failure of the service call is caught here, and the method returns "0" either
            // way, so the caller cannot tell success from failure and gets no service-centre data.
            try
            {

                // Configure security protocols
                System.Net.ServicePointManager.SecurityProtocol =
                    SecurityProtocolType.Tls |
                    SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                // Create the service client
                LocationFinder.ServiceFinderQueryClient serviceClient = new LocationFinder.ServiceFinderQueryClient();

                // Create a UserProfile object with valid data
                LocationFinder.UserProfile user = new LocationFinder.UserProfile();
                user.Api_type = "s"; // Set to "s" for latest XML type
                user.Area = "AreaValue"; // Set your area value
                user.Customercode = "CustomerCodeValue"; // Set your customer code value
                user.IsAdmin = "IsAdminValue"; // Set your admin value
                user.LicenceKey = "Valid Key"; // Set your license key value
                user.LoginID = "Valid Login ID"; // Set your login ID value
                user.Password = "PasswordValue"; // Set your password value
                user.Version = "1.9"; // Set your version value                

                LocationFinder.ServiceCenterDetailsReference result = serviceClient.GetServicesforPincode(pinCode, user);
            }
            catch (Exception ex)
            {
                // Handle any exceptions that occur during the service call
                Console.WriteLine("Error: " + ex.Message);
            }

            string status = "0";

            return status;
        }

    }
}
