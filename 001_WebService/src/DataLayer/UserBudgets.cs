namespace DataLayer
{
    /// <summary>What the users may spend in their campaigns (their budgets).</summary>
    public class UserBudgets
    {
        /// <summary>Takes the amount off the budget that the order is paid from.</summary>
        public void ReduceUserBudget(int orderID, decimal amount)
        {
            Database.Execute("UPDATE UserBudgets SET Balance = Balance - @amount WHERE UserBudgetID = (SELECT UserActiveBudgetID FROM Orders WHERE OrderID = @order)",
                ("@amount", amount), ("@order", orderID));
        }
    }
}
