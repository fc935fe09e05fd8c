/*
 * A product that a banner can be made of, by ID and name.
 */
namespace Models
{
    public class BannerProduct
    {
        public int ProductId { get; set; }
        public string ProductName { get; set; }
    }
}
