/*
 * A brand with the count of its products in a listing.
 */
namespace Models
{
    public class BrandCount
    {
        public int BrandID { get; set; }
        public string BrandName { get; set; }
        public int ProductCount { get; set; }
    }
}
