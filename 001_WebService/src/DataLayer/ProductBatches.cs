/*
 * Keeps product batches in the ProductBatches table and records membership in each product's own
 * ProductBatchID column, so a product can sit in only one batch at a time. The write methods
 * report outcomes as string codes or a bool rather than throwing, after running the private
 * checks, which count only rows not marked deleted. Deleting only sets IsDeleted, so a deleted
 * batch can still be listed with includeDeleted but fails BatchExists, which blocks updating it
 * and adding or removing its products. Batch names are unique among live batches, ignoring case.
 */
using System.Collections.Generic;
using Models;

namespace DataLayer
{
    /// <summary>
    /// Product batches: named groups of products. A product is in at most one batch, and only a product with at
    /// most one color and one size can join one.
    /// </summary>
    public class ProductBatches
    {
        /// <summary>
        /// One page of the batches, filtered by supplier, customer, batch code and by a product they hold (by its
        /// ID or manual ID); deleted batches only with includeDeleted. Each row carries the count of all matches.
        /// </summary>
        public List<ProductBatch> getProductBatchesWithPagination(int pageSize, int pageIndex, int? supplierID, int? productId, string productIdManual, string batchCode, int? customerID, bool includeDeleted)
        {
            // A null filter makes its condition true, so it drops out. COUNT(*) OVER () is taken
            // over every filtered row before LIMIT, so each row carries the full match count, but
            // an empty page returns no rows and so no count. pageIndex starts at 1: page 3 with
            // size 20 skips 40 rows.
            return Database.Query(
                "SELECT b.*, COUNT(*) OVER () AS TotalItemsCount FROM ProductBatches b " +
                "WHERE (@deleted = 1 OR b.IsDeleted = 0) AND (@supplier IS NULL OR b.SupplierID = @supplier) " +
                "AND (@customer IS NULL OR b.CustomerID = @customer) AND (@code IS NULL OR b.BatchCode = @code) " +
                "AND (@product IS NULL OR EXISTS (SELECT 1 FROM Products p WHERE p.ProductBatchID = b.ProductBatchID AND p.ProductID = @product)) " +
                "AND (@manual IS NULL OR EXISTS (SELECT 1 FROM Products p WHERE p.ProductBatchID = b.ProductBatchID AND p.ProductIdManual = @manual)) " +
                "ORDER BY b.ProductBatchID LIMIT @size OFFSET @skip",
                r => new ProductBatch
                {
                    ProductBatchID = Database.Int(r, "ProductBatchID").Value,
                    Name = Database.Text(r, "Name"),
                    BatchCode = Database.Text(r, "BatchCode"),
                    SupplierID = Database.Int(r, "SupplierID"),
                    CustomerID = Database.Int(r, "CustomerID"),
                    IsDeleted = Database.Int(r, "IsDeleted") == 1,
                    TotalItemsCount = Database.Int(r, "TotalItemsCount").Value
                },
                ("@deleted", includeDeleted), ("@supplier", supplierID), ("@customer", customerID), ("@code", batchCode),
                ("@product", productId), ("@manual", productIdManual), ("@size", pageSize), ("@skip", (pageIndex - 1) * pageSize));
        }

        /// <summary>Returns the new batch's ID, or "ErrorDuplicateName".</summary>
        public string createProductBatch(ProductBatch productBatch)
        {
            // Passing 0 as the excluded ID checks the name against every live batch.
            if (NameTaken(productBatch.Name, 0))
            {
                return "ErrorDuplicateName";
            }
            // RETURNING hands back the new batch's ID, which becomes a string so it shares the
            // return type of the error code.
            return Database.Scalar(
                "INSERT INTO ProductBatches (Name, BatchCode, SupplierID, CustomerID) VALUES (@name, @code, @supplier, @customer) RETURNING ProductBatchID",
                ("@name", productBatch.Name), ("@code", productBatch.BatchCode), ("@supplier", productBatch.SupplierID), ("@customer", productBatch.CustomerID)).ToString();
        }

        /// <summary>Returns the batch's ID, "ErrorRecordNotExist" or "ErrorDuplicateName".</summary>
        public string updateProductBatch(ProductBatch productBatch)
        {
            // A soft-deleted batch counts as missing here, so updating it returns
            // ErrorRecordNotExist.
            if (!BatchExists(productBatch.ProductBatchID))
            {
                return "ErrorRecordNotExist";
            }
            // The batch's own ID is excluded, so keeping its name, or changing only its case,
            // passes.
            if (NameTaken(productBatch.Name, productBatch.ProductBatchID))
            {
                return "ErrorDuplicateName";
            }
            Database.Execute("UPDATE ProductBatches SET Name = @name, BatchCode = @code, SupplierID = @supplier, CustomerID = @customer WHERE ProductBatchID = @id",
                ("@name", productBatch.Name), ("@code", productBatch.BatchCode), ("@supplier", productBatch.SupplierID), ("@customer", productBatch.CustomerID),
                ("@id", productBatch.ProductBatchID));
            // The ID comes from the argument, not from the database.
            return productBatch.ProductBatchID.ToString();
        }

        /// <summary>Marks the batch deleted; false when there was no such batch.</summary>
        public bool deleteProductBatch(int id)
        {
            // The IsDeleted = 0 condition makes deleting an already deleted batch touch no row and
            // return false. Its products keep their ProductBatchID.
            return Database.Execute("UPDATE ProductBatches SET IsDeleted = 1 WHERE ProductBatchID = @id AND IsDeleted = 0", ("@id", id)) == 1;
        }

        /// <summary>
        /// Returns "Success", "ErrorBatchNotExist", "ErrorProductNotExist", "ErrorDuplicate" (the product is in a
        /// batch already), "ErrorMultipleColors" or "ErrorMultipleSizes".
        /// </summary>
        public string addProductToProductBatch(int productBatchId, int productId)
        {
            // The order of these checks decides which code comes back when several would fail.
            if (!BatchExists(productBatchId))
            {
                return "ErrorBatchNotExist";
            }
            if (!ProductExists(productId))
            {
                return "ErrorProductNotExist";
            }
            // Any batch counts, including this one and a deleted one, so adding the same product
            // twice returns ErrorDuplicate.
            if (Database.Scalar("SELECT COUNT(*) FROM Products WHERE ProductID = @id AND ProductBatchID IS NOT NULL", ("@id", productId)) > 0)
            {
                return "ErrorDuplicate";
            }
            // COUNT(DISTINCT) ignores NULLs and repeats: a product with no color rows passes, and
            // two rows both "Red" count as one color.
            if (Database.Scalar("SELECT COUNT(DISTINCT Color) FROM ProductColors WHERE ProductID = @id", ("@id", productId)) > 1)
            {
                return "ErrorMultipleColors";
            }
            if (Database.Scalar("SELECT COUNT(DISTINCT Size) FROM ProductSizes WHERE ProductID = @id", ("@id", productId)) > 1)
            {
                return "ErrorMultipleSizes";
            }
            // Assigning the batch ID is all it takes to join, since membership lives on the
            // product row.
            Database.Execute("UPDATE Products SET ProductBatchID = @batch WHERE ProductID = @id", ("@batch", productBatchId), ("@id", productId));
            return "Success";
        }

        /// <summary>Returns "Success", "ErrorBatchNotExist", "ErrorProductNotExist" or "ErrorProductNotAMember".</summary>
        public string removeProductFromProductBatch(int productBatchId, int productId)
        {
            if (!BatchExists(productBatchId))
            {
                return "ErrorBatchNotExist";
            }
            if (!ProductExists(productId))
            {
                return "ErrorProductNotExist";
            }
            // Matching on both IDs means a product in a different batch is left as it is. No row
            // changed is read as ErrorProductNotAMember.
            if (Database.Execute("UPDATE Products SET ProductBatchID = NULL WHERE ProductID = @id AND ProductBatchID = @batch",
                ("@batch", productBatchId), ("@id", productId)) == 0)
            {
                return "ErrorProductNotAMember";
            }
            return "Success";
        }

        private static bool BatchExists(int id)
        {
            return Database.Scalar("SELECT COUNT(*) FROM ProductBatches WHERE ProductBatchID = @id AND IsDeleted = 0", ("@id", id)) > 0;
        }

        private static bool ProductExists(int id)
        {
            return Database.Scalar("SELECT COUNT(*) FROM Products WHERE ProductID = @id AND IsDeleted = 0", ("@id", id)) > 0;
        }

        /// <summary>
        /// exceptId lets an update ignore the batch being renamed. Names compare without regard to
        /// case, and deleted batches are skipped.
        /// </summary>
        private static bool NameTaken(string name, int exceptId)
        {
            return Database.Scalar("SELECT COUNT(*) FROM ProductBatches WHERE Name = @name COLLATE NOCASE AND IsDeleted = 0 AND ProductBatchID <> @id",
                ("@name", name), ("@id", exceptId)) > 0;
        }
    }
}
