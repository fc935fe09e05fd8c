/*
 * A product record of a voucher provider, field for field and almost all as strings, plus the
 * shop's own ProductID.
 */
namespace Models
{
    /// <summary>A product of the voucher provider's catalogue, and the shop's product it is mapped to (ProductID).</summary>
    public class VoucherProducts
    {
        public int id { get; set; }
        /// <summary>
        /// The only nullable field besides the strings, so a record can carry no shop product.
        /// </summary>
        public int? ProductID { get; set; }
        public string external_product_id { get; set; }
        public string external_parent_product_id { get; set; }
        public string category { get; set; }
        public string sku { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string type { get; set; }
        public string brandName { get; set; }
        public string currency_code { get; set; }
        public string currency_numericCode { get; set; }
        public string url { get; set; }
        /// <summary>
        /// minPrice, maxPrice, price, discount and gst are strings, so any arithmetic on them needs
        /// parsing first and must handle text that is not a number.
        /// </summary>
        public string minPrice { get; set; }
        public string maxPrice { get; set; }
        public string thumbnail { get; set; }
        public string mobile { get; set; }
        public string basee { get; set; }
        public string small { get; set; }
        public string expiry { get; set; }
        public string price { get; set; }
        public string discount { get; set; }
        public string gst { get; set; }
        public string parent_brandName { get; set; }
        public string tnc { get; set; }
        public string usage_mode { get; set; }
        public string item_type { get; set; }
        public string status { get; set; }
        /// <summary>
        /// rewardkart_product_mapped, display_voucherkart and display_rewartkart are strings, not
        /// bools, so their values must be compared as text.
        /// </summary>
        public string rewardkart_product_mapped { get; set; }
        /// <summary>
        /// createdAt, updatedAt and created_date are strings, so no date parsing happens in this
        /// class.
        /// </summary>
        public string createdAt { get; set; }
        public string updatedAt { get; set; }
        public string created_date { get; set; }
        public string cron_status { get; set; }
        public string source { get; set; }
        public string display_voucherkart { get; set; }
        public string display_rewartkart { get; set; }
    }
}
