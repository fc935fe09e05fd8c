/*
 * Required language and currency ids, both 0 when not sent.
 */
namespace Models
{
    public class UserLanguageAndCurrency
    {
        public int LanguageID { get; set; }
        public int CurrencyID { get; set; }
    }
}
