using DataLayer;
using ExcelDataReader;
using Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Web.UI;
using DocumentFormat.OpenXml;
using System.Linq;
using DocumentFormat.OpenXml.ExtendedProperties;
using WebService.Utils;
using System.Configuration;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace WebService.Controllers
{
    /// <summary>
    /// Every endpoint here reads files and form fields straight from HttpContext.Current.Request
    /// rather than through model binding, so the parameter lists are empty and the request shape is
    /// set only by the index or name each method reads.
    /// </summary>
    public class BulkCreationController : BaseController<User>
    {
        /// <summary>
        /// Reads the first sheet of an uploaded xls or xlsx file and returns a plain string rather
        /// than a BulkCreation: the format, empty-sheet or invalid-file text when one of those
        /// checks fails, or an empty string otherwise.
        /// </summary>
        [HttpPost]
        public string BulkProductCreation()
        {
            try
            {
                string message = "";
                HttpResponseMessage response = null;
                HttpRequest request = HttpContext.Current.Request;
                DataSet dsexcelRecords = new DataSet();
                IExcelDataReader reader = null;
                HttpPostedFile Inputfile = null;
                Stream stream = null;
                // Only request.Files[0] is used; any further files in the same request are
                // ignored.
                if (request.Files.Count > 0)
                {
                    Inputfile = request.Files[0];
                    stream = Inputfile.InputStream;
                    if (Inputfile != null && stream != null)
                    {
                        // EndsWith here is case-sensitive, so a name ending in ".XLSX" falls
                        // through to the unsupported-format message. A name ending in ".xlsx" does
                        // not end with ".xls", so testing ".xls" first still sends xlsx files to
                        // the OpenXml reader.
                        if (Inputfile.FileName.EndsWith(".xls"))
                            reader = ExcelReaderFactory.CreateBinaryReader(stream);
                        else if (Inputfile.FileName.EndsWith(".xlsx"))
                            reader = ExcelReaderFactory.CreateOpenXmlReader(stream);
                        else
                        {
                            message = "The file format is not supported.";
                            return message;
                        }

                        // AsDataSet loads every sheet without treating the first row as column
                        // names, so row 0 of each table holds the sheet's header cells as ordinary
                        // data. This is why the other upload loops start at row 1.
                        dsexcelRecords = reader.AsDataSet();
                        // The reader is closed once the DataSet holds all the data; nothing after
                        // this reads from the stream.
                        reader.Close();

                        // A workbook with no sheets yields no tables. A sheet that holds only a
                        // header row still counts as a table, and its loop simply runs zero times.
                        if (dsexcelRecords.Tables.Count > 0)
                        {
                            DataTable dtSheetRows = dsexcelRecords.Tables[0];

                            for (int i = 0; i < dtSheetRows.Rows.Count; i++)
                            {
                                string name = dtSheetRows.Rows[i][0].ToString();
                                string email = dtSheetRows.Rows[i][1].ToString();
                            }
                        }
                        else
                        {
                            message = "Selected file is empty.";
                        }
                    }
                    else
                    {
                        message = "Invalid File.";
                    }
                }
                else
                {
                    response = Request.CreateResponse(HttpStatusCode.BadRequest);
                }
                return message;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Creates shop users from a fixed-column sheet for the customer id posted as the first
        /// form field. Column layout (0-based): 0 user name, 1 full name, 2 password, 3 department,
        /// 4 job position, 5 role code, 8–16 company and invoice contact and address, 18
        /// same-as-invoice flag, 19–29 delivery data, 30 VAT, 31 reward points, 32 comment, 33
        /// approval flag.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/BulkCreation/BulkUserCreation")]
        public BulkCreation BulkUserCreation()
        {
            BulkCreation response = new BulkCreation();
            try
            {
                ModelStateDictionary ModelStateDictionary = new ModelStateDictionary();
                List<CreationError> ObjCreationErrorList = new List<CreationError>();
                HttpRequest request = HttpContext.Current.Request;
                DataSet dsexcelRecords = new DataSet();
                IExcelDataReader reader = null;
                HttpPostedFile Inputfile = null;
                Stream stream = null;
                if (request.Files.Count > 0)
                {
                    Inputfile = request.Files[0];
                    stream = Inputfile.InputStream;
                    int CustomerID;
                    // Form[0] is the first form field by position, whatever its name. A value that
                    // is not an integer ends the request with 400 and the ModelState error, before
                    // any row is read.
                    bool res = int.TryParse(request.Form[0], out CustomerID);
                    if (!res)
                    {
                        ModelStateDictionary.AddModelError("CustomerId", "CustomerId should not be empty");
                        throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, ModelStateDictionary));
                    }
                    if (Inputfile != null && stream != null)
                    {
                        if (Inputfile.FileName.EndsWith(".xls"))
                            reader = ExcelReaderFactory.CreateBinaryReader(stream);
                        else if (Inputfile.FileName.EndsWith(".xlsx"))
                            reader = ExcelReaderFactory.CreateOpenXmlReader(stream);
                        else
                        {
                            response.IsSuccess = false;
                            response.ErrorMessage = "The file format is not supported.";
                            return response;
                        }
                        dsexcelRecords = reader.AsDataSet();
                        reader.Close();

                        if (dsexcelRecords.Tables.Count > 0)
                        {
                            DataTable dtSheetRows = dsexcelRecords.Tables[0];


                            // Starts at 1 to skip the header row that AsDataSet keeps as data.
                            for (int i = 1; i < dtSheetRows.Rows.Count; i++)
                            {
                                // Reset to null for each row so the catch below can tell whether
                                // validation or PostUser already built an error object that it
                                // should reuse.
                                CreationError ObjCreationError = null;
                                try
                                {
                                    User user = new User();
                                    UserResponse userResponse = new UserResponse();
                                    user.UserName = dtSheetRows.Rows[i][0].ToString();
                                    user.Name = dtSheetRows.Rows[i][1].ToString();
                                    // Split on single spaces: "A B" gives FirstName "A" and
                                    // LastName "B"; "A" gives "A" for both; "A B C" ignores "C".
                                    // Two spaces in a row ("A  B") leave an empty middle element,
                                    // so LastName becomes "" and ValidateRequest rejects the row.
                                    string[] NamePart = user.Name.Trim().Split(' ');
                                    user.FirstName = NamePart[0];
                                    user.LastName = NamePart.Length > 1 ? NamePart[1] : NamePart[0];
                                    user.Password = dtSheetRows.Rows[i][2].ToString();
                                    user.Department = dtSheetRows.Rows[i][3].ToString();
                                    user.JobPosition = dtSheetRows.Rows[i][4].ToString();
                                    user.RoleCode = dtSheetRows.Rows[i][5].ToString();
                                    // Currency, language and (below) country are fixed values;
                                    // columns 6, 7 and 17 of the sheet are not read.
                                    user.CurrencyID = 20;
                                    user.LanguageID = 1;
                                    user.CompanyName = dtSheetRows.Rows[i][8].ToString();
                                    user.PhoneNumber = dtSheetRows.Rows[i][9].ToString();
                                    user.Email = dtSheetRows.Rows[i][10].ToString();
                                    user.EmailForInvoices = dtSheetRows.Rows[i][11].ToString();
                                    user.Address = dtSheetRows.Rows[i][12].ToString();
                                    user.Address2 = dtSheetRows.Rows[i][13].ToString();
                                    user.Address3 = dtSheetRows.Rows[i][14].ToString();
                                    user.City = dtSheetRows.Rows[i][15].ToString();
                                    user.PostalCode = dtSheetRows.Rows[i][16].ToString();
                                    user.Country = "IN";
                                    // Only "Y" or "y" gives true; a blank cell or any other text,
                                    // such as "Yes", gives false.
                                    bool IsSameAsInvoiceAddress = string.IsNullOrEmpty(dtSheetRows.Rows[i][18].ToString()) ? false : dtSheetRows.Rows[i][18].ToString().ToUpper() == "Y" ? true : false;
                                    user.isSameAsInvoiceAddress = IsSameAsInvoiceAddress;
                                    // When the flag is set, the delivery fields copy the invoice
                                    // fields already filled in above, so columns 19–27 and 29 are
                                    // ignored. Column 28, the delivery instructions, is read in
                                    // both branches.
                                    if (IsSameAsInvoiceAddress)
                                    {
                                        user.DeliveryCompanyName = user.CompanyName;
                                        user.DeliveryPhoneNumber = user.PhoneNumber;
                                        user.DeliveryAddress = user.Address;
                                        user.DeliveryAddress2 = user.Address2;
                                        user.DeliveryAddress3 = user.Address3;
                                        user.DeliveryCity = user.City;
                                        user.DeliveryCountry = user.Country;
                                        user.DeliveryEmail = user.Email;
                                        user.DeliveryContactPerson = user.Name;
                                        user.DeliveryPostalCode = user.PostalCode;
                                        user.DeliveryInstructions = dtSheetRows.Rows[i][28].ToString();
                                    }
                                    else
                                    {
                                        user.DeliveryCompanyName = dtSheetRows.Rows[i][19].ToString();
                                        user.DeliveryPhoneNumber = dtSheetRows.Rows[i][20].ToString();
                                        user.DeliveryAddress = dtSheetRows.Rows[i][21].ToString();
                                        user.DeliveryAddress2 = dtSheetRows.Rows[i][22].ToString();
                                        user.DeliveryAddress3 = dtSheetRows.Rows[i][23].ToString();
                                        user.DeliveryCity = dtSheetRows.Rows[i][24].ToString();
                                        user.DeliveryCountry = "IN";
                                        user.DeliveryEmail = dtSheetRows.Rows[i][26].ToString();
                                        user.DeliveryContactPerson = dtSheetRows.Rows[i][27].ToString();
                                        user.DeliveryPostalCode = dtSheetRows.Rows[i][29].ToString();
                                        user.DeliveryInstructions = dtSheetRows.Rows[i][28].ToString();
                                    }
                                    user.VAT = dtSheetRows.Rows[i][30].ToString();
                                    // A blank cell gives 0, which ValidateRequest then rejects
                                    // because it needs more than 0 points. Text that is not a
                                    // number makes Convert.ToDecimal throw, and the row's catch
                                    // records it.
                                    user.RewardPoints = string.IsNullOrWhiteSpace(dtSheetRows.Rows[i][31].ToString()) ? 0 : Convert.ToDecimal(dtSheetRows.Rows[i][31]);
                                    user.Comment = dtSheetRows.Rows[i][32].ToString();
                                    // Reading column 33 means a sheet with fewer than 34 columns
                                    // makes the DataRow indexer throw on every row, so every row
                                    // ends in the generic catch error.
                                    user.IsRequireUsersApproved = string.IsNullOrWhiteSpace(dtSheetRows.Rows[i][33].ToString()) ? false : dtSheetRows.Rows[i][33].ToString().ToUpper() == "Y" ? true : false;
                                    user.isDeleted = false;
                                    user.PaymentByCard = false;
                                    user.PaymentByInvoice = false;
                                    user.DiscountPercentage = 0;
                                    user.EANNumber = string.Empty;
                                    user.FirstLogin = true;
                                    user.UserType = "U";
                                    user.CustomerID = CustomerID;
                                    // ValidateRequest returns 1 with the first failing reason; the
                                    // error is recorded and the row is skipped without any
                                    // database call.
                                    if (ValidateRequest(user, out ObjCreationError) == 1)
                                    {
                                        ObjCreationErrorList.Add(ObjCreationError);
                                        continue;
                                    }
                                    // PostUser checks that the user name is free for this customer
                                    // before it creates anything, so a duplicate row comes back as
                                    // "Fail" and is recorded, not inserted twice.
                                    userResponse = PostUser(user, out ObjCreationError);
                                    if (userResponse.Messgae == "Fail")
                                    {
                                        ObjCreationErrorList.Add(ObjCreationError);
                                        continue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    if (ObjCreationError == null) ObjCreationError = new CreationError();
                                    ObjCreationError.Error = "Unable to create the login.Please try again";
                                    ObjCreationError.UserName = dtSheetRows.Rows[i][0].ToString();
                                    ObjCreationErrorList.Add(ObjCreationError);
                                }
                            }
                            // IsSuccess is true once the sheet has been walked, even if every row
                            // failed; callers must check creationError for per-row results.
                            response.creationError = ObjCreationErrorList;
                            response.IsSuccess = true;
                        }
                        else
                        {
                            response.IsSuccess = false;
                            response.ErrorMessage = "Selected file is empty.";
                        }
                    }
                    else
                    {
                        response.IsSuccess = false;
                        response.ErrorMessage = "Invalid File.";
                    }
                }
                else
                {
                    response.IsSuccess = false;
                    response.ErrorMessage = "Bad Request";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return response;
        }

        /// <summary>
        /// Creates users for a web shop from a sheet that has no password or user-name columns.
        /// Form[0] is the customer id, Form[1] the domain name and the field named "CampaignId" an
        /// optional campaign. Each user's login is its email and its password is a random
        /// 6-character string.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/BulkCreation/BulkUserCreationV1")]
        public BulkCreation BulkUserCreationV1()
        {
            BulkCreation response = new BulkCreation();
            try
            {
                ModelStateDictionary ModelStateDictionary = new ModelStateDictionary();
                List<CreationError> ObjCreationErrorList = new List<CreationError>();
                HttpRequest request = HttpContext.Current.Request;
                DataSet dsexcelRecords = new DataSet();
                IExcelDataReader reader = null;
                HttpPostedFile Inputfile = null;
                Stream stream = null;
                int CustomerID;
                string DomainName = string.Empty;
                if (request.Files.Count > 0)
                {
                    Inputfile = request.Files[0];
                    stream = Inputfile.InputStream;
                    int res;
                    bool res1 = int.TryParse(request.Form[0], out CustomerID);
                    if (!res1)
                    {
                        ModelStateDictionary.AddModelError("CustomerId", "CustomerId should not be empty");
                        throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, ModelStateDictionary));
                    }
                    // The domain name is stored on every user of this upload; a blank value ends
                    // the request with 400 before the file is read.
                    DomainName = request.Form[1].ToString();
                    if (string.IsNullOrWhiteSpace(DomainName))
                    {
                        ModelStateDictionary.AddModelError("DomainName", "DomainName should not be empty");
                        throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, ModelStateDictionary));

                    }
                    // A missing CampaignId field converts to 0, which means no campaign. Text that
                    // is not a number throws FormatException, and a value above 32767 throws
                    // OverflowException, because the value goes through Int16.
                    int CampaignId= Convert.ToInt16(HttpContext.Current.Request.Form["CampaignId"]);
                    if (CampaignId > 0)
                    {
						bool res2 = int.TryParse(request.Form[2], out res);
						if (!res2)
						{
							ModelStateDictionary.AddModelError("CampaignId", "CampaignId should not be empty");
							throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, ModelStateDictionary));
						}
					}

					if (Inputfile != null && stream != null)
                    {
                        if (Inputfile.FileName.EndsWith(".xls"))
                            reader = ExcelReaderFactory.CreateBinaryReader(stream);
                        else if (Inputfile.FileName.EndsWith(".xlsx"))
                            reader = ExcelReaderFactory.CreateOpenXmlReader(stream);
                        else
                        {
                            response.IsSuccess = false;
                            response.ErrorMessage = "The file format is not supported.";
                            return response;
                        }
                        dsexcelRecords = reader.AsDataSet();
                        reader.Close();

                        if (dsexcelRecords.Tables.Count > 0)
                        {
                            DataTable dtSheetRows = dsexcelRecords.Tables[0];


                            for (int i = 1; i < dtSheetRows.Rows.Count; i++)
                            {
                                CreationError ObjCreationError = null;
                                try
                                {
                                    User user = new User();
                                    UserResponse userResponse = new UserResponse();
                                    // Names are trimmed and joined with one space. A blank
                                    // last-name cell still gives a non-empty Name such as "A ",
                                    // but the empty LastName fails validation.
                                    user.FirstName = dtSheetRows.Rows[i][0].ToString().Trim();
                                    user.LastName = dtSheetRows.Rows[i][1].ToString().Trim();
                                    user.Name = dtSheetRows.Rows[i][0].ToString().Trim() + " " + dtSheetRows.Rows[i][1].ToString().Trim();
                                    user.Email = dtSheetRows.Rows[i][2].ToString().Trim();
                                    // The email doubles as the user name, so the duplicate check
                                    // in PostUser compares emails within the customer's shop.
                                    user.UserName = user.Email;
                                    // The generated password satisfies the Password check in
                                    // ValidateRequest, so only an empty character set could make
                                    // that check fail.
                                    user.Password = CreateRandomPassword(6);
                                    user.PhoneNumber = dtSheetRows.Rows[i][3].ToString().Trim();
                                    // Column 4 holds reward points; a blank cell gives 0, which
                                    // ValidateRequest rejects.
                                    user.RewardPoints = string.IsNullOrWhiteSpace(dtSheetRows.Rows[i][4].ToString()) ? 0 : Convert.ToDecimal(dtSheetRows.Rows[i][4]);
                                    user.CompanyName = dtSheetRows.Rows[i][5].ToString().Trim();
                                    user.Department = dtSheetRows.Rows[i][6].ToString().Trim();
                                    user.JobPosition = dtSheetRows.Rows[i][7].ToString().Trim();
                                    // RoleCode is fixed, so the role check in ValidateRequest
                                    // always passes for this endpoint.
                                    user.RoleCode = "User";
                                    user.WorkSite = dtSheetRows.Rows[i][8].ToString().Trim();
                                    // City comes from column 9; columns 10–12 are not read, and
                                    // country, currency and language are fixed.
                                    user.City = dtSheetRows.Rows[i][9].ToString();
                                    user.Country = "IN";
                                    user.CurrencyID = 20;
                                    user.LanguageID = 1;
                                    user.EmailForInvoices = dtSheetRows.Rows[i][13].ToString();
                                    user.Address = dtSheetRows.Rows[i][14].ToString();
                                    user.Address2 = dtSheetRows.Rows[i][15].ToString();
                                    user.Address3 = dtSheetRows.Rows[i][16].ToString();
                                    user.PostalCode = dtSheetRows.Rows[i][17].ToString();
                                    // Same "Y"/"y" rule as in BulkUserCreation. The delivery
                                    // columns 19–29 follow the same layout as there, but VAT, PAN
                                    // and the approval flag sit at 30, 31 and 32.
                                    bool IsSameAsInvoiceAddress = string.IsNullOrEmpty(dtSheetRows.Rows[i][18].ToString()) ? false : dtSheetRows.Rows[i][18].ToString().ToUpper() == "Y" ? true : false;
                                    user.isSameAsInvoiceAddress = IsSameAsInvoiceAddress;
                                    if (IsSameAsInvoiceAddress)
                                    {
                                        user.DeliveryCompanyName = user.CompanyName;
                                        user.DeliveryPhoneNumber = user.PhoneNumber;
                                        user.DeliveryAddress = user.Address;
                                        user.DeliveryAddress2 = user.Address2;
                                        user.DeliveryAddress3 = user.Address3;
                                        user.DeliveryCity = user.City;
                                        user.DeliveryCountry = user.Country;
                                        user.DeliveryEmail = user.Email;
                                        user.DeliveryContactPerson = user.Name;
                                        user.DeliveryPostalCode = user.PostalCode;
                                        user.DeliveryInstructions = dtSheetRows.Rows[i][28].ToString();
                                    }
                                    else
                                    {
                                        user.DeliveryCompanyName = dtSheetRows.Rows[i][19].ToString();
                                        user.DeliveryPhoneNumber = dtSheetRows.Rows[i][20].ToString();
                                        user.DeliveryAddress = dtSheetRows.Rows[i][21].ToString();
                                        user.DeliveryAddress2 = dtSheetRows.Rows[i][22].ToString();
                                        user.DeliveryAddress3 = dtSheetRows.Rows[i][23].ToString();
                                        user.DeliveryCity = dtSheetRows.Rows[i][24].ToString();
                                        user.DeliveryCountry = "IN";
                                        user.DeliveryEmail = dtSheetRows.Rows[i][26].ToString();
                                        user.DeliveryContactPerson = dtSheetRows.Rows[i][27].ToString();
                                        user.DeliveryInstructions = dtSheetRows.Rows[i][28].ToString();
                                        user.DeliveryPostalCode = dtSheetRows.Rows[i][29].ToString();
                                    }
                                    user.VAT = dtSheetRows.Rows[i][30].ToString();
                                    user.PanNumer = dtSheetRows.Rows[i][31].ToString();
                                    user.IsRequireUsersApproved = string.IsNullOrWhiteSpace(dtSheetRows.Rows[i][32].ToString()) ? false : dtSheetRows.Rows[i][32].ToString().ToUpper() == "Y" ? true : false;
                                    user.isDeleted = false;
                                    user.PaymentByCard = false;
                                    user.PaymentByInvoice = false;
                                    user.DiscountPercentage = 0;
                                    user.EANNumber = string.Empty;
                                    user.FirstLogin = true;
                                    user.UserType = "U";
                                    user.CustomerID = CustomerID;
                                    // With a CampaignId above 0, PostUser creates the user with 0
                                    // points and then credits the sheet's points through the
                                    // campaign instead.
                                    user.CampaignId = CampaignId;
                                    user.DomainName = DomainName;
									if (ValidateRequest(user, out ObjCreationError) == 1)
									{
		                                ObjCreationErrorList.Add(ObjCreationError);
		                                continue;
		                            }
                                    userResponse = PostUser(user, out ObjCreationError);
                                    if (userResponse.Messgae == "Fail")
                                    {
                                        ObjCreationErrorList.Add(ObjCreationError);
                                        continue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    if (ObjCreationError == null) ObjCreationError = new CreationError();
                                    ObjCreationError.Error = "Unable to create the login.Please try again";
                                    ObjCreationError.UserName = dtSheetRows.Rows[i][0].ToString();
                                    ObjCreationErrorList.Add(ObjCreationError);
                                }
                            }
                            response.creationError = ObjCreationErrorList;
                            response.IsSuccess = true;
                        }
                        else
                        {
                            response.IsSuccess = false;
                            response.ErrorMessage = "Selected file is empty.";
                        }
                    }
                    else
                    {
                        response.IsSuccess = false;
                        response.ErrorMessage = "Invalid File.";
                    }
                }
                else
                {
                    response.IsSuccess = false;
                    response.ErrorMessage = "Bad Request";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return response;
        }

        /// <summary>
        /// Checks, in this order, Email, Name, FirstName, LastName, PhoneNumber, RewardPoints,
        /// RoleCode and Password, and returns 1 at the first failure with that reason in
        /// ObjCreationError, or 0 if all pass. Only one reason is reported: a row with neither
        /// email nor phone shows just the email message.
        /// </summary>
        public int ValidateRequest(User user, out CreationError ObjCreationError)
        {
            // Built before the try, so the out value is never null, even when the catch returns 1.
            ObjCreationError = new CreationError();
            try
            {
                // UserName is copied first so that every failure, including the catch path, names
                // the row that caused it.
                ObjCreationError.UserName = user.UserName;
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
				// RewardPoints is nullable: null, 0 and negative values all fail. A blank sheet
				// cell, which the callers turn into 0, is rejected here.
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
        /// Used by the voucher flow. Email, UserName and PhoneNumber come from the order details
        /// rather than the sheet there, so in practice either every row of an upload passes these
        /// checks or every row fails them.
        /// </summary>
        public int ValidateVoucherRequest(VoucherCode voucherCode, out CreationError ObjCreationError)
        {
            ObjCreationError = new CreationError();
            try
            {
                ObjCreationError.UserName = voucherCode.UserName;
                if (string.IsNullOrEmpty(voucherCode.Email))
                {
                    ObjCreationError.Error = "Email Number Should Not be Empty";
                    return 1;
                }
                if (string.IsNullOrEmpty(voucherCode.UserName))
                {
                    ObjCreationError.Error = "User Name Should Not be Empty";
                    return 1;
                }
                if (string.IsNullOrEmpty(voucherCode.PhoneNumber))
                {
                    ObjCreationError.Error = "PhoneNumber Should Not be Empty";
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
        /// One instance per controller object. All mail helpers in this class, including the ones
        /// called from parallel loops, send through this same instance.
        /// </summary>
        private AutoGeneratedEmailsController autoGeneratedController = new AutoGeneratedEmailsController();
        /// <summary>
        /// The three settings are read once, when the class is first used. A missing key makes
        /// ToString throw during type initialization, which breaks every endpoint of this
        /// controller, not just the one that needs the setting.
        /// </summary>
        static readonly string extractPath = System.Configuration.ConfigurationManager.AppSettings["extractPath"].ToString();
        static readonly string ZipPath = System.Configuration.ConfigurationManager.AppSettings["ZipPath"].ToString();
        /// <summary>
        /// The characters a generated password may contain; CreateRandomPassword picks each
        /// character from this string.
        /// </summary>
        static readonly string validChars = System.Configuration.ConfigurationManager.AppSettings["PasswordSerious"].ToString();
        /// <summary>
        /// For each position, draws 4 random bytes, reads them as a uint, and takes the remainder
        /// by the alphabet length as the index. For example, a 62-character alphabet and a value of
        /// 1000 gives 1000 % 62 = 8, so that position gets the ninth character.
        /// </summary>
        private static string CreateRandomPassword(int length = 6)
        {
            char[] serialChars = new char[length];
            using (System.Security.Cryptography.RandomNumberGenerator random = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                // One 4-byte buffer serves the whole loop; GetBytes overwrites all four bytes on
                // each pass, so no value carries over between positions.
                byte[] buffer = new byte[4];
                for (int i = 0; i < length; i++)
                {
                    random.GetBytes(buffer);
                    serialChars[i] = validChars[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)validChars.Length)];
                }
            }
            return new string(serialChars);
        }

        /// <summary>
        /// Takes a zip upload holding an xlsx product sheet and product images. Form[0] is the
        /// customer id. Each sheet row becomes a Product with looked-up ids, English translations,
        /// one price band, a customer link and a category; its image is copied under
        /// FilesPhysicalPath40/ProductImages/{SupplierID}/{ProductIdManual}/, and the product is
        /// then stored through DataLayer.Products.createProduct.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/BulkProduct")]
        public async Task<BulkCreation> BulkProductAsync()
        {
            BulkCreation response = new BulkCreation();
            try
            {
                ModelStateDictionary ModelStateDictionary = new ModelStateDictionary();
                List<CreationError> ObjCreationErrorList = new List<CreationError>();
                HttpRequest request = HttpContext.Current.Request;
                DataSet dsexcelRecords = new DataSet();
                IExcelDataReader reader = null;
                HttpPostedFile Inputfile = null;
                int customerId;
                string Filedate = string.Empty;
                // The timestamp goes down to ten-thousandths of a second and names both the saved
                // zip and its extract folder, which keeps separate uploads in separate places.
                Filedate = DateTime.Now.ToString("yyyyMMddHHmmssffff");
                // Paths are joined by plain concatenation, so both extractPath and ZipPath must
                // end with a directory separator; otherwise the stamp is glued onto the last
                // folder name.
                string zipfilepath = extractPath + Filedate + ".zip";
                string zippath = ZipPath + Filedate;
                string path = ZipPath + Filedate + @"\Product\";

                // Both folders are created before the request is checked for a file, so even a
                // request without a file leaves an empty folder named by the stamp.
                if (!System.IO.Directory.Exists(zippath))
                {
                    System.IO.Directory.CreateDirectory(zippath);
                }
                if (!System.IO.Directory.Exists(extractPath))
                {
                    System.IO.Directory.CreateDirectory(extractPath);
                }

                bool res; bool IsCustomerID; int CreatedByCustomerId = 0;
                if (request.Files.Count > 0)
                {
                    Inputfile = request.Files[0];
                    Inputfile.SaveAs(zipfilepath);
                    // The upload is saved to disk first because ZipFile.ExtractToDirectory works
                    // from a file path. A file that is not a valid zip throws here, outside the
                    // per-row handling, so the whole request fails.
                    System.IO.Compression.ZipFile.ExtractToDirectory(zipfilepath, zippath);
                    // Both ids are parsed from Form[0], so customerId, used for the lookups, and
                    // CreatedByCustomerId, stored as owner and customer link, always hold the same
                    // value.
                    res = int.TryParse(request.Form[0], out customerId);
                    if (!res)
                    {
                        ModelStateDictionary.AddModelError("CustomerId", "CustomerId should not be empty");
                        throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, ModelStateDictionary));
                    }
                    IsCustomerID = int.TryParse(request.Form[0], out CreatedByCustomerId);
                    if (!IsCustomerID)
                    {
                        ModelStateDictionary.AddModelError("CreatedByCustomerID", "CreatedByCustomerID should not be empty");
                        throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, ModelStateDictionary));
                    }
                    string[] csvfilestoextract = System.IO.Directory.GetFiles(zippath, "*.csv");
                    // Only the top level of the extract folder is searched. With no xlsx file
                    // there, indexing [0] throws and the request fails; with several, GetFiles
                    // does not promise which one comes first.
                    string[] excelfilestoextract = System.IO.Directory.GetFiles(zippath, "*.xlsx");
                    FileStream stream = new FileStream(excelfilestoextract[0],
                    FileMode.Open, FileAccess.ReadWrite);
                    if (Inputfile != null && stream != null)
                    {
                        if (excelfilestoextract[0].EndsWith(".xlsx"))
                            reader = ExcelReaderFactory.CreateOpenXmlReader(stream);
                        else
                        {
                            response.IsSuccess = false;
                            response.ErrorMessage = "The file format is not supported.";
                            return response;
                        }
                        dsexcelRecords = reader.AsDataSet();
                        reader.Close();

                        if (dsexcelRecords.Tables.Count > 0)
                        {
                            DataTable dtSheetRows = dsexcelRecords.Tables[0];


                            // Row 0 is the header; every later row is one product.
                            for (int i = 1; i < dtSheetRows.Rows.Count; i++)
                            {
                                CreationError ObjCreationError = null;
                                try
                                {
                                    Product objProduct = new Product();
                                    // GetIdforValues sends the cell text, a key string and the
                                    // customer id to the DataLayer lookup. In this loop "S" goes
                                    // with the supplier column, "C" with the two currency columns,
                                    // "U" with the unit column, "UI" with the customer id and "CI"
                                    // with the category column.
                                    objProduct.SupplierID = GetIdforValues(dtSheetRows.Rows[i][19].ToString().Trim(), "S", customerId);
                                    objProduct.ProductIdManual = dtSheetRows.Rows[i][11].ToString().Trim();
                                    objProduct.isImported = false;
                                    objProduct.UndersupplierProductID = dtSheetRows.Rows[i][25].ToString().Trim();
                                    objProduct.VisibleOnLinkNetwork = GetBoolValue(dtSheetRows.Rows[i][43].ToString().Trim());
                                    // Convert.ToInt32 on a string throws FormatException for a
                                    // blank cell or for text like "12.5", so every integer column
                                    // read this way must hold a whole number, or the row is
                                    // recorded as an error and skipped.
                                    objProduct.MinimumOrder = Convert.ToInt32(dtSheetRows.Rows[i][20].ToString().Trim());
                                    objProduct.MinimumProductionOrder = Convert.ToInt32(dtSheetRows.Rows[i][21].ToString().Trim());
                                    objProduct.DeliveryWeeksFrom = Convert.ToInt32(dtSheetRows.Rows[i][14].ToString().Trim());
                                    objProduct.DeliveryWeeksTo = Convert.ToInt32(dtSheetRows.Rows[i][15].ToString().Trim());
                                    objProduct.LinkToVideo = dtSheetRows.Rows[i][55].ToString().Trim();
                                    objProduct.PiecesPerUnit = Convert.ToInt32(dtSheetRows.Rows[i][26].ToString().Trim());
                                    objProduct.FixedUnits = GetBoolValue(dtSheetRows.Rows[i][27].ToString().Trim());
                                    objProduct.UnitWeight = Convert.ToDouble(dtSheetRows.Rows[i][31].ToString().Trim());
                                    objProduct.UnitHeight = Convert.ToDouble(dtSheetRows.Rows[i][16].ToString().Trim());
                                    objProduct.UnitWidth = Convert.ToDouble(dtSheetRows.Rows[i][17].ToString().Trim());
                                    objProduct.UnitDepth = Convert.ToDouble(dtSheetRows.Rows[i][18].ToString().Trim());
                                    objProduct.UnitsPerCarton = Convert.ToInt32(dtSheetRows.Rows[i][28].ToString().Trim());
                                    objProduct.CartonWeight = Convert.ToDouble(dtSheetRows.Rows[i][29].ToString().Trim());
                                    objProduct.CartonHeight = Convert.ToDouble(dtSheetRows.Rows[i][22].ToString().Trim());
                                    objProduct.CartonWidth = Convert.ToDouble(dtSheetRows.Rows[i][23].ToString().Trim());
                                    objProduct.CartonDepth = Convert.ToDouble(dtSheetRows.Rows[i][24].ToString().Trim());
                                    objProduct.UnitsOnPallet = Convert.ToInt32(dtSheetRows.Rows[i][30].ToString().Trim());
                                    objProduct.CurrencyID = GetIdforValues(dtSheetRows.Rows[i][36].ToString().Trim(), "C", customerId);
                                    objProduct.PrintPricesCurrencyID = GetIdforValues(dtSheetRows.Rows[i][37].ToString().Trim(), "C", customerId);
                                    // ConvertToDateTimeUtils returns null for a blank or
                                    // unreadable cell, and Convert.ToDateTime turns null into
                                    // DateTime.MinValue, so such dates are stored as the minimum
                                    // date rather than failing the row.
                                    objProduct.VisibleDate = Convert.ToDateTime(ConvertToDateTimeUtils(dtSheetRows.Rows[i][48].ToString().Trim()));
                                    objProduct.DiscontinuedDate = Convert.ToDateTime(ConvertToDateTimeUtils(dtSheetRows.Rows[i][50].ToString().Trim()));
                                    objProduct.UpdateReminderDate = Convert.ToDateTime(ConvertToDateTimeUtils(dtSheetRows.Rows[i][53].ToString().Trim()));
                                    objProduct.AllowOrderSketch = false;
                                    objProduct.SketchPrice = null;
                                    objProduct.AllowOrderSampleWithoutLogo = false;
                                    objProduct.SampleWithoutLogoPrice = null;
                                    objProduct.SampleWithoutLogoDeliveryDays = null;
                                    objProduct.AllowOrderSampleWithLogo = false;
                                    objProduct.SampleWithLogoPrice = null;
                                    objProduct.SampleWithLogoDeliveryDays = null;
                                    objProduct.InspectionFee = null;
                                    objProduct.isInternalStockProduct = GetBoolValue(dtSheetRows.Rows[i][12].ToString().Trim());
                                    objProduct.StockBalance = null;
                                    objProduct.StockBalanceAlert = null;
                                    objProduct.OnStockFromDate = null;
                                    objProduct.NextShipmentDate = null;
                                    objProduct.NextShipmentStockBalance = null;
                                    objProduct.ProductNewEndDate = Convert.ToDateTime(ConvertToDateTimeUtils(dtSheetRows.Rows[i][48].ToString().Trim()));
                                    objProduct.ProductFeaturedEndDate = Convert.ToDateTime(ConvertToDateTimeUtils(dtSheetRows.Rows[i][51].ToString().Trim()));
                                    objProduct.ProductHotDealEndDate = null;
                                    objProduct.ProductDiscountEndDate = Convert.ToDateTime(ConvertToDateTimeUtils(dtSheetRows.Rows[i][49].ToString().Trim()));
                                    objProduct.ProductDiscountPercentage = Convert.ToInt32(dtSheetRows.Rows[i][52].ToString().Trim());
                                    objProduct.ChristmasGiftEndDate = null;
                                    objProduct.ExpressDeliveryEndDate = null;
                                    objProduct.NewsEndDate = null;
                                    objProduct.SpecialOffersEndDate = null;
                                    objProduct.isIndexedBySearchEngines = GetBoolValue(dtSheetRows.Rows[i][46].ToString().Trim());
                                    objProduct.ProductUnitID = GetIdforValues(dtSheetRows.Rows[i][32].ToString().Trim(), "U", customerId);
                                    objProduct.isExpressOrderEnabled = GetBoolValue(dtSheetRows.Rows[i][45].ToString().Trim());
                                    objProduct.isTransportationFree = GetBoolValue(dtSheetRows.Rows[i][40].ToString().Trim());
                                    objProduct.DisableTransportationCostCalculation = GetBoolValue(dtSheetRows.Rows[i][44].ToString().Trim());
                                    objProduct.isTransportationHandlingCostFree = GetBoolValue(dtSheetRows.Rows[i][41].ToString().Trim());
                                    objProduct.TransportationOriginCountryCode = GetCodeforValues(dtSheetRows.Rows[i][37].ToString().Trim(), "T");
                                    objProduct.isVolumeItem = GetBoolValue(dtSheetRows.Rows[i][47].ToString().Trim());
                                    // The creating user's id is looked up from the customer id
                                    // itself, not from any sheet column.
                                    objProduct.CreatedByUserID = GetIdforValues(customerId.ToString(), "UI", customerId);
                                    objProduct.isDeleted = GetBoolValue(dtSheetRows.Rows[i][39].ToString().Trim());
                                    objProduct.HSCode = dtSheetRows.Rows[i][2].ToString().Trim();
                                    objProduct.CountryOfOrigin = dtSheetRows.Rows[i][5].ToString().Trim();
                                    objProduct.MRP = Convert.ToInt32(dtSheetRows.Rows[i][56].ToString().Trim());
                                    objProduct.ProductsCategoryID = dtSheetRows.Rows[i][57].ToString().Trim();
                                    objProduct.ShippingPrice = Convert.ToInt32(dtSheetRows.Rows[i][58].ToString().Trim());
                                    objProduct.CreatedByCustomerID = CreatedByCustomerId;
                                    // Every product created by this endpoint gets the same
                                    // bulk-upload id, 1.
                                    objProduct.ProductBulkUploadID = 1;
                                    List<Translation> ObjTranlsation = new List<Translation>();
                                    // Nine English (language 1, "en") translation entries with
                                    // Action Update, filled from columns 1, 3, 4, 5, 6, 7, 9, 10
                                    // and 11. Column 11 also supplies ProductIdManual above, and
                                    // column 5 also supplies CountryOfOrigin.
                                    ObjTranlsation.Add(new Translation() { TranslationID = 1, LanguageID = 1, LanguageCode = "en", ObjectType = "Products", PropertyName = "ProductName", Action = ActionOptions.Update, PropertyValue = dtSheetRows.Rows[i][1].ToString().Trim() });
                                    ObjTranlsation.Add(new Translation() { TranslationID = 1, LanguageID = 1, LanguageCode = "en", ObjectType = "Products", PropertyName = "ProductH1Name", Action = ActionOptions.Update, PropertyValue = dtSheetRows.Rows[i][3].ToString().Trim() });
                                    ObjTranlsation.Add(new Translation() { TranslationID = 1, LanguageID = 1, LanguageCode = "en", ObjectType = "Products", PropertyName = "ProductDescription", Action = ActionOptions.Update, PropertyValue = dtSheetRows.Rows[i][4].ToString().Trim() });
                                    ObjTranlsation.Add(new Translation() { TranslationID = 1, LanguageID = 1, LanguageCode = "en", ObjectType = "Products", PropertyName = "OriginCountry", Action = ActionOptions.Update, PropertyValue = dtSheetRows.Rows[i][5].ToString().Trim() });
                                    ObjTranlsation.Add(new Translation() { TranslationID = 1, LanguageID = 1, LanguageCode = "en", ObjectType = "Products", PropertyName = "ProductMetaDescription", Action = ActionOptions.Update, PropertyValue = dtSheetRows.Rows[i][6].ToString().Trim() });
                                    ObjTranlsation.Add(new Translation() { TranslationID = 1, LanguageID = 1, LanguageCode = "en", ObjectType = "Products", PropertyName = "Material", Action = ActionOptions.Update, PropertyValue = dtSheetRows.Rows[i][7].ToString().Trim() });
                                    ObjTranlsation.Add(new Translation() { TranslationID = 1, LanguageID = 1, LanguageCode = "en", ObjectType = "Products", PropertyName = "ProductCardLabel", Action = ActionOptions.Update, PropertyValue = dtSheetRows.Rows[i][9].ToString().Trim() });
                                    ObjTranlsation.Add(new Translation() { TranslationID = 1, LanguageID = 1, LanguageCode = "en", ObjectType = "Products", PropertyName = "ImageAlternativeText", Action = ActionOptions.Update, PropertyValue = dtSheetRows.Rows[i][10].ToString().Trim() });
                                    ObjTranlsation.Add(new Translation() { TranslationID = 1, LanguageID = 1, LanguageCode = "en", ObjectType = "Products", PropertyName = "AdditionalData", Action = ActionOptions.Update, PropertyValue = dtSheetRows.Rows[i][11].ToString().Trim() });
                                    objProduct.Translations = ObjTranlsation;

                                    List<ProductPrice> objProductPrice = new List<ProductPrice>();
                                    List<ProductPrintPrice> objProductPrintPrice = new List<ProductPrintPrice>();

                                    // One price band from 0 up to int.MaxValue at price 1, with an
                                    // empty print-price list, so every quantity falls in the same
                                    // band.
                                    objProductPrice.Add(new ProductPrice()
                                    { MinimumQuantity = 0, MaximumQuantity = int.MaxValue, Price = 1, isFixedPrice = false, ProductPrintPrices = objProductPrintPrice, Action = ActionOptions.Update });
                                    objProduct.ProductPrices = objProductPrice;

                                    List<Customer_Product> objCustomer = new List<Customer_Product>();
                                    // The product is linked to exactly one customer, the one
                                    // posted in Form[0].
                                    objCustomer.Add(new Customer_Product() { CustomerID = CreatedByCustomerId, Action = ActionOptions.Update });
                                    objProduct.ProductCustomers = objCustomer;

                                    List<Product_Category> objCategory = new List<Product_Category>();
                                    // The category id comes from the lookup of column 34 and is
                                    // stored together with the posting customer.
                                    objCategory.Add(new Product_Category() { CustomerID = CreatedByCustomerId, CategoryID = GetIdforValues(dtSheetRows.Rows[i][34].ToString().Trim(), "CI", customerId), Action = ActionOptions.Update });
                                    objProduct.ProductCategories = objCategory;
                                    objProduct.ImageName = dtSheetRows.Rows[i][54].ToString().Trim();
                                    var urlPathORG = ConfigurationManager.AppSettings["FilesPhysicalPath40"] + "ProductImages/";

                                    // The image folder is built from SupplierID and
                                    // ProductIdManual, so products that share both values share a
                                    // folder, and an image with the same name is overwritten by
                                    // the later row.
                                    var urlPath = urlPathORG + objProduct.SupplierID + "/" + objProduct.ProductIdManual + "/";
                                    string imagePath = string.Empty;
                                    string imageSource = zippath + '/' + objProduct.ImageName;
                                    string imageTarget = urlPath + objProduct.ImageName;
                                    // All three paths must stay inside their base: the product
                                    // folder under the image root, the source under this upload's
                                    // extract folder, and the target under the product folder. For
                                    // example, an ImageName of "../x.jpg" resolves outside the
                                    // extract folder and is refused. The exception is caught below
                                    // as an ordinary row error.
                                    if (!IsInsideFolder(urlPathORG, urlPath) || !IsInsideFolder(zippath, imageSource) || !IsInsideFolder(urlPath, imageTarget))
                                    {
                                        throw new InvalidDataException("Product image path is outside the product folder.");
                                    }
                                    if (!Directory.Exists(urlPathORG))
                                    {
                                        Directory.CreateDirectory(urlPathORG);
                                    }
                                    // CreateDirectory does nothing when the folder already exists,
                                    // so repeated rows for the same product reuse it.
                                    Directory.CreateDirectory(urlPath);

                                    // A row whose image file is absent from the zip is still
                                    // created, just without a copied image; overwrite: true
                                    // replaces an earlier file of the same name.
                                    if (File.Exists(imageSource))
                                    {
                                        File.Copy(imageSource, imageTarget, overwrite: true);
                                    }

                                    // The image is copied before createProduct runs, so if the
                                    // insert throws, the copied file stays on disk even though the
                                    // row is reported as failed.
                                    new DataLayer.Products().createProduct(objProduct);
                                    objProduct = null;
                                    ObjTranlsation = null;
                                    objProductPrice = null;
                                    objProductPrintPrice = null;
                                    objCustomer = null;
                                    objCategory = null;
                                    urlPathORG = null;
                                    urlPath = null;
                                    imagePath = null;
                                }
                                catch (Exception ex)
                                {
                                    if (ObjCreationError == null) ObjCreationError = new CreationError();
                                    ObjCreationError.Error = "Unable to find the value.Please try again";
                                    ObjCreationErrorList.Add(ObjCreationError);
                                }
                            }
                            // As with the user uploads, IsSuccess is true once the sheet has been
                            // walked; failures exist only in creationError.
                            response.creationError = ObjCreationErrorList;
                            response.IsSuccess = true;
                            dtSheetRows = null;
                        }
                        else
                        {
                            response.IsSuccess = false;
                            response.ErrorMessage = "Selected file is empty.";
                        }
                    }
                    else
                    {
                        response.IsSuccess = false;
                        response.ErrorMessage = "Invalid File.";
                    }
                    csvfilestoextract = null;
                    excelfilestoextract = null;
                    stream = null;
                }
                else
                {
                    response.IsSuccess = false;
                    response.ErrorMessage = "Bad Request";
                }
                ModelStateDictionary = null;
                ObjCreationErrorList = null;
                request = null;
                dsexcelRecords = null;
                reader = null;
                Inputfile = null;
                Filedate = null;
                zipfilepath = null;
                zippath = null;
                path = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return response;
        }
        /// <summary>
        /// A new DataLayer.Products object is created for every lookup, and a product row can make
        /// up to seven calls. What comes back for a name with no match depends on that DataLayer
        /// method.
        /// </summary>
        private static int GetIdforValues(string Name, string Key, int CustomerId)
        {
            int Id = 0;
            Id = new DataLayer.Products().GetIdforValues(Name, Key, CustomerId);
            return Id;
        }


        /// <summary>
        /// Both paths are made absolute with Path.GetFullPath, which resolves ".." and makes
        /// relative paths relative to the process's current directory. The base gets one trailing
        /// separator, so "C:\img\ab" does not count as inside "C:\img\a", and the base folder
        /// itself does not count as inside itself. Letter case is ignored.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        private static string GetCodeforValues(string Name, string Key)
        {
            string Code = "IN";
            return Code;
        }

        /// <summary>
        /// Only "yes" in any letter case gives true; "Y", "true", "1" and blanks all give false.
        /// The callers pass ToString results, which are never null.
        /// </summary>
        private static bool GetBoolValue(string value)
        {
            bool boolValue = false;
            if (value.ToLower() == "yes")
            {
                boolValue = true;
            }
            else
            {
                boolValue = false;
            }
            return boolValue;
        }


        #region Other Methods

        /// <summary>
        /// Picks a parse by string length and returns null for a blank string or on any exception.
        /// Ten characters are read as day-first "dd?MM?yyyy"; more than 18 as a month-first
        /// "M/d/yyyy" date before the first space, with the time dropped; 11 to 18 as a day-first
        /// date plus the text after the first space as the time.
        /// </summary>
        public static DateTime? ConvertToDateTimeUtils(string stdate)
        {
            DateTime? dt = null;
            try
            {
                if (!string.IsNullOrEmpty(stdate))
                {
                    if (stdate.Length == 10)
                    {
                        // Positions 0–1, 3–4 and 6–9 are taken as day, month and year whatever the
                        // separators are, so "dd-MM-yyyy" and "dd.MM.yyyy" both work, while a
                        // month-first ten-character date swaps its day and month.
                        stdate = stdate.Substring(6, 4) + "/" + stdate.Substring(3, 2) + "/" + stdate.Substring(0, 2);
                        dt = Convert.ToDateTime(stdate);
                    }
                    else if (stdate.Length > 18)
                    {
                        string[] arrTime = stdate.Split(' ');
                        string[] arrDate = arrTime[0].Split('/');
                        // The date part must contain exactly the '/' separators; a date written
                        // with '-' has no arrDate[2], and the exception returns null.
                        stdate = arrDate[2].ToString() + "/" + arrDate[0].ToString() + "/" + arrDate[1].ToString();
                        dt = Convert.ToDateTime(stdate);
                    }
                    else
                    {
                        string[] arrTime = stdate.Split(' ');
                        // The time is the second space-separated token; a string of 11–18
                        // characters without a space has no arrTime[1] and returns null, and one
                        // shorter than 10 characters fails in Substring.
                        stdate = stdate.Substring(6, 4) + "/" + stdate.Substring(3, 2) + "/" + stdate.Substring(0, 2);
                        dt = Convert.ToDateTime(stdate + " " + arrTime[1]);
                    }
                }
            }
            catch (Exception ex)
            { }
            return dt;
        }
        #endregion
        #region Voucher Code Csv upload

        /// <summary>
        /// Sends one voucher mail per sheet row for an order posted as Form[0]. The recipient,
        /// user, customer, program and domain come from the order details; the sheet supplies
        /// product name, amount, card number, validity, PIN, terms link and currency in columns
        /// 0–6.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/BulkCreation/BulkVoucherOrderProcess")]
        public BulkCreation BulkVoucherOrderProcess()
        {
            BulkCreation response = new BulkCreation();
            try
            {
                ModelStateDictionary ModelStateDictionary = new ModelStateDictionary();
                List<CreationError> ObjCreationErrorList = new List<CreationError>();
                HttpRequest request = HttpContext.Current.Request;
                DataSet dsexcelRecords = new DataSet();
                IExcelDataReader reader = null;
                HttpPostedFile Inputfile = null;
                Stream stream = null;
                if (request.Files.Count > 0)
                {
                    Inputfile = request.Files[0];
                    stream = Inputfile.InputStream;
                    int OrderID;
                    bool res = int.TryParse(request.Form[0], out OrderID);
                    if (!res)
                    {
                        ModelStateDictionary.AddModelError("OrderID", "OrderID should not be empty");
                        throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, ModelStateDictionary));
                    }
                    
                    if (Inputfile != null && stream != null)
                    {
                        if (Inputfile.FileName.EndsWith(".xls"))
                            reader = ExcelReaderFactory.CreateBinaryReader(stream);
                        else if (Inputfile.FileName.EndsWith(".xlsx"))
						{
							reader = ExcelReaderFactory.CreateOpenXmlReader(stream);
						}
						else
                        {
                            response.IsSuccess = false;
                            response.ErrorMessage = "The file format is not supported.";
                            return response;
                        }
                        dsexcelRecords = reader.AsDataSet();
                        reader.Close();

                        // One VoucherCode object is reused for every row; each iteration
                        // overwrites all the fields it sets, so no value carries over from the row
                        // before.
                        VoucherCode GetBulkOrderDetails = new VoucherCode();

                        if (dsexcelRecords.Tables.Count > 0)
                        {
                            GetBulkOrderDetails.OrderID = OrderID;
							// Fetched once for the whole sheet. If the order has no detail rows,
							// reading Rows[0] throws inside every row's try, so every row is
							// recorded as an error and no mail goes out.
							DataTable dtOrderDetails = new DataLayer.Orders().GetOrderDetailsDigitalProduct(OrderID);
							DataTable dtSheetRows = dsexcelRecords.Tables[0];
							for (int i = 1; i < dtSheetRows.Rows.Count; i++)
							{
								CreationError ObjCreationError = null;
								try
								{
									VoucherCodeResponse voucherCodeResponse = new VoucherCodeResponse();
									GetBulkOrderDetails.ProductName = dtSheetRows.Rows[i][0].ToString();
									// Convert.ToInt16 rounds a fractional cell to the nearest even
									// whole number (100.5 gives 100) and throws OverflowException
									// above 32767, which fails just that row.
									GetBulkOrderDetails.Amount = Convert.ToInt16(dtSheetRows.Rows[i][1]);
									GetBulkOrderDetails.GiftCardNumber = dtSheetRows.Rows[i][2].ToString();
									// A date-typed cell passes through directly; text is parsed
									// with the server culture, and an empty cell, read as DBNull,
									// throws InvalidCastException, which fails the row.
									GetBulkOrderDetails.Validity = Convert.ToDateTime(dtSheetRows.Rows[i][3]);
									GetBulkOrderDetails.CardPIN = dtSheetRows.Rows[i][4].ToString();
									GetBulkOrderDetails.Termandconditionlink = dtSheetRows.Rows[i][5].ToString();
									GetBulkOrderDetails.CurrencyCode = dtSheetRows.Rows[i][6].ToString();
									GetBulkOrderDetails.PhoneNumber = dtOrderDetails.Rows[0]["Mobile"].ToString();
									GetBulkOrderDetails.Email = dtOrderDetails.Rows[0]["Email"].ToString();
									GetBulkOrderDetails.DeliveryCompanyName = dtSheetRows.Rows[i][0].ToString();
									GetBulkOrderDetails.DeliveryEmailAddress = dtOrderDetails.Rows[0]["Email"].ToString();
									GetBulkOrderDetails.UserName = dtOrderDetails.Rows[0]["UserName"].ToString();
									GetBulkOrderDetails.CompanyName = dtOrderDetails.Rows[0]["ProgramName"].ToString();
									GetBulkOrderDetails.UserId = Convert.ToInt32(dtOrderDetails.Rows[0]["UserID"]);
									GetBulkOrderDetails.CustomerId = Convert.ToInt32(dtOrderDetails.Rows[0]["CustomerID"]);
									GetBulkOrderDetails.DomainName = dtOrderDetails.Rows[0]["DomainName"].ToString();
									// Email, UserName and PhoneNumber all come from the order
									// details, so this check gives the same result for every row
									// of one upload.
									if (ValidateVoucherRequest(GetBulkOrderDetails, out ObjCreationError) == 1)
									{
										ObjCreationErrorList.Add(ObjCreationError);
										continue;
									}
									
									Task VoucherCodes = new UsersController().VoucherCodeUserMail(GetBulkOrderDetails.UserName, GetBulkOrderDetails.CustomerId, GetBulkOrderDetails.ProductName, GetBulkOrderDetails.Email, GetBulkOrderDetails.CompanyName, "en", GetBulkOrderDetails.Amount, GetBulkOrderDetails.GiftCardNumber, GetBulkOrderDetails.CardPIN, GetBulkOrderDetails.DomainName, "VoucherCode_DigitalOrder", "", GetBulkOrderDetails.Termandconditionlink, null);
									// Wait blocks the request until this mail task finishes. A
									// faulted task throws AggregateException here, which the row's
									// catch records, so the next row's mail is still attempted.
									VoucherCodes.Wait();

									if (voucherCodeResponse.Messgae == "Fail")
                                    {
                                        ObjCreationErrorList.Add(ObjCreationError);
                                        continue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    if (ObjCreationError == null) ObjCreationError = new CreationError();
                                    ObjCreationError.Error = "Unable to create the login.Please try again";
                                    // In this sheet column 0 is the product name, so that is what
                                    // the error shows under UserName.
                                    ObjCreationError.UserName = dtSheetRows.Rows[i][0].ToString();
                                    ObjCreationErrorList.Add(ObjCreationError);
                                }
                            }
                            response.creationError = ObjCreationErrorList;
                            response.IsSuccess = true;
                        }
                        else
                        {
                            response.IsSuccess = false;
                            response.ErrorMessage = "Selected file is empty.";
                        }
                    }
                    else
                    {
                        response.IsSuccess = false;
                        response.ErrorMessage = "Invalid File.";
                    }
                }
                else
                {
                    response.IsSuccess = false;
                    response.ErrorMessage = "Bad Request";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return response;
        }

        #endregion

        #region Greeting
        /// <summary>
        /// Creates greeting users for the form fields named "customerId" and "CampaignId". The
        /// sheet gives name (column 1), date of birth (2), email (3), phone (4), CC list (6),
        /// points (7), company (8), anniversary, company creation and joining dates (9–11) and
        /// greeting type (12). Columns 0 and 5 are read only for error reports.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/BulkCreation/BulkUserCreationForGreetings")]
        public BulkCreation BulkUserCreationForGreetings()
        {
            BulkCreation response = new BulkCreation();
            try
            {
                ModelStateDictionary ModelStateDictionary = new ModelStateDictionary();
                List<CreationError> ObjCreationErrorList = new List<CreationError>();
                HttpRequest request = HttpContext.Current.Request;
                DataSet dsexcelRecords = new DataSet();
                IExcelDataReader reader = null;
                HttpPostedFile Inputfile = null;
                Stream stream = null;
				if (request.Files.Count > 0)
                {
                    Inputfile = request.Files[0];
                    stream = Inputfile.InputStream;
                   
                    // Read by name here, not by position. A missing field becomes 0, which is
                    // stored as the customer id; text that is not a number throws FormatException
                    // before the file is read.
                    int CustomerID = Convert.ToInt32(HttpContext.Current.Request.Form["customerId"]);
                    if (CustomerID > 0)
                    {
                        bool res = int.TryParse(HttpContext.Current.Request.Form["customerId"], out CustomerID);
                        if (!res)
                        {
                            ModelStateDictionary.AddModelError("CustomerId", "CustomerId should not be empty");
                            throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, ModelStateDictionary));
                        }
                    }
                    int res1;
                    int CampaignId = Convert.ToInt16(HttpContext.Current.Request.Form["CampaignId"]);
                    if (CampaignId > 0)
                    {
						bool res2 = int.TryParse(HttpContext.Current.Request.Form["CampaignId"], out res1);
						if (!res2)
						{
							ModelStateDictionary.AddModelError("CampaignId", "CampaignId should not be empty");
							throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, ModelStateDictionary));
                        }
                    }
                    if (Inputfile != null && stream != null)
                    {
                        if (Inputfile.FileName.EndsWith(".xls"))
                            reader = ExcelReaderFactory.CreateBinaryReader(stream);
                        else if (Inputfile.FileName.EndsWith(".xlsx"))
                            reader = ExcelReaderFactory.CreateOpenXmlReader(stream);
                        else
                        {
                            response.IsSuccess = false;
                            response.ErrorMessage = "The file format is not supported.";
                            return response;
                        }
                        dsexcelRecords = reader.AsDataSet();
                        reader.Close();

                        if (dsexcelRecords.Tables.Count > 0)
                        {
                            DataTable dtSheetRows = dsexcelRecords.Tables[0];


                            for (int i = 1; i < dtSheetRows.Rows.Count; i++)
                            {
                                CreationError ObjCreationError = null;
                                try
                                {
                                    User user = new User();
                                    UserResponse userResponse = new UserResponse();

                                    string Name = dtSheetRows.Rows[i][1].ToString().Trim();
                                    // Split always returns at least one element, so the Count() >
                                    // 0 branch is always taken. Names with more than two words
                                    // keep only the first two: "X Y Z" gives FirstName "X",
                                    // LastName "Y" and Name "X Y".
                                    string[] NamePart = Name.Split(' ');

                                    if (NamePart.Count() > 0)
                                    {
                                        if (NamePart.Count() == 1)
                                        {
                                            user.FirstName = NamePart[0].ToString();
                                            user.LastName = NamePart[0].ToString();
                                            user.Name = NamePart[0].ToString();
                                        }
                                        else if (NamePart.Count() == 2)
                                        {
                                            user.FirstName = NamePart[0].ToString();
                                            user.LastName = NamePart[1].ToString();
                                            user.Name = NamePart[0].ToString() + " " + NamePart[1].ToString();
                                        }
                                        else
                                        {
                                            user.FirstName = NamePart[0].ToString();
                                            user.LastName = NamePart[1].ToString();
                                            user.Name = NamePart[0].ToString() + " " + NamePart[1].ToString();
                                        }
                                    }
                                    // An unreadable date of birth becomes null rather than failing
                                    // the row; see ConvertToDateTimeUtils for the accepted shapes.
                                    user.UserDOB = ConvertToDateTimeUtils(dtSheetRows.Rows[i][2].ToString().Trim());
                                    user.Email = dtSheetRows.Rows[i][3].ToString().Trim();
                                    // The email is also the user name, so PostUserGreetings checks
                                    // duplicates by email within the customer.
                                    user.UserName = user.Email;
                                    user.PhoneNumber = dtSheetRows.Rows[i][4].ToString().Trim();
                                    user.UserMailCCList = dtSheetRows.Rows[i][6].ToString().Trim();
                                    user.RewardPoints = string.IsNullOrWhiteSpace(dtSheetRows.Rows[i][7].ToString()) ? 0 : Convert.ToDecimal(dtSheetRows.Rows[i][7]);
                                    user.CompanyName = dtSheetRows.Rows[i][8].ToString().Trim();

                                    // The three optional dates and the greeting type are set only
                                    // when their cells are non-blank, so blank cells leave
                                    // whatever default User gives them.
                                    if (!string.IsNullOrEmpty(dtSheetRows.Rows[i][9].ToString().Trim()))
                                    {
                                        user.UserAnniversaryDate = ConvertToDateTimeUtils(dtSheetRows.Rows[i][9].ToString().Trim());
                                    }
                                    if (!string.IsNullOrEmpty(dtSheetRows.Rows[i][10].ToString().Trim()))
                                    {
                                        user.UserCompanyCreationDate = ConvertToDateTimeUtils(dtSheetRows.Rows[i][10].ToString().Trim());
                                    }
                                    if (!string.IsNullOrEmpty(dtSheetRows.Rows[i][11].ToString().Trim()))
                                    {
                                        user.UserCompanyJoiningDate = ConvertToDateTimeUtils(dtSheetRows.Rows[i][11].ToString().Trim());
                                    }
                                    if (!string.IsNullOrEmpty(dtSheetRows.Rows[i][12].ToString().Trim()))
                                    {
                                        user.UserGreetingType = dtSheetRows.Rows[i][12].ToString().Trim();
                                    }
                                    user.CustomerID = CustomerID;
                                    user.CampaignId = CampaignId;
                                    // ValidateGreetingRequest skips the role and password checks,
                                    // because this endpoint sets neither.
                                    if (ValidateGreetingRequest(user, out ObjCreationError) == 1)
                                    {
                                        ObjCreationErrorList.Add(ObjCreationError);
                                        continue;
                                    }
                                    // PostUserGreetings sets Messgae only to "Fail"; a successful
                                    // call leaves it unset, so this test can only catch the
                                    // duplicate-name case.
                                    userResponse = PostUserGreetings(user, out ObjCreationError);
                                    if (userResponse.Messgae == "Fail")
                                    {
                                        ObjCreationErrorList.Add(ObjCreationError);
                                        continue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    if (ObjCreationError == null) ObjCreationError = new CreationError();
                                    ObjCreationError.Error = "Unable to create the login.Please try again";
                                    ObjCreationError.UserName = dtSheetRows.Rows[i][0].ToString();
                                    ObjCreationErrorList.Add(ObjCreationError);
                                }
                            }
                            response.creationError = ObjCreationErrorList;
                            response.IsSuccess = true;
                        }
                        else
                        {
                            response.IsSuccess = false;
                            response.ErrorMessage = "Selected file is empty.";
                        }
                    }
                    else
                    {
                        response.IsSuccess = false;
                        response.ErrorMessage = "Invalid File.";
                    }
                }
                else
                {
                    response.IsSuccess = false;
                    response.ErrorMessage = "Bad Request";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return response;
        }

        /// <summary>
        /// Makes the user of one row of a bulk upload (or the first user of a new shop) in its shop and role; with a
        /// campaign, its reward points are credited for that campaign. Messgae "Fail", and why in ObjCreationError,
        /// when the shop has a user of that name already.
        /// </summary>
        public UserResponse PostUser(User user, out CreationError ObjCreationError)
        {
            UserResponse userResponse = new UserResponse();
            ObjCreationError = new CreationError { UserName = user.UserName, CustomerID = user.CustomerID };
            // A false answer from isUsernameCustomerPair is treated as "name already taken for
            // this customer", and the row stops here. The check and the insert are two separate
            // calls.
            if (!new DataLayer.Users().isUsernameCustomerPair(user.UserName, user.CustomerID))
            {
                ObjCreationError.Error = "User with this username already exists on this web shop. Please enter different username.";
                userResponse.Messgae = "Fail";
                return userResponse;
            }
            // The points are kept aside and set to 0 only for the insert. For example, 500 points
            // with CampaignId 7: the user is created with 0, the campaign credits 500, and
            // user.RewardPoints is 500 again afterwards, which BulkGreetingUserCreation later
            // passes to its mail.
            decimal? rewardPoints = user.RewardPoints;
            if (user.CampaignId > 0)
            {
                user.RewardPoints = 0;
            }
            userResponse.UserID = new DataLayer.Users().createUser(user);
            user.RewardPoints = rewardPoints;
            if (user.CampaignId > 0)
            {
                new Customers().CreditRewardPoints(new AddRewards { UserId = userResponse.UserID, CampaignId = user.CampaignId, RewardPoints = rewardPoints, Email = user.Email, PhoneNumber = user.PhoneNumber });
            }
            // The new id is also stored on the error object; callers add that object to their list
            // only when Messgae is "Fail".
            ObjCreationError.UserID = userResponse.UserID;
            userResponse.Messgae = "Success";
            return userResponse;
        }

        /// <summary>
        /// Stores a greeting user after the same duplicate-name check as PostUser, clearing
        /// supplier ids and KYC status first. It neither credits campaign points nor sets Messgae
        /// on success, and it returns the new id in UserID.
        /// </summary>
        public UserResponse PostUserGreetings(User user, out CreationError ObjCreationError)
        {
            UserResponse userResponse = new UserResponse();
            ObjCreationError = new CreationError();
            ModelStateDictionary ModelStateDictionary = new ModelStateDictionary();
            ObjCreationError.UserName = user.UserName;

            if (user != null)
            {
                if (!(new DataLayer.Users()).isUsernameCustomerPair(user.UserName, user.CustomerID))
                {
                    ObjCreationError.Error = "User with this username already exists on this web shop. Please enter different username.";
                    userResponse.Messgae = "Fail";
                    return userResponse;
                }

                user.SupplierID = null;
                user.UndersupplierID = null;
                user.KYCStatus = false;
                userResponse.UserID = new DataLayer.Users().createUserGreetings(user);
            }
            return userResponse;
        }

        /// <summary>
        /// The first six checks of ValidateRequest in the same order (email, name, first name, last
        /// name, phone, points above 0), with the same 1/0 result and single-reason reporting.
        /// </summary>
        public int ValidateGreetingRequest(User user, out CreationError ObjCreationError)
        {
            ObjCreationError = new CreationError();
            try
            {
                ObjCreationError.UserName = user.UserName;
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
                if (user.RewardPoints == null || user.RewardPoints <= 0)
                {
                    ObjCreationError.Error = "RewardPoints Should Not be Empty";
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
        #endregion

        #region BulkGreetingCreation A-Z
        /// <summary>
        /// Runs without an upload: the users come from DataLayer.Users.GetGreetingUserList by named
        /// columns. Each user is created through ValidateRequest and PostUser and sent a
        /// "HappyBirthdayMail" with the row's CC list. The three follow-up jobs run afterwards. The
        /// "Selected file is empty." text here means the query returned no rows.
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/BulkCreation/BulkGreetingUserCreation")]
        public BulkCreation BulkGreetingUserCreation()
        {
            BulkCreation response = new BulkCreation();
            try
            {
                ModelStateDictionary ModelStateDictionary = new ModelStateDictionary();
                List<CreationError> ObjCreationErrorList = new List<CreationError>();
                HttpRequest request = HttpContext.Current.Request;
                DataTable dtUsers = new DataTable();
                string message = string.Empty;

                dtUsers = new DataLayer.Users().GetGreetingUserList();
                if (dtUsers.Rows.Count > 0)
                {
                    DataTable dtSheetRows = dtUsers;
                    for (int i = 0; i < dtSheetRows.Rows.Count; i++)
                    {
                        CreationError ObjCreationError = null;
                        try
                        {
                            User user = new User();
                            UserResponse userResponse = new UserResponse();
                            user.FirstName = dtSheetRows.Rows[i]["FirstName"].ToString().Trim();
                            user.LastName = dtSheetRows.Rows[i]["LastName"].ToString().Trim();
                            user.Name = dtSheetRows.Rows[i]["FirstName"].ToString().Trim() + " "+ dtSheetRows.Rows[i]["LastName"].ToString().Trim() ;   
                            user.Email = dtSheetRows.Rows[i]["Email"].ToString().Trim();
                            user.UserName = user.Email;
                            // A random password and the fixed "User" role let these rows pass the
                            // password and role checks in ValidateRequest.
                            user.Password = CreateRandomPassword(6);
                            user.PhoneNumber = dtSheetRows.Rows[i]["PhoneNumber"].ToString().Trim();
                            // A blank RewardPoints value defaults to 500 here, unlike the upload
                            // endpoints where blank means 0; "250" gives 250.
                            user.RewardPoints = string.IsNullOrWhiteSpace(dtSheetRows.Rows[i]["RewardPoints"].ToString().Trim()) ? 500 : Convert.ToDecimal(dtSheetRows.Rows[i]["RewardPoints"].ToString().Trim());
                            user.CompanyName = dtSheetRows.Rows[i]["CompanyName"].ToString().Trim();
                            user.Department = string.Empty;
                            user.JobPosition = string.Empty;
                            user.RoleCode = "User";
                            user.WorkSite = string.Empty;
                            user.City = string.Empty;
                            user.Country = "IN";
                            user.CurrencyID = 20;
                            user.LanguageID = 1;
                            user.EmailForInvoices = dtSheetRows.Rows[i]["Email"].ToString().Trim();
                            user.Address = string.Empty;
                            user.Address2 = string.Empty;
                            user.Address3 = string.Empty;
                            user.PostalCode = string.Empty;
                            bool IsSameAsInvoiceAddress = false;
                            user.isSameAsInvoiceAddress = IsSameAsInvoiceAddress;
                            if (IsSameAsInvoiceAddress)
                            {
                                user.DeliveryCompanyName = user.CompanyName;
                                user.DeliveryPhoneNumber = user.PhoneNumber;
                                user.DeliveryAddress = user.Address;
                                user.DeliveryAddress2 = user.Address2;
                                user.DeliveryAddress3 = user.Address3;
                                user.DeliveryCity = user.City;
                                user.DeliveryCountry = user.Country;
                                user.DeliveryEmail = user.Email;
                                user.DeliveryContactPerson = user.Name;
                                user.DeliveryPostalCode = user.PostalCode;
                                user.DeliveryInstructions = dtSheetRows.Rows[i][28].ToString();
                            }
                            else
                            {
                                user.DeliveryCompanyName = string.Empty;
                                user.DeliveryPhoneNumber = string.Empty;
                                user.DeliveryAddress = string.Empty;
                                user.DeliveryAddress2 = string.Empty;
                                user.DeliveryAddress3 = string.Empty;
                                user.DeliveryCity = string.Empty;
                                user.DeliveryCountry = "IN";
                                user.DeliveryEmail = user.Email;
                                user.DeliveryContactPerson = user.Name;
                                user.DeliveryInstructions = string.Empty;
                                user.DeliveryPostalCode = string.Empty;
                            }
                            user.VAT = string.Empty;
                            user.PanNumer = string.Empty;
                            // Every user made here gets IsRequireUsersApproved true and an empty
                            // VAT and PAN, whatever the list holds.
                            user.IsRequireUsersApproved = true;
                            user.isDeleted = false;
                            user.PaymentByCard = false;
                            user.PaymentByInvoice = false;
                            user.DiscountPercentage = 0;
                            user.EANNumber = string.Empty;
                            user.FirstLogin = true;
                            user.UserType = "U";
                            user.CustomerID = Convert.ToInt32(dtSheetRows.Rows[i]["CustomerID"].ToString().Trim());
                            // Convert.ToInt16 throws for a CampaignId above 32767, and
                            // Convert.ToInt32 throws for a blank CustomerID; either failure fails
                            // only that row.
                            user.CampaignId = Convert.ToInt16(dtSheetRows.Rows[i]["CampaignId"].ToString().Trim());
                            user.DomainName = dtSheetRows.Rows[i]["DomainName"].ToString().Trim();
                            if (ValidateRequest(user, out ObjCreationError) == 1)
                            {
                                ObjCreationErrorList.Add(ObjCreationError);
                                continue;
                            }
                            // With a CampaignId above 0, PostUser credits the points through the
                            // campaign and restores user.RewardPoints, so the mail below receives
                            // the listed value.
                            userResponse = PostUser(user, out ObjCreationError);

                            if (userResponse.Messgae == "Fail")
                            {
                                ObjCreationErrorList.Add(ObjCreationError);
                                continue;
                            }
                            else
                            {
                                // The mail is sent only after a successful create, with the new
                                // UserID and the row's UserMailCCList column as the CC list.
                                new UsersController().SendUserandCCMail("", "", user.Email, "", "en",
                                                                  userResponse.UserID, "", "", false, false,
                                                                   "HappyBirthdayMail", false, "", user.CampaignId,user.RewardPoints,null,dtSheetRows.Rows[i]["UserMailCCList"].ToString().Trim());
                            }

                        }
                        catch (Exception ex)
                        {
                            if (ObjCreationError == null) ObjCreationError = new CreationError();
                            ObjCreationError.Error = "Unable to create the login.Please try again";
                            ObjCreationError.UserName = dtSheetRows.Rows[i][0].ToString();
                            ObjCreationErrorList.Add(ObjCreationError);
                        }
                    }
                    response.creationError = ObjCreationErrorList;
                    response.IsSuccess = true;
                }
                else
                {
                    response.IsSuccess = false;
                    response.ErrorMessage = "Selected file is empty.";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // The follow-up jobs run after the user loop even if rows failed, always in the order
            // non-active mails, order status update, order status mails. An exception from the
            // last two propagates after the users have already been created.
            try
            {
                BulkEmailForNonActive();
                UpdateOrderStatus();
                BulkEMailOrderStatus();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return response;
        }


		/// <summary>
		/// Mails users from DataLayer.Users.BulkEmailForNonActive and their admins, at most 10 rows
		/// at a time. Exceptions are logged and not thrown, so when BulkGreetingUserCreation calls
		/// it, a failure here does not stop the jobs after it.
		/// </summary>
		[HttpGet]
		[Route("api/{language_id}/BulkCreation/BulkEmailForNonActive")]
		public string BulkEmailForNonActive()
		{
			string Message = string.Empty;
			DataTable dt = new DataTable();
            try
            {
                dt = new DataLayer.Users().BulkEmailForNonActive();
                if (dt.Rows.Count > 0)
                {

                    var rows = dt.AsEnumerable();
                    var options = new ParallelOptions();
                    options.MaxDegreeOfParallelism = 10;

                    Parallel.ForEach(rows, options,  row =>
                    {
                        string Name = row["UserName"].ToString();
                        string Email = row["Email"].ToString();
                        // The cast requires UserId and CustomerID to come back as int; any other
                        // type throws InvalidCastException inside the parallel loop, which
                        // surfaces as an AggregateException and is logged by the catch.
                        int UserId = (Int32)row["UserId"];
                        string LastActivityDate = row["LastActivityDate"].ToString();
                        int customerID = (Int32)row["CustomerID"];
                        string AdminEmail = row["AdminEmail"].ToString();
                        string AdminName = row["AdminName"].ToString();
                        SendMailToUser(Name, Email, UserId, LastActivityDate, customerID, AdminEmail, AdminName);
                    });
                    Message = "Mail sent to the Non-Active Customers";
                }
                else
                {
                    Message = "All Users are active";
                }
            }
            catch (Exception ex)
            {
                CommonUtils.Log4NetWriteException("", ex, "LinkNetworkAPIRequestProcess");
            }
            return Message;
		}


		/// <summary>
		/// Sends two mails for one inactive user: the "EmailForNonActive" template with {Name} to
		/// the user, then "AdminEmailForNonActive" with {Name} and {AdminName} to the admin. Both
		/// use the same fixed subject.
		/// </summary>
		public async Task SendMailToUser(string Name, string Email, int UserId, string LastActivityDate, int customerID, string AdminEmail, string AdminName)
		{
			string Body = string.Empty;
			try
			{
				Body = await autoGeneratedController.ReadTemplate("en", "", "", "EmailForNonActive");
				// String.Replace swaps every occurrence of the placeholder, so a template may use
				// {Name} more than once.
				Body = Body.Replace("{Name}", Name);

				Task sendmail = autoGeneratedController.SendHtmlEmail("", Email, "InActive for 90 days", Body, null);
				Body = await autoGeneratedController.ReadTemplate("en", "", "", "AdminEmailForNonActive");
				Body = Body.Replace("{Name}", Name);
				Body = Body.Replace("{AdminName}", AdminName);
				Task sendmailtoAdmin = autoGeneratedController.SendHtmlEmail("", AdminEmail, "InActive for 90 days", Body, null);
			}
			catch (Exception ex)
			{
				throw ex;
			}

		}
		/// <summary>
		/// The status update itself happens in DataLayer.Users.UpdateOrderStatus; the message only
		/// says whether the returned table has any rows.
		/// </summary>
		[HttpGet]
		[Route("api/{language_id}/BulkCreation/UpdateOrderStatus")]
		public string UpdateOrderStatus()
		{
			string Message = string.Empty;
			DataTable dt = new DataTable();

			try
			{
				dt = new DataLayer.Users().UpdateOrderStatus();

				if (dt.Rows.Count > 0)
				{
					Message = "Order Updated successfully";
				}
				else
				{
					Message = "Order Updated failed";
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return Message;
		}
		/// <summary>
		/// DataLayer.Users.BulkEMailOrderStatus must return at least two tables: table 0 holds
		/// non-physical order items and is mailed with ID 1 and each row's DeliveredDate; table 1
		/// holds physical items and is mailed with ID 2 and its AWB number. Fewer tables make
		/// Tables[1] throw, and the exception propagates.
		/// </summary>
		[HttpGet]
		[Route("api/{language_id}/BulkCreation/BulkEMailOrderStatus")]
		public string BulkEMailOrderStatus()
		{
			string Message = string.Empty;
			DataSet ds = new DataSet();
			DataTable dtnotphysical = new DataTable();
			DataTable dtphysical = new DataTable();
			string DeliveredDate = string.Empty;
			try
			{

				ds = new DataLayer.Users().BulkEMailOrderStatus();
				dtnotphysical = ds.Tables[0];
				dtphysical = ds.Tables[1];
				if (dtnotphysical.Rows.Count > 0)
				{

					// Each table is mailed with at most 10 rows in parallel, and the two tables
					// are processed one after the other.
					var rows = dtnotphysical.AsEnumerable();
					var options = new ParallelOptions();
					options.MaxDegreeOfParallelism = 10;

					Parallel.ForEach(rows, options, row =>
					{
						string Name = row["Name"].ToString();
						string Email = row["Email"].ToString();
						int UserId = (Int32)row["UserId"];
						string ItemName = row["ItemName"].ToString();
						string AwbNo = row["AwbNo"].ToString();
						string RowDeliveredDate = row["DeliveredDate"].ToString();
						SendOrderStatusMailToUser(Name, Email, UserId, ItemName, AwbNo, RowDeliveredDate, 1);
					});
				}
				if (dtphysical.Rows.Count > 0)
				{
					var rows = dtphysical.AsEnumerable();
					var options = new ParallelOptions();
					options.MaxDegreeOfParallelism = 10;

					Parallel.ForEach(rows, options, row =>
					{
						string Name = row["Name"].ToString();
						string Email = row["Email"].ToString();
						int UserId = (Int32)row["UserId"];
						string ItemName = row["ItemName"].ToString();
						string AwbNo = row["AwbNo"].ToString();
						SendOrderStatusMailToUser(Name, Email, UserId, ItemName, AwbNo, DeliveredDate, 2);
					});
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return Message;
		}
		/// <summary>
		/// ID picks the template: 1 gives "EmailforNonPhysicalProduct" without the AWB number, 2
		/// gives "EmailforPhysicalProduct" with {AwbNo}; any other ID sends nothing.
		/// </summary>
		public async Task SendOrderStatusMailToUser(string Name, string Email, int UserId, string ItemName, string AwbNo, string DeliveredDate, int ID)
		{
			string Body = string.Empty;
			try
			{
				if (ID == 1)
				{
					Body = await autoGeneratedController.ReadTemplate("en", "", "", "EmailforNonPhysicalProduct");
					Body = Body.Replace("{Name}", Name);
					Body = Body.Replace("{ItemName}", ItemName);
					Body = Body.Replace("{date}", DeliveredDate);
					Task sendmail = autoGeneratedController.SendHtmlEmail("", Email, "Order Status", Body, null);
				}
				if (ID == 2)
				{
					Body = await autoGeneratedController.ReadTemplate("en", "", "", "EmailforPhysicalProduct");
					Body = Body.Replace("{Name}", Name);
					Body = Body.Replace("{ItemName}", ItemName);
					Body = Body.Replace("{AwbNo}", AwbNo);
					Body = Body.Replace("{date}", DeliveredDate);
					Task sendmail = autoGeneratedController.SendHtmlEmail("", Email, "Order Status", Body, null);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region MIS Report
		/// <summary>
		/// For each customer row from GetDetailsMisReport, fetches that domain's report rows,
		/// writes them to FilesPhysicalPath40/MisReport/{CustomerID}.xlsx and mails the file to the
		/// customer's admin. Customers with no report rows get neither a file nor a mail. The
		/// numbered log entries mark how far a run got.
		/// </summary>
		[HttpGet]
        [Route("api/{language_id}/BulkCreation/MisReportMailToAdmin")]
        public string MisReportMailToAdmin()
        {
			DataTable dtMisReport = new DataTable();
			DataTable dtCustomerDetails = new DataTable();
			ModelStateDictionary ModelStateDictionary = new ModelStateDictionary();
			CommonUtils.Log4NetWriteErrorLog("MisReportMailToAdmin", "","", "","Step1");
            string Message = string.Empty;
            try
            {
				CommonUtils.Log4NetWriteErrorLog("MisReportMailToAdmin", "", "", "", "Step2");
				DataTable dtDetailsMis = new DataLayer.Orders().GetDetailsMisReport();
				for (int customer = 0; customer < dtDetailsMis.Rows.Count; customer++)
				{
					dtMisReport = new DataLayer.Orders().MisReportMailToAdmin(dtDetailsMis.Rows[customer]["DomainName"].ToString());
					if (dtMisReport.Rows.Count > 0)
					{
						var urlPathORG = ConfigurationManager.AppSettings["FilesPhysicalPath40"] + "MisReport/";
						// One file per customer id, so each run replaces that customer's previous
						// report.
						var FileName = dtDetailsMis.Rows[customer]["CustomerID"].ToString() + ".xlsx";
						var FilePath = urlPathORG + FileName;
						if (!Directory.Exists(urlPathORG))
						{
							Directory.CreateDirectory(urlPathORG);
						}
						// The old report is deleted first so the new workbook starts from an empty
						// file, and the mail carries only this run's rows.
						if (System.IO.File.Exists(FilePath))
						{
							System.IO.File.Delete(FilePath);

						}
						CommonUtils.Log4NetWriteErrorLog("MisReportMailToAdmin", "", "", "", "Step3");
						DataTableToExcel(dtMisReport, FilePath);
						CommonUtils.Log4NetWriteErrorLog("MisReportMailToAdmin", "", "", "", "Step4");

						// The mail starts with the path of the file just written; the next
						// customer in the loop writes a different file, so it does not disturb
						// this one.
						Task sendMail = SendMisReportMailToAdmin(FilePath, dtDetailsMis.Rows[customer]["AdminName"].ToString(), dtDetailsMis.Rows[customer]["companyname"].ToString(), dtDetailsMis.Rows[customer]["AdminEmail"].ToString());
                        CommonUtils.WriteLogFile("MisReportMailToAdmin+", FilePath + "__step3");
                    }
                }
				Message = "Success";
			}
            catch (Exception ex)
			{
				throw ex;
			}
            return Message;
        }
		/// <summary>
		/// Fills the "MisReportMail" template with {Name} and {companyname} and sends it to the
		/// admin with the report attached, under the fixed subject "Consolidated Report".
		/// </summary>
		public async Task SendMisReportMailToAdmin(string Filepath, string AdminName, string companyname, string AdminEmail)
		{
			string Body = string.Empty;
			try
			{
				Body = await autoGeneratedController.ReadTemplate("en", "", "", "MisReportMail");
				Body = Body.Replace("{Name}", AdminName);
				Body = Body.Replace("{companyname}", companyname);
				autoGeneratedController.SendHtmlEmailWithAttachment("noreply@shop.example", AdminEmail, "Consolidated Report", Body, null, Filepath);
			}
			catch (Exception ex)
			{
				throw ex;
			}

		}

	
		/// <summary>
		/// Writes a workbook with one sheet, "Sheet1": a header row from the column names, then one
		/// row per DataRow in table order. Every cell is written as a string, so numbers and dates
		/// appear as text and a DBNull value becomes an empty cell. Disposing the document at the
		/// end of the using block saves the file.
		/// </summary>
		public static void DataTableToExcel(DataTable dt, string filePath)
		{
			using (SpreadsheetDocument document = SpreadsheetDocument.Create(filePath, SpreadsheetDocumentType.Workbook))
			{
				WorkbookPart workbookPart = document.AddWorkbookPart();
				workbookPart.Workbook = new Workbook();

				WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
				worksheetPart.Worksheet = new Worksheet(new SheetData());

				// The Sheet entry links the workbook to the worksheet part by its relationship id
				// from GetIdOfPart; without that link, the workbook would not know which part
				// holds the sheet's data.
				Sheets sheets = workbookPart.Workbook.AppendChild(new Sheets());
				Sheet sheet = new Sheet()
				{
					Id = workbookPart.GetIdOfPart(worksheetPart),
					SheetId = 1,
					Name = "Sheet1"
				};
				sheets.Append(sheet);

				SheetData sheetData = worksheetPart.Worksheet.GetFirstChild<SheetData>();

				Row headerRow = new Row();
				// Header cells follow dt.Columns order, and the data loop below uses the same
				// order, so each value lines up under its column name.
				foreach (DataColumn column in dt.Columns)
				{
					Cell cell = new Cell();
					cell.DataType = CellValues.String;
					cell.CellValue = new CellValue(column.ColumnName);
					headerRow.AppendChild(cell);
				}
				sheetData.AppendChild(headerRow);

				foreach (DataRow row in dt.Rows)
				{
					Row dataRow = new Row();
					foreach (DataColumn column in dt.Columns)
					{
						Cell cell = new Cell();
						cell.DataType = CellValues.String;
						cell.CellValue = new CellValue(row[column].ToString());
						dataRow.AppendChild(cell);
					}
					sheetData.AppendChild(dataRow);
				}
			}
		}
		#endregion
	}
}
