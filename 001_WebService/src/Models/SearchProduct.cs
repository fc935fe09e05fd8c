/*
 * A product's id, manual id and name, with nothing else attached.
 */
namespace Models
{
    public class SearchProduct
    {
        public int ProductID { get; set; }
        public string ProductIdManual { get; set; }
        public string Name { get; set; }
    }
}
