/*
 * One entry of a company list: a shop's ID and company name.
 */
namespace Models
{
    public class GetCompanyList
    {
        public int CustomerID { get; set; }
        public string CompanyName { get; set; }
    }
}
