namespace Models
{
    /// <summary>
    /// One step of the payment of a shop's order, as the payment pages and PaymentController record it: the order
    /// (OrderIdBralaLin, or OrderIdRewardKart), the amount in rupees, the gateway's ids, method and status. F_Code is
    /// i (in transit), t (paid) or f (failed).
    /// </summary>
    public class PaymentExt
    {
        public string OrderIdBralaLin { get; set; }
        public string OrderIdRewardKart { get; set; }
        public decimal Amt { get; set; }
        public decimal Surcharge { get; set; }
        public string Ttype { get; set; }
        public string Clientcode { get; set; }
        public string mmp_Transaction { get; set; }
        public string F_Code { get; set; }
        public string BankName { get; set; }
        public string BankTxnId { get; set; }
        public string Txnid { get; set; }
        public string AtomTxnId { get; set; }
        public string AuthStatus { get; set; }
        public string TransactionStatus { get; set; }
        public string TransactionMode { get; set; }
        public string TransactionMessage { get; set; }
    }
}
