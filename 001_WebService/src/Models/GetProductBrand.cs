/*
 * A brand with an optional owning shop ID and that shop's company name.
 */
namespace Models
{
    public class GetProductBrand
    {
        public int BrandID { get; set; }
        public string BrandName { get; set; }
        public int? CustomerID { get; set; }
        public string CompanyName { get; set; }
    }
}
