/*
 * Exposes HTTP endpoints for product batches: a paged, filterable list, plus create, update,
 * delete, and adding or removing one product in a batch. Each action creates a new ProductBatches
 * data-layer object for the call and passes its parameters straight through, so no state is shared
 * between requests. The data layer reports rule failures as sentinel strings, and the actions turn
 * each one they recognise into a 400 response with a model-state error keyed "productBatch". Any
 * other string is returned to the caller unchanged. The list action reads its filters from the
 * current request's query string and fills the paging envelope obtained from ApplyPaging.
 */
using System;
using System.Collections.Generic;
using System.Net;
using DataLayer;
using Models;
using System.Web.Http;
using System.Net.Http;
using System.Web.Http.ModelBinding;
using WebService.Utils;
using System.Web;

namespace WebService.Controllers
{
    public class ProductBatchesController : BaseController<ProductBatch>
    {
        public BasePagingClass<ProductBatch> GetProductBatches()
        {
            // supplierID stays null when the parameter is absent or is not a whole number; for
            // example "?supplierID=abc" is ignored rather than rejected, and the data layer gets
            // no supplier filter.
            int? supplierID = null;
            if (System.Web.HttpContext.Current.Request.QueryString["supplierID"] != null)
            {
                int intSupplierID = 0;
                if (Int32.TryParse(System.Web.HttpContext.Current.Request.QueryString["supplierID"].ToString(), out intSupplierID))
                {
                    supplierID = intSupplierID;
                }
            }  
            bool includeDeleted = QueryStringHelper.GetIncludeDeleted(System.Web.HttpContext.Current);
            int? productId = QueryStringHelper.GetInt(System.Web.HttpContext.Current, ""); 
            // productIdManual and batchCode are passed through as raw strings, and an absent
            // parameter gives null.
            string productManualId = System.Web.HttpContext.Current.Request.QueryString["productIdManual"];
            string batchCode = System.Web.HttpContext.Current.Request.QueryString["batchCode"];
            int? customerID = QueryStringHelper.GetInt(System.Web.HttpContext.Current, "CustomerID");
            // ApplyPaging supplies the page size and index, which the data layer takes
            // positionally, size first.
            BasePagingClass<ProductBatch> paging = ApplyPaging("ProductBatches"); 
            List<ProductBatch> productBatches = new ProductBatches().getProductBatchesWithPagination(paging.PageSize, paging.PageIndex, supplierID, productId, productManualId, batchCode,customerID, includeDeleted);           

            // With no rows there is nothing to read a total from, so the total is set to 0
            // explicitly.
            if (productBatches.Count == 0)
            {
                paging.TotalItemsCount = 0;
                paging.ItemsCollection = productBatches;
                return paging;
            }
            else
            {
                // The data layer carries the overall match count on each row, and the first row's
                // value is used, falling back to 0 when it is null. For example, page 2 of 23
                // matches with page size 10 returns 10 rows, each carrying 23.
                paging.TotalItemsCount = productBatches[0].TotalItemsCount != null ? productBatches[0].TotalItemsCount : 0;
                paging.ItemsCollection = productBatches;
                return paging;
            }
        }


        [HttpPost]
        public string CreateProductBatch(ProductBatch productBatch)
        {

            string returnStr = new ProductBatches().createProductBatch(productBatch);
            ModelStateDictionary modelState = new ModelStateDictionary();
            // Only "ErrorDuplicateName" is mapped to an error response; any other return value is
            // sent back as the response body.
            if (returnStr == "ErrorDuplicateName" )
            {
                modelState.AddModelError("productBatch", "Product Batch cannot be created. Because there is another Product Batch with the same Name.");
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelState));
            }
           
            return returnStr;
        }


        [HttpPut]
        public string UpdateProductBatch(ProductBatch productBatch) 
        {
            string returnStr = new ProductBatches().updateProductBatch(productBatch);
            ModelStateDictionary modelState = new ModelStateDictionary();
            if (returnStr == "ErrorDuplicateName")
            {
                modelState.AddModelError("productBatch", "Product Batch cannot be updated. Because there is another Product Batch with the same Name.");
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelState));
            }
            // A ProductBatchID that does not exist is reported as 400, the same status as a
            // duplicate name, with its own message.
            if (returnStr == "ErrorRecordNotExist")
            {
                modelState.AddModelError("productBatch", "Product Batch with that ProductBatchID doesn't exist in the database");
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelState));
            }
            return returnStr;
        }

        [HttpDelete]
        public bool DeleteProductBatch(int id)
        {
            // The data layer's boolean is returned as the body, so a false result still arrives as
            // a normal response rather than an error.
            return new ProductBatches().deleteProductBatch(id);
        }


        /// <summary>
        /// Both ids come from the route, so the same URL shape adds a product with POST and removes
        /// it with DELETE. Each sentinel below maps to a 400 response with a distinct message, and
        /// anything else is returned as the body.
        /// </summary>
        [HttpPost]
        [Route("api/{language_id}/productBatches/{productBatchId}/{productId}")]
        public string AddProductToProductBatch(int productBatchId, int productId)
        {
            string returnStr = new ProductBatches().addProductToProductBatch(productBatchId, productId);
            ModelStateDictionary modelState = new ModelStateDictionary();
            if (returnStr == "ErrorDuplicate")
            {
                modelState.AddModelError("productBatch", "Product is already in a Batch. It cannot be added to more than one Batch.");
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelState));
            }
            if (returnStr == "ErrorMultipleColors")
            {
                modelState.AddModelError("productBatch", "Product has multiple colors. We cannot add multiple colors product to a Batch");
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelState));
            }
            if (returnStr == "ErrorMultipleSizes")
            {
                modelState.AddModelError("productBatch", "Product has multiple sizes. We cannot add multiple sizes product to a Batch");
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelState));
            }

            return returnStr;

        }

        [HttpDelete]
        [Route("api/{language_id}/productBatches/{productBatchId}/{productId}")]
        public string RemoveProductFromProductBatch(int productBatchId, int productId) 
        {
            // Each of the three sentinels becomes a 400 response with its own message, and any
            // other string is passed back unchanged.
            string returnStr = new ProductBatches().removeProductFromProductBatch(productBatchId, productId);
            ModelStateDictionary modelState = new ModelStateDictionary();
            if (returnStr == "ErrorBatchNotExist")
            {
                modelState.AddModelError("productBatch", "Batch does not exist.");
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelState));
            }
            if (returnStr == "ErrorProductNotExist")
            {
                modelState.AddModelError("productBatch", "Product does not exist.");
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelState));
            }
            if (returnStr == "ErrorProductNotAMember")
            {
                modelState.AddModelError("productBatch", "Product is not member of that Batch.");
                throw new HttpResponseException(this.Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelState));
            }
            return returnStr;
        }

    }
}
