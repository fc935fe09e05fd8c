/*
 * Pulls the voucher catalog from an external voucher API and stores each entry that matches a
 * known product. The GET action first posts credentials to the get_token endpoint, strips brace
 * characters from the returned token and sends it as a bearer token to fetch get_product_list.
 * Each entry of the response's data array is copied into one shared VoucherProducts object and
 * looked up by its external product id through the data layer. When a manual product id comes
 * back, a Product with fixed defaults, translations, one price tier, a customer link and a
 * category link is built, an image folder is created, and the mapped entry is stored with its
 * ProductID. A failure while building or storing one entry skips that entry only; a failure in
 * either HTTP call or in the lookup ends the request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using DataLayer;
using Models;
using System.Data;
using System.Configuration;
using Newtonsoft.Json;
using System.IO;

namespace WebService.Controllers
{
    public partial class CategoriesController : BaseController<Category>
    {
        /// <summary>
        /// The action takes no parameters, so the language_id route segment only has to be present
        /// in the path. It returns a bare Task, so Web API answers with no body once every entry
        /// has been processed.
        /// </summary>
        [HttpGet]
        [Route("api/{language_id}/Categories/GetProductList")]       

        public async System.Threading.Tasks.Task GetProductList()
        {
            // Fallback for the MRP when an entry has no price, and the value used for every
            // entry's single price tier.
            int price = 1;
            // A separate HttpClient and request are built for each of the two calls; the token
            // call must finish first because its result becomes the Authorization header of the
            // list call.
            HttpClient VocuherClient = new HttpClient();
            // The form body has one pair whose key is TokenUserName and whose value is
            // TokenPassword, sent as application/x-www-form-urlencoded.
            HttpRequestMessage VocuherRequest = new HttpRequestMessage(HttpMethod.Post, VocuherApiUrl + "" + "" + "get_token");
            VocuherRequest.Content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string,string>(TokenUserName, TokenPassword)
               });
            VocuherRequest.Headers.Add("Accept", "application/json");
            var VocuherResponse = await VocuherClient.SendAsync(VocuherRequest);
            // A non-success status throws HttpRequestException here; this is outside the try
            // block, so the whole request fails before any entry is read.
            VocuherResponse.EnsureSuccessStatusCode();
            var bearerToken = await VocuherResponse.Content.ReadAsStringAsync();
            // The body is parsed dynamically and only its token property is read; if the body has
            // no token property, bearerTokendata is null and the Replace call throws.
            dynamic bearerTokenresult = JsonConvert.DeserializeObject<dynamic>(bearerToken);
            string bearerTokendata = bearerTokenresult.token;
            // Every '{' and '}' anywhere in the token is removed, not just leading or trailing
            // ones, so "{abc}" becomes "abc" before it is sent as the bearer value.
            char charToRemove = '{';
            char charToRemove2 = '}';
            string bearerReplace1 = bearerTokendata.Replace(charToRemove.ToString(), "");
            string bearerReplace2 = bearerReplace1.Replace(charToRemove2.ToString(), "");
            string Categoryurl = VocuherApiUrl + "" + "" + "get_product_list";
            HttpClient Categoryclient = new HttpClient();
            HttpRequestMessage Categoryrequest = new HttpRequestMessage(HttpMethod.Get, Categoryurl);
            Categoryrequest.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", bearerReplace2);
            // The response variable from the token call is reused for the list call; its status is
            // checked the same way, and a failure ends the request.
            VocuherResponse = await Categoryclient.SendAsync(Categoryrequest);
            VocuherResponse.EnsureSuccessStatusCode();
            var jsonData = await VocuherResponse.Content.ReadAsStringAsync();
            dynamic result = JsonConvert.DeserializeObject<dynamic>(jsonData);
            // data is expected to be an enumerable JSON array; each element is a dynamic object
            // whose properties are read by name below.
            var data = result.data;

            // These variables are declared outside the loop; ProductIDManual is cleared for each
            // entry, so an entry whose lookup returns no rows is dropped.
            int? ProductID = null;
            // ProductUpdate and UpdateProductID are not reset per entry, but they are only read
            // after a lookup that returned rows, and the row loop sets all three values together,
            // so they always belong to the current entry.
            int UpdateProductID=0;
            string ProductIDManual = string.Empty;
            string ProductUpdate = string.Empty;
            // Anything thrown inside this block but outside the inner per-entry try, such as the
            // lookup or the ProductID cast, ends the loop and is rethrown below.
            try
            {
                // One instance is reused for every entry. Fields assigned on every pass are
                // overwritten each time, but createdAt, updatedAt and created_date are only set
                // when present, so an entry lacking them keeps the previous entry's values.
                VoucherProducts respObj = new VoucherProducts();
                foreach (var item in data)
                {
                    // An entry without an id is stored with id 0, and one without external ids
                    // gets empty strings, so the lookup below then runs with an empty key.
                    if (item.id != null)
                    {
                        respObj.id = (int)item.id;
                    }
                    else
                    {
                        respObj.id = 0;
                    }
                    if (item.external_product_id != null)
                    {
                        respObj.external_product_id = (string)item.external_product_id;                        
                    }
                    else
                    {
                        respObj.external_product_id = "";
                    }
                    if (item.external_parent_product_id != null)
                    {

                        respObj.external_parent_product_id = (string)item.external_parent_product_id;

                    }
                    else
                    {
                        respObj.external_parent_product_id = "";
                    }

                    // These fields are copied without null checks; casting an absent property to
                    // string yields null, which is what gets stored.
                    respObj.category = (string)item.category;
                    respObj.sku = (string)item.sku;
                    respObj.name = (string)item.name;
                    respObj.description = (string)item.description;
                    respObj.type = (string)item.type;
                    respObj.brandName = (string)item.brandName;
                    respObj.currency_code = (string)item.currency_code;
                    respObj.currency_numericCode = (string)item.currency_numericCode;
                    respObj.url = (string)item.url;
                    respObj.minPrice = (string)item.minPrice;
                    respObj.maxPrice = (string)item.maxPrice;
                    respObj.thumbnail = (string)item.thumbnail;
                    respObj.mobile = (string)item.mobile;
                    // The verbatim identifier @base reads the JSON property named base, since base
                    // is a C# keyword; it is stored in basee.
                    respObj.basee = (string)item.@base;
                    respObj.small = (string)item.small;
                    respObj.expiry = (string)item.expiry;
                    respObj.price = (string)item.price;
                    respObj.discount = (string)item.discount;
                    respObj.gst = (string)item.gst;
                    respObj.parent_brandName = (string)item.parent_brandName;
                    respObj.tnc = (string)item.tnc;
                    respObj.usage_mode = (string)item.usage_mode;
                    respObj.item_type = (string)item.item_type;
                    respObj.status = (string)item.status;
                    respObj.rewardkart_product_mapped = (string)item.rewardkart_product_mapped;
                    if (item.createdAt != null)
                    {
                        respObj.createdAt = (string)item.createdAt;
                    }
                    if (item.updatedAt != null)
                    {
                        respObj.updatedAt = (string)item.updatedAt;
                    }
                    if (item.created_date != null)
                    {
                        respObj.created_date = (string)item.created_date;
                    }
                    respObj.cron_status = (string)item.cron_status;
                    respObj.source = (string)item.source;
                    respObj.display_voucherkart = (string)item.display_voucherkart;
                    respObj.display_rewartkart = (string)item.display_rewartkart;

                    // Cleared on every entry so that an entry whose lookup finds nothing cannot
                    // reuse the previous entry's manual id.
                    ProductIDManual = string.Empty;
                    // A new data-layer object is created per entry, so one query runs for each
                    // catalog entry.
                    DataTable dt = new DataLayer.Products().GetProductIDManual(respObj.external_product_id);
                    if (dt.Rows.Count > 0)
                    {
                        // If several rows match, each overwrites the three values, so the last row
                        // wins.
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // Convert.ToString turns DBNull into an empty string, so a row with a
                            // null ProductIdManual counts as no match.
                            ProductIDManual = Convert.ToString(dt.Rows[i]["ProductIdManual"]);
                            ProductUpdate = Convert.ToString(dt.Rows[i]["ProductUpdate"]);
                            // This is an unboxing cast, so the column value must be a boxed int;
                            // DBNull or another numeric type throws InvalidCastException, which
                            // escapes the inner try and ends the whole request.
                            UpdateProductID = (int)(dt.Rows[i]["ProductID"]);
                           
                        }
                    }
                     // Only entries mapped to a non-empty manual product id go on to product
                     // building and storage; all others are dropped silently.
                     if(ProductIDManual != "")
                    {
                        CreationError ObjCreationError = new CreationError();

                        try {

                            // Almost every value is fixed. Only ProductIdManual and HSCode vary
                            // per entry, both taking the looked-up manual id. The currency, unit,
                            // user and country values are resolved through GetIdforValues and
                            // GetCodeforValues on every matched entry.
                            Product product = new Product {
                                SupplierID = 2,
                                ProductIdManual = ProductIDManual,
                                isImported = false,
                                UndersupplierProductID= "Voucher123",
                                VisibleOnLinkNetwork = true,
                                MinimumOrder = 1,
                                MinimumProductionOrder = 1,
                                DeliveryWeeksFrom = 1,
                                DeliveryWeeksTo = 1,
                                LinkToVideo = "https://youtu.be/tuc7suM3yBI",
                                PiecesPerUnit = 100,
                                FixedUnits = true,
                                UnitWeight = 1.0,
                                UnitHeight = 50.0,
                                UnitWidth = 5.0,
                                UnitDepth = 20.0,
                                UnitsPerCarton = 2,
                                CartonWeight = 0.5,
                                CartonHeight = 100.0,
                                CartonWidth = 50.0,
                                CartonDepth = 50.0,
                                UnitsOnPallet = 2,
                                CurrencyID = GetIdforValues("INR", "C", 1160),
                                PrintPricesCurrencyID = GetIdforValues("INR", "C", 1160),
                                VisibleDate = Convert.ToDateTime("2023-11-11"),
                                DiscontinuedDate = Convert.ToDateTime("2023-11-11"),
                                UpdateReminderDate = Convert.ToDateTime("2023-11-11"),
                                AllowOrderSketch = false,
                                SketchPrice = null,
                                AllowOrderSampleWithoutLogo = false,
                                SampleWithoutLogoPrice = null,
                                SampleWithoutLogoDeliveryDays = null,
                                AllowOrderSampleWithLogo = false,
                                SampleWithLogoPrice = null,
                                SampleWithLogoDeliveryDays = null,
                                InspectionFee = null,
                                isInternalStockProduct = false,
                                StockBalance = null,
                                StockBalanceAlert = null,
                                OnStockFromDate = null,
                                NextShipmentDate = null,
                                NextShipmentStockBalance = null,
                                ProductNewEndDate = Convert.ToDateTime("2023-11-11"),
                                ProductFeaturedEndDate = Convert.ToDateTime("2023-11-11"),
                                ProductHotDealEndDate = null,
                                ProductDiscountEndDate = Convert.ToDateTime("2023-11-11"),
                                ProductDiscountPercentage = 10,
                                ChristmasGiftEndDate = null,
                                ExpressDeliveryEndDate = null,
                                NewsEndDate = null,
                                SpecialOffersEndDate = null,
   
                                isIndexedBySearchEngines = true,
                                ProductUnitID = GetIdforValues("Pieces", "U", 1160),
                                
                                isExpressOrderEnabled = true,
                                isTransportationFree = true,
                                DisableTransportationCostCalculation = true,
                                isTransportationHandlingCostFree = true,
                                TransportationOriginCountryCode = GetCodeforValues("INR", "T"),                              
                                isVolumeItem = true,
                                CreatedByUserID = GetIdforValues("1160", "UI", 1160),
                                isDeleted = false,
                                HSCode = ProductIDManual,
                                CountryOfOrigin = "India"
                            };
                            // The price is parsed with the invariant culture, so a price of
                            // "250.50" gives 250.50 whatever the server's culture is; a value that
                            // is not numeric throws and sends the entry to the catch below.
                            if (item.price != null)
                            {
                                // The supplier price keeps its cents.
                                product.MRP = Convert.ToDecimal(item.price, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                // With no price the MRP becomes 1.
                                product.MRP = Convert.ToDecimal(price);

                            }
                            product.ProductsCategoryID = "1";
                            product.CreatedByCustomerID = 0;
                            product.ProductBulkUploadID = 1;

                            // All five lists are created fresh for each entry, so no translations,
                            // prices or links carry over from one product to the next.
                            List<Translation> translations = new List<Translation>();
                            List<ProductPrice> prices = new List<ProductPrice>();
                            List<ProductPrintPrice> printPrices = new List<ProductPrintPrice>();
                            List<Customer_Product> productCustomers = new List<Customer_Product>();
                            List<Product_Category> productCategories = new List<Product_Category>();

                            // All nine translations use LanguageID 1, code "en" and TranslationID
                            // 1. The entry's name feeds both ProductName and ProductH1Name, and
                            // its description feeds ProductDescription and ProductMetaDescription.
                            translations.Add(new Translation
                            {
                                TranslationID = 1,
                                LanguageID = 1,
                                LanguageCode = "en",
                                ObjectType = "Products",
                                PropertyName = "ProductName",                                
                                PropertyValue = item.name,
                                Action = ActionOptions.Create
                            });

                            translations.Add(new Translation
                            {
                                TranslationID = 1,
                                LanguageID = 1,
                                LanguageCode = "en",
                                ObjectType = "Products",
                                PropertyName = "ProductH1Name",
                                PropertyValue = item.name,
                                Action = ActionOptions.Create
                            });
                            translations.Add(new Translation
                            {
                                TranslationID = 1,
                                LanguageID = 1,
                                LanguageCode = "en",
                                ObjectType = "Products",
                                PropertyName = "ProductDescription",
                                PropertyValue = item.description,
                                Action = ActionOptions.Create
                            });

                            // OriginCountry, Material and ProductCardLabel get fixed text rather
                            // than values from the entry.
                            translations.Add(new Translation
                            {
                                TranslationID = 1,
                                LanguageID = 1,
                                LanguageCode = "en",
                                ObjectType = "Products",
                                PropertyName = "OriginCountry",
                               
                                Action = ActionOptions.Create,
                                PropertyValue = "India"
                            });
                            translations.Add(new Translation
                            {
                                TranslationID = 1,
                                LanguageID = 1,
                                LanguageCode = "en",
                                ObjectType = "Products",
                                PropertyName = "ProductMetaDescription",
                                PropertyValue = item.description,
                                Action = ActionOptions.Create
                            });

                            
                            translations.Add(new Translation
                            {
                                TranslationID = 1,
                                LanguageID = 1,
                                LanguageCode = "en",
                                ObjectType = "Products",
                                PropertyName = "Material",
                                Action = ActionOptions.Create,
                                PropertyValue = "Clothing"
                            });
                            translations.Add(new Translation
                            {
                                TranslationID = 1,
                                LanguageID = 1,
                                LanguageCode = "en",
                                ObjectType = "Products",
                                PropertyName = "ProductCardLabel",
                                Action = ActionOptions.Create,
                                PropertyValue = "Clothing"
                            });

                            // The alternative text takes parent_brandName, which may be null when
                            // the entry lacks it.
                            translations.Add(new Translation
                            {
                                TranslationID = 1,
                                LanguageID = 1,
                                LanguageCode = "en",
                                ObjectType = "Products",
                                PropertyName = "ImageAlternativeText",
                                PropertyValue = item.parent_brandName,
                                Action = ActionOptions.Create
                            });

                            // AdditionalData repeats the manual product id.
                            translations.Add(new Translation
                            {
                                TranslationID = 1,
                                LanguageID = 1,
                                LanguageCode = "en",
                                ObjectType = "Products",
                                PropertyName = "AdditionalData",
                                PropertyValue = ProductIDManual,
                                Action = ActionOptions.Create
                            });
                            
                            product.Translations = translations;

                            // One tier spans quantities 0 to Int32.MaxValue, so every order
                            // quantity gets this price. It uses the fixed price of 1 rather than
                            // the entry's price: an entry priced "250.00" gets MRP 250.00 but a
                            // tier price of 1. The print price list attached to it stays empty.
                            prices.Add(new ProductPrice
                            {
                                MinimumQuantity = 0,
                                MaximumQuantity = Int32.MaxValue,
                                Price = Convert.ToDecimal(price),
                                isFixedPrice = false,
                                ProductPrintPrices = printPrices,
                                Action = ActionOptions.Create
                            });

                            product.ProductPrices = prices;

                            // Customer 1160 is the same number passed as the last argument of most
                            // GetIdforValues calls above.
                            productCustomers.Add(new Customer_Product
                            {
                                CustomerID = 1160,
                                Action = ActionOptions.Create
                            });

                            product.ProductCustomers = productCustomers;

                            // The category id is resolved by name through GetIdforValues on every
                            // matched entry, with 1111 as its third argument.
                            productCategories.Add(new Product_Category
                            {
                                CustomerID = 1160,
                                CategoryID = GetIdforValues("VoucherProducts", "CI", 1111),
                                Action = ActionOptions.Create
                            });

                            product.ProductCategories = productCategories;

                            // Every product gets the same image file name.
                            product.ImageName = "camping.png";
                          
                            // Plain concatenation adds no separator, so the setting must end with
                            // a backslash. With a setting of "D:\Files\", supplier 2 and manual id
                            // "ABC1", the folder is "D:\Files\ProductImages\2\ABC1\". If the
                            // setting is missing, null concatenates as empty and the path becomes
                            // relative to the process's working directory.
                            string destinationImagePath  = ConfigurationManager.AppSettings["FilesPhysicalPath40"]+ "ProductImages\\";
                            string ProductImagesFolder = destinationImagePath + product.SupplierID + "\\" + product.ProductIdManual + "\\";
                            string ImageFileFolderPath = string.Empty;
                            if (!System.IO.Directory.Exists(destinationImagePath))
                            {
                                System.IO.Directory.CreateDirectory(destinationImagePath);
                            }
                            // CreateDirectory also creates any missing parent folders and does
                            // nothing if the folder exists, so this runs safely for entries seen
                            // before. The folder is created before the insert, so it remains even
                            // if the insert fails.
                            System.IO.Directory.CreateDirectory(ProductImagesFolder);

                            //if create other wise update
                            if (ProductUpdate == "Trueee")
                            {
                                // Only the exact, case-sensitive string "Trueee" from the lookup
                                // switches the product to update mode with voucherFlag set; any
                                // other value, including "True", leaves the product's Action at
                                // its default.
                                product.voucherFlag = true;
                                product.Action = ActionOptions.Update;
                            }
                            else
                            {
                                
                            }

                            // When ProductID is null or 0, the ProductID from the lookup row is
                            // stored on the entry.
                            if (ProductID == null || ProductID == 0)
                            {
                                respObj.ProductID = UpdateProductID;

                            }
                            else
                            {
                                respObj.ProductID = ProductID;
                            }
                           
                            
                            
                            // One insert runs per matched entry, with the shared respObj carrying
                            // every mapped field and the chosen ProductID.
                            new Categories().InsertVoucherProduct(respObj);

                        }
                        catch (Exception)
                        {
                            // Any failure while building the product, creating folders or
                            // inserting is swallowed here. The entry is skipped and the loop
                            // continues with the next entry, so the caller gets no sign that it
                            // was lost.
                            ObjCreationError.Error = "Unable to find the value.Please try again";
                        }
                        finally
                        {
                            // The error object is discarded after each entry, so the message set
                            // above is not passed on.
                            ObjCreationError = null;
                        }




                    }
                    
                }
            }
            catch (Exception Ex)
            {
                // Failures from the lookup or cast reach the caller through this rethrow; entries
                // already processed are not revisited.
                throw Ex;
            }

        }
    }
}
