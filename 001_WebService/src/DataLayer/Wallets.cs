using System.Collections.Generic;
using System.Data;
using Models;

namespace DataLayer
{
    /// <summary>The plans for topping up the users' wallets.</summary>
    public class Wallets
    {
        public List<Wallet> GetWalletTopUps()
        {
            return Database.Query("SELECT WalletID, Name, Price FROM WalletTopUps ORDER BY Price, WalletID",
                r => new Wallet { WalletID = r.GetInt32(0), Name = r.GetString(1), Price = r.GetInt32(2) });
        }

        /// <summary>The plan's Price, and the DomainName of the user's shop; no row for an unknown plan.</summary>
        public DataTable GetTopUpAmountAndDomainName(int walletPlanID, int userID)
        {
            return Database.Table("SELECT w.Price, c.DomainName FROM WalletTopUps w LEFT JOIN Users u ON u.UserID = @user " +
                "LEFT JOIN Customers c ON c.CustomerID = u.CustomerID WHERE w.WalletID = @wallet", ("@wallet", walletPlanID), ("@user", userID));
        }
    }
}
