/*
 * A category record of a voucher provider, kept with the provider's lower-case field names.
 */
namespace Models
{
    /// <summary>A category of the voucher provider's catalogue.</summary>
    public class VoucherCategories
    {
        public int id { get; set; }
        public int external_id { get; set; }
        /// <summary>
        /// A plain int, not nullable, so a category sent without a parent still carries a number, 0
        /// when not set.
        /// </summary>
        public int parent_external_id { get; set; }
        public string name { get; set; }
        public string url { get; set; }
        public string description { get; set; }
        public string category_image { get; set; }
        public string category_thumbnail { get; set; }
        public string source { get; set; }
    }
}
