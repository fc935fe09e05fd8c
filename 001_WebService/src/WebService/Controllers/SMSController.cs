/*
 * Sends text messages through an HTTP gateway whose address, credentials, sender and three special
 * customer ids come from app settings, read once when the class is first used. SMSSend is the
 * endpoint and runs three steps in order. SMSBodyTemplate loads the stored template for a language
 * and name and fills its placeholders. PrepareSMSLink puts the credentials, number, text and
 * template id into a query string and logs a masked copy. GetSmsResponse then calls the gateway
 * and tags its reply with a success flag. Failures inside the last two steps are logged and become
 * an empty string rather than an exception.
 */
using DataLayer;
using Models;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using Newtonsoft.Json;
using WebService.Utils;

namespace WebService.Controllers
{
    public class SMSController : ApiController
    {
        /// <summary>
        /// These fields are static readonly, so a missing SMSAPIKey or customer-id setting makes
        /// ToString or Convert throw during type initialisation, and every later use of the class
        /// fails. SMSRoute goes through Convert.ToInt16, so its value must fit in 16 bits.
        /// </summary>
        private static readonly string SMSAPIKey = ConfigurationManager.AppSettings["SMSAPIKey"].ToString();
        private static readonly int SMSRoute = Convert.ToInt16(ConfigurationManager.AppSettings["SMSRoute"]);
        private static readonly string SMSSender = Convert.ToString(ConfigurationManager.AppSettings["SMSSender"]);
        private static readonly string SMSBaseURL = Convert.ToString(ConfigurationManager.AppSettings["SMSBaseURL"]);
        private static readonly int UPSCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["UPSCustomerID"].ToString());
        private static readonly int GNCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["GNCustomerID"].ToString());
        private static readonly int BOCustomerID = Convert.ToInt32(ConfigurationManager.AppSettings["BOCustomerID"].ToString());
        private static readonly string SMSUserId = Convert.ToString(ConfigurationManager.AppSettings["SMSUserId"]);
        private static readonly string SMSPassword = Convert.ToString(ConfigurationManager.AppSettings["SMSPassword"]);

        /// <summary>
        /// Method for framing the link to call API to send sms
        /// </summary>
        /// <param name="MobileNo">MobileNo to which SMS to be sent</param>
        /// <param name="Message">Body of the message</param>
        /// <returns></returns>
        public static async Task<string> PrepareSMSLink(string MobileNo, string Message, string TemplateId)
        {
            string strReturnMessage = string.Empty;
            try
            {
                // Only the mobile number and the message are URL-encoded; the other values are
                // inserted as they are. SMSAPIKey travels in the entityid field, and dtTimeNow is
                // sent empty.
                string SMSLink = SMSBaseURL + "uid=" + SMSUserId + "&pwd=" + SMSPassword + "&mobile=" + HttpUtility.UrlEncode(MobileNo) + "&msg=" + HttpUtility.UrlEncode(Message) + "&sid=" + SMSSender + "&type=0&dtTimeNow=" + "&entityid=" + SMSAPIKey + "&tempid=" + TemplateId;
                // The logged copy masks the password and the entity id. Each Replace includes the
                // neighbouring '&', so only the whole parameter is matched; this works because
                // another parameter follows both of them.
                string logLink = SMSLink.Replace("&pwd=" + SMSPassword + "&", "&pwd=****&").Replace("&entityid=" + SMSAPIKey + "&", "&entityid=****&");
                CommonUtils.Log4NetWriteInformation(logLink, "LinkNetworkAPIRequestProcess");
                strReturnMessage = await GetSmsResponse(SMSLink);
            }
            catch (Exception ex)
            {
                // On any failure, the empty string set above is what the method returns.
                CommonUtils.Log4NetWriteException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "LinkNetworkAPIRequestProcess");
            }
            return strReturnMessage;
        }
        /// <summary>
        /// Send message to POST Message to the specified Message URL
        /// </summary>
        /// <param name="sURL">sURL means URL of the posted message</param>
        /// <returns></returns>
        public static async Task<string> GetSmsResponse(string sURL)
        {
            // ServicePointManager is process-wide, so this protocol choice also applies to the
            // application's other outgoing connections.
            ServicePointManager.SecurityProtocol= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sURL);
            request.MaximumAutomaticRedirections = 4;
            request.Credentials = CredentialCache.DefaultCredentials;
            string SMSResponse = string.Empty;
            try
            {
                // GetResponse throws WebException for non-success statuses, so those cases land in
                // the catch below and return an empty string.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream receiveStream = response.GetResponseStream())
                    {
                        using (StreamReader readStream = new StreamReader(receiveStream, Encoding.UTF8))
                        {
                            string sResponse = await readStream.ReadToEndAsync();
                            // Success is a substring test. A reply such as "100 OK" yields "100
                            // OK__True", while "Error 55" yields "Error 55__False". Any reply that
                            // contains 100 or 101 anywhere counts as success.
                            if (sResponse.Contains("100") || sResponse.Contains("101"))
                            {
                                SMSResponse = sResponse.ToString() + "__" + true.ToString();
                                return SMSResponse;
                            }
                            else
                            {
                                SMSResponse = sResponse.ToString() + "__" + false.ToString();
                                return SMSResponse;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.Log4NetWriteException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "PelviLinAPIRequestProcess");
                CommonUtils.WriteLogFile("CommonUtils::GetSmsResponse", Convert.ToString(ex.Message));
            }
            // This line is reached only after an exception, so the method returns the empty
            // string.
            return SMSResponse;
        }

        [HttpGet]
        [Route("api/{language_id}/SMS/SendSMS")]
        public async Task<string> SMSSend(string Mobile, string Template, string LanguageCode, int? CustomerId, int OTP = 0)
        {
            SMSContentList SMSContent = new SMSContentList();
            // The template supplies both the text and its id; the filled text is then sent
            // unchanged to Mobile.
            SMSContent = await SMSBodyTemplate(LanguageCode, Template, CustomerId, OTP);
            string sendSMSStatus = await PrepareSMSLink(Mobile, SMSContent.TemplateContent, SMSContent.TemplateId);
            return sendSMSStatus;
        }

        /// <summary>
        /// method which returns SMS body data based on the database
        /// </summary>
        /// <param name="languageCode"></param>
        /// <param name="TemplateName"></param>
        /// <returns></returns>
        public async Task<SMSContentList> SMSBodyTemplate(string languageCode, string TemplateName, int? CustomerId, int OTP = 0)
        {
            SMSContentList SMSContent = new SMSContentList();
            string strName = string.Empty;
            string strDate = DateTime.Now.ToLongDateString();            
            // A customer id equal to one of the three configured ids picks a fixed organisation
            // name, and any other id leaves the name empty. No id at all picks a default name. The
            // chosen name replaces the {Clinic/Organization} placeholder below.
            if (CustomerId != null)
            {
                Customer customer = new Customers().GetCustomer(Convert.ToInt32(CustomerId));
                if (CustomerId == UPSCustomerID)
                    strName = "Northwind";
                else if (CustomerId == GNCustomerID)
                    strName = "Contoso";
                else if (CustomerId == BOCustomerID)
                    strName = "Fabrikam";               
            }
            else
            {
                strName = "Tailspin";
            }
            SMSContent = new SMSRepo().GetSMSTemplateContent(languageCode, TemplateName);
            SMSContent.TemplateContent = SMSContent.TemplateContent.Replace("{Clinic/Organization}", strName);
            // OTP defaults to 0, so a template containing {OTP} that is sent without an OTP shows
            // "0".
            SMSContent.TemplateContent = SMSContent.TemplateContent.Replace("{OTP}", Convert.ToString(OTP));
            return SMSContent;
        }
    }
}
