/*
 * Holds one voucher line under the provider's field names; the mixed casing (brand_name, STATUS,
 * brandId, ItemName) must be kept as is, since under name-based serialization each name is its
 * key. Every member is a string, including quantity, discount, issuance_fee, total, start_date and
 * validity, so numbers and dates travel as text in the format the caller writes; nothing here
 * checks them, and total is not derived from the other amounts.
 */
namespace Models
{
    /// <summary>One voucher line of an order, as it is sent to the voucher provider.</summary>
    public class CustomerVoucherDetails
    {
        public string brand_name { get; set; }
        public string type { get; set; }
        public string category { get; set; }
        public string quantity { get; set; }
        public string payment_status { get; set; }
        public string created_by { get; set; }
        public string STATUS { get; set; }
        public string action { get; set; }
        public string user_name { get; set; }
        public string created_by_name { get; set; }
        public string voucher_type { get; set; }
        public string payment_received { get; set; }
        public string source { get; set; }
        public string source_id { get; set; }
        public string company_name { get; set; }
        public string kart_type { get; set; }
        public string discount { get; set; }
        public string issuance_fee { get; set; }
        public string total { get; set; }
        public string company_id { get; set; }
        public string start_date { get; set; }
        public string validity { get; set; }
        public string issuance_date { get; set; }
        public string product_id { get; set; }
        public string brandId { get; set; }
        public string mobile_number { get; set; }
        public string email { get; set; }
        public string ItemName { get; set; }
        public string denomination { get; set; }
        public string authentication_type { get; set; }
        public string ShopName { get; set; }
        public string ClientProgramName { get; set; }
    }
}
