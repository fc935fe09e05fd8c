/*
 * One voucher code with what is needed to mail it: the card number, PIN, amount, validity and
 * terms link, and the ordering user, shop and delivery contact.
 */
using System;

namespace Models
{
    /// <summary>A voucher code of a digital order, to be mailed to the user who ordered it.</summary>
    public class VoucherCode
    {
        public int OrderID { get; set; }
        public string ProductName { get; set; }
        /// <summary>
        /// A short, so an amount above 32767 cannot be held.
        /// </summary>
        public short Amount { get; set; }
        public string GiftCardNumber { get; set; }
        /// <summary>
        /// Non-nullable, so an unset validity reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime Validity { get; set; }
        public string CardPIN { get; set; }
        public string Termandconditionlink { get; set; }
        public string CurrencyCode { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public string DeliveryCompanyName { get; set; }
        public string DeliveryEmailAddress { get; set; }
        public string UserName { get; set; }
        public string CompanyName { get; set; }
        public int UserId { get; set; }
        public int CustomerId { get; set; }
        public string DomainName { get; set; }
    }
}
