/*
 * A brand name with its id, optionally tied to one customer through CustomerID.
 */
namespace Models
{
    public class ProductBrand
    {
        public int BrandID { get; set; }
        public string BrandName { get; set; }
        public int? CustomerID { get; set; }
    }
}
