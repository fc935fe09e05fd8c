/*
 * Reads and writes product brands, each tied to a customer whose company name is joined in where
 * there is one. The paged list, the name search and the single lookup share the BrandColumns query
 * and the Read mapper, so a column must be added to both. CreateBrand both inserts and updates and
 * reports which case it took as a number. The name searches match a case-insensitive substring,
 * and GetBrandCount counts live products per brand.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;
using Models;

namespace DataLayer
{
    public class ProductBrands
    {
        /// <summary>
        /// The trailing space lets callers append WHERE or ORDER BY directly. The LEFT JOIN keeps
        /// brands without a customer, with a null CompanyName.
        /// </summary>
        private const string BrandColumns = "SELECT b.BrandID, b.BrandName, b.CustomerID, c.CompanyName FROM ProductBrands b LEFT JOIN Customers c ON c.CustomerID = b.CustomerID ";

        /// <summary>
        /// Creates the brand (BrandID 0) or updates it. Returns 1 when created, 3 when updated, 2 when the brand to
        /// update does not exist and 4 when another brand already has that name.
        /// </summary>
        public int CreateBrand(ProductBrand brand)
        {
            // Only a positive ID is looked up. An ID of 0 or below skips this check and ends in
            // the insert further down.
            if (brand.BrandID > 0 && Database.Scalar("SELECT COUNT(*) FROM ProductBrands WHERE BrandID = @id", ("@id", brand.BrandID)) == 0)
            {
                return 2;
            }
            // The brand's own ID is excluded, so an update may keep its name. Names compare
            // without regard to case, and unlike batches there is no deleted flag to skip.
            if (Database.Scalar("SELECT COUNT(*) FROM ProductBrands WHERE BrandName = @name COLLATE NOCASE AND BrandID <> @id",
                ("@name", brand.BrandName), ("@id", brand.BrandID)) > 0)
            {
                return 4;
            }
            if (brand.BrandID > 0)
            {
                Database.Execute("UPDATE ProductBrands SET BrandName = @name, CustomerID = @customer WHERE BrandID = @id",
                    ("@name", brand.BrandName), ("@customer", brand.CustomerID), ("@id", brand.BrandID));
                return 3;
            }
            // The insert returns 1, not the new BrandID.
            Database.Execute("INSERT INTO ProductBrands (BrandName, CustomerID) VALUES (@name, @customer)",
                ("@name", brand.BrandName), ("@customer", brand.CustomerID));
            return 1;
        }

        public List<GetProductBrand> GetProductBrands(int pageIndex, int pageSize)
        {
            // pageIndex starts at 1: page 2 with size 10 skips 10 brands.
            return Database.Query(BrandColumns + "ORDER BY b.BrandName LIMIT @size OFFSET @skip", Read,
                ("@size", pageSize), ("@skip", (pageIndex - 1) * pageSize));
        }

        /// <summary>The brands whose name holds brandName; all brands when it is null.</summary>
        public List<GetProductBrand> GetProductBrandList(string brandName)
        {
            // Lowercasing both sides before instr makes this a case-insensitive "contains". A null
            // name makes the WHERE true and returns every brand.
            return Database.Query(BrandColumns + "WHERE @name IS NULL OR instr(lower(b.BrandName), lower(@name)) > 0 ORDER BY b.BrandName", Read,
                ("@name", brandName));
        }

        public GetProductBrand GetProductBrand(int id)
        {
            // Null when no brand has that ID.
            return Database.Query(BrandColumns + "WHERE b.BrandID = @id", Read, ("@id", id)).FirstOrDefault();
        }

        /// <summary>The companies (customers) whose name holds companyName; all when it is null.</summary>
        public List<GetCompanyList> GetCompanyList(string companyName)
        {
            return Database.Query("SELECT CustomerID, CompanyName FROM Customers WHERE @name IS NULL OR instr(lower(CompanyName), lower(@name)) > 0 ORDER BY CompanyName",
                r => new GetCompanyList { CustomerID = Database.Int(r, "CustomerID").Value, CompanyName = Database.Text(r, "CompanyName") },
                ("@name", companyName));
        }

        /// <summary>
        /// The number of products of each brand in the customer's shop (every shop for 0), within the campaign when
        /// campaignID is not 0.
        /// </summary>
        public List<BrandCount> GetBrandCount(int userId, int customerId, int campaignID)
        {
            // The inner joins drop products without a brand, and brands with no matching product
            // get no row. A customer of 0 or a campaign of 0 removes that filter.
            return Database.Query(
                "SELECT b.BrandID, b.BrandName, COUNT(*) AS ProductCount FROM Products p JOIN ProductBrands b ON b.BrandID = p.BrandID " +
                "WHERE p.IsDeleted = 0 AND (@customer = 0 OR p.CustomerID = @customer) " +
                "AND (@campaign = 0 OR p.ProductID IN (SELECT ProductID FROM CampaignProducts WHERE CampaignID = @campaign)) " +
                "GROUP BY b.BrandID, b.BrandName ORDER BY b.BrandName",
                r => new BrandCount { BrandID = Database.Int(r, "BrandID").Value, BrandName = Database.Text(r, "BrandName"), ProductCount = Database.Int(r, "ProductCount").Value },
                ("@customer", customerId), ("@campaign", campaignID));
        }

        /// <summary>
        /// BrandID is read with .Value, so every row is expected to carry one. CustomerID and
        /// CompanyName may be null.
        /// </summary>
        private static GetProductBrand Read(SqliteDataReader r)
        {
            return new GetProductBrand
            {
                BrandID = Database.Int(r, "BrandID").Value,
                BrandName = Database.Text(r, "BrandName"),
                CustomerID = Database.Int(r, "CustomerID"),
                CompanyName = Database.Text(r, "CompanyName")
            };
        }
    }
}
