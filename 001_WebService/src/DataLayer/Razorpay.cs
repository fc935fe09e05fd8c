using Models;

namespace DataLayer
{
    /// <summary>
    /// The payments of the shops' orders: what an order costs (PaymentOrders, by the order's reference) and each step
    /// of its payment (PaymentInfo).
    /// </summary>
    public class Razorpay
    {
        /// <summary>Keeps one step of a payment; its PaymentInfoID.</summary>
        public int PaymentInfoInsert(PaymentExt req)
        {
            return (int)Database.Scalar("INSERT INTO PaymentInfo (OrderReference, Amt, Surcharge, Ttype, Clientcode, mmp_Transaction, F_Code, BankName, " +
                "BankTxnId, Txnid, AtomTxnId, AuthStatus, TransactionStatus, TransactionMode, TransactionMessage) VALUES (@order, @amt, @surcharge, @ttype, " +
                "@clientcode, @transaction, @code, @bank, @banktxn, @txn, @atomtxn, @auth, @status, @mode, @message); SELECT last_insert_rowid()",
                ("@order", Reference(req)), ("@amt", req.Amt), ("@surcharge", req.Surcharge), ("@ttype", req.Ttype), ("@clientcode", req.Clientcode),
                ("@transaction", req.mmp_Transaction), ("@code", req.F_Code), ("@bank", req.BankName), ("@banktxn", req.BankTxnId), ("@txn", req.Txnid),
                ("@atomtxn", req.AtomTxnId), ("@auth", req.AuthStatus), ("@status", req.TransactionStatus), ("@mode", req.TransactionMode),
                ("@message", req.TransactionMessage));
        }

        /// <summary>What the order's shopping cart costs, in whole rupees; empty for an unknown order.</summary>
        public string GetShoppingCartbasedPrice(PaymentExt req)
        {
            return Amount("Amount", req);
        }

        /// <summary>What the order costs less the discount of its promo code, in whole rupees; empty for an unknown order.</summary>
        public string GetFeeAfterPromoCode(PaymentExt req)
        {
            return Amount("MAX(Amount - PromoDiscount, 0)", req);
        }

        /// <summary>"Y" when a paid step (F_Code t) of the order's payment is kept, else "N".</summary>
        public string VerifyPaymentStatus(string referenceNumber)
        {
            return Database.Scalar("SELECT COUNT(*) FROM PaymentInfo WHERE OrderReference = @order AND F_Code = 't'", ("@order", referenceNumber)) > 0 ? "Y" : "N";
        }

        private static string Reference(PaymentExt req)
        {
            return req.OrderIdBralaLin ?? req.OrderIdRewardKart;
        }

        private static string Amount(string expression, PaymentExt req)
        {
            var amounts = Database.Query("SELECT " + expression + " FROM PaymentOrders WHERE OrderReference = @order", r => r.GetInt64(0).ToString(),
                ("@order", Reference(req)));
            return amounts.Count > 0 ? amounts[0] : string.Empty;
        }
    }
}
