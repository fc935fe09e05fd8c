using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Data.Sqlite;
using Models;

namespace DataLayer
{
    /// <summary>
    /// The orders of the shops' users: placed from the shopping cart, authorized, their documents, profit, fulfilment
    /// and the reports on them. Amounts are the sums of the order items (Quantity x UnitPrice, plus VAT where told).
    /// </summary>
    public partial class Orders
    {
        private const string ItemAmounts =
            "SELECT OrderID, SUM(Quantity * UnitPrice) AS Amount, SUM(Quantity * UnitPrice * (1 + VATPercentage / 100.0)) AS AmountWithVAT, " +
            "SUM(Quantity * COALESCE(CostPrice, 0)) AS Cost, SUM(Quantity * (UnitPrice - COALESCE(BasePrice, UnitPrice))) AS Extra FROM OrderItems GROUP BY OrderID";
        private const string OrderColumns =
            "SELECT o.*, c.CompanyName AS CustomerName, u.UserName, u.UserType, pt.Name AS PaymentType, cu.Code AS CurrencyCode, cu.EURRate, " +
            "a.Amount, a.AmountWithVAT, a.Cost, a.Extra FROM Orders o LEFT JOIN Customers c ON c.CustomerID = o.CustomerID " +
            "LEFT JOIN Users u ON u.UserID = o.UserID LEFT JOIN PaymentTypes pt ON pt.PaymentTypeID = o.PaymentTypeID " +
            "LEFT JOIN Currencies cu ON cu.CurrencyID = o.CurrencyID LEFT JOIN (" + ItemAmounts + ") a ON a.OrderID = o.OrderID ";
        private const string ItemLines =
            "FROM OrderItems i JOIN Orders o ON o.OrderID = i.OrderID JOIN Products p ON p.ProductID = i.ProductID " +
            "LEFT JOIN Users u ON u.UserID = o.UserID LEFT JOIN Customers c ON c.CustomerID = o.CustomerID ";
        private const string LineAmount = "ROUND(i.Quantity * i.UnitPrice * (1 + i.VATPercentage / 100.0), 2) AS AmountWithVAT";
        private const string Campaign = "LEFT JOIN UserBudgets b ON b.UserBudgetID = o.UserActiveBudgetID LEFT JOIN Campaigns cp ON cp.CampaignID = b.CampaignID ";
        private const string ShopFilters =
            "AND (IFNULL(@domain, '') = '' OR c.DomainName = @domain) AND (IFNULL(@userName, '') = '' OR u.UserName = @userName) " +
            "AND (IFNULL(@customerName, '') = '' OR c.CompanyName = @customerName) ";
        private const string InCampaign = "AND (@campaign IS NULL OR EXISTS (SELECT 1 FROM UserBudgets ub WHERE ub.UserID = u.UserID AND ub.CampaignID = @campaign)) ";

        private static string Between(string column)
        {
            return "(@from IS NULL OR date(" + column + ") >= date(@from)) AND (@to IS NULL OR date(" + column + ") <= date(@to)) ";
        }

        private static decimal Money(SqliteDataReader reader, string column)
        {
            object value = reader[column];
            return value is DBNull ? 0 : Math.Round(Convert.ToDecimal(value), 2);
        }

        private static Order ReadOrder(SqliteDataReader r)
        {
            return new Order
            {
                OrderID = Database.Int(r, "OrderID").Value,
                CustomerID = Database.Int(r, "CustomerID"),
                CustomerName = Database.Text(r, "CustomerName"),
                UserID = Database.Int(r, "UserID"),
                UserName = Database.Text(r, "UserName"),
                Email = Database.Text(r, "Email"),
                OrderStatusID = Database.Int(r, "OrderStatusID").Value,
                PaymentTypeID = Database.Int(r, "PaymentTypeID").Value,
                PaymentType = Database.Text(r, "PaymentType"),
                UserActiveBudgetID = Database.Int(r, "UserActiveBudgetID"),
                CurrencyCode = Database.Text(r, "CurrencyCode"),
                DeliveryCompanyName = Database.Text(r, "DeliveryCompanyName"),
                DeliveryAddress = Database.Text(r, "DeliveryAddress"),
                DeliveryCity = Database.Text(r, "DeliveryCity"),
                DeliveryPostalCode = Database.Text(r, "DeliveryPostalCode"),
                DeliveryCountry = Database.Text(r, "DeliveryCountry"),
                Comment = Database.Text(r, "Comment"),
                isInternalOrder = Database.Int(r, "isInternalOrder") == 1,
                DeliveryStatus = Database.Text(r, "DeliveryStatus"),
                OrderDate = r.GetDateTime(r.GetOrdinal("OrderDate")),
                AuthorizedDate = r["AuthorizedDate"] is DBNull ? (DateTime?)null : r.GetDateTime(r.GetOrdinal("AuthorizedDate")),
                OrderAmount = Money(r, "Amount"),
                OrderCurrentAmountWithVAT = Money(r, "AmountWithVAT")
            };
        }

        /// <summary>The items of the orders, in the order they were placed; those of deleted products only when asked.</summary>
        private static List<OrderItem> Items(IEnumerable<int> orderIDs, bool includeDeletedProducts)
        {
            return Database.Query("SELECT i.*, p.ProductIdManual, p.Name AS ProductName FROM OrderItems i JOIN Products p ON p.ProductID = i.ProductID " +
                "WHERE i.OrderID IN (SELECT value FROM json_each(@orders)) AND (@deleted = 1 OR p.IsDeleted = 0) ORDER BY i.OrderItemID",
                r => new OrderItem
                {
                    OrderItemID = Database.Int(r, "OrderItemID"),
                    OrderID = Database.Int(r, "OrderID").Value,
                    ProductID = Database.Int(r, "ProductID").Value,
                    ProductIdManual = Database.Text(r, "ProductIdManual"),
                    ProductName = Database.Text(r, "ProductName"),
                    ShoppingCartItemID = Database.Int(r, "ShoppingCartItemID"),
                    Quantity = Database.Int(r, "Quantity").Value,
                    UnitPrice = Money(r, "UnitPrice"),
                    BasePrice = r["BasePrice"] is DBNull ? (decimal?)null : Money(r, "BasePrice"),
                    CostPrice = r["CostPrice"] is DBNull ? (decimal?)null : Money(r, "CostPrice"),
                    VATPercentage = Money(r, "VATPercentage"),
                    Comment = Database.Text(r, "Comment"),
                    DeliveryDate = r["DeliveryDate"] is DBNull ? (DateTime?)null : r.GetDateTime(r.GetOrdinal("DeliveryDate")),
                    isSampleOrderItem = Database.Int(r, "isSampleOrderItem") == 1,
                    DisablePriceDropNotification = Database.Int(r, "DisablePriceDropNotification") == 1,
                    MPQReached = Database.Int(r, "MPQReached") == 1
                }, ("@orders", "[" + string.Join(",", orderIDs) + "]"), ("@deleted", includeDeletedProducts));
        }

        #region placing and authorizing orders
        /// <summary>
        /// Places the user's shopping cart as one order (status 1, placed), with the user's delivery address (the one
        /// asked for, else the default one) and, paid by budget, the budget asked for or else the user's active one;
        /// the cart is emptied and the stock of its products lowered. Returns the order's ID, 0 when the cart is empty.
        /// </summary>
        public int PlaceOrderFromCart(PlaceOrderRequest request)
        {
            if (Database.Scalar("SELECT COUNT(*) FROM ShoppingCartItems WHERE UserID = @user", ("@user", request.UserID)) == 0)
            {
                return 0;
            }
            int orderID = (int)Database.Scalar(
                "INSERT INTO Orders (CustomerID, UserID, PaymentTypeID, UserActiveBudgetID, CurrencyID, Email, DeliveryCompanyName, DeliveryAddress, " +
                "DeliveryCity, DeliveryPostalCode, DeliveryCountry, Comment, isInternalOrder) SELECT u.CustomerID, u.UserID, @type, CASE WHEN @type = 3 THEN " +
                "COALESCE(@budget, (SELECT UserBudgetID FROM UserBudgets WHERE UserID = u.UserID AND IsActive = 1 ORDER BY UserBudgetID DESC LIMIT 1)) END, " +
                "u.CurrencyID, u.Email, d.DeliveryCompanyName, d.DeliveryAddress, d.DeliveryCity, d.DeliveryPostalCode, d.DeliveryCountry, @comment, @internal " +
                "FROM Users u LEFT JOIN UsersDeliveryAddresses d ON d.UserID = u.UserID AND (d.UsersDeliveryAddressID = @address OR (@address IS NULL AND d.IsDefaultAddress = 1)) " +
                "WHERE u.UserID = @user RETURNING OrderID",
                ("@user", request.UserID), ("@type", request.PaymentTypeID), ("@budget", request.UserActiveBudgetID), ("@address", request.UsersDeliveryAddressID),
                ("@comment", request.Comment), ("@internal", request.isInternalOrder));
            Database.Execute(
                "INSERT INTO OrderItems (OrderID, ProductID, ShoppingCartItemID, Quantity, UnitPrice, BasePrice, CostPrice, VATPercentage, Comment, DeliveryDate, " +
                "isSampleOrderItem, DisablePriceDropNotification) SELECT @order, s.ProductID, s.ShoppingCartItemID, s.Quantity, COALESCE(s.UnitPrice, p.Price, 0), p.Price, " +
                "p.CostPrice, p.VATPercentage, s.Comment, s.DeliveryDate, s.isSampleOrderItem, s.DisablePriceDropNotification FROM ShoppingCartItems s " +
                "JOIN Products p ON p.ProductID = s.ProductID WHERE s.UserID = @user ORDER BY s.ShoppingCartItemID; " +
                "UPDATE Products SET StockValue = StockValue - (SELECT SUM(Quantity) FROM ShoppingCartItems s WHERE s.UserID = @user AND s.ProductID = Products.ProductID) " +
                "WHERE StockValue IS NOT NULL AND ProductID IN (SELECT ProductID FROM ShoppingCartItems WHERE UserID = @user); " +
                "DELETE FROM ShoppingCartItems WHERE UserID = @user",
                ("@order", orderID), ("@user", request.UserID));
            return orderID;
        }

        /// <summary>
        /// Authorizes a placed order, first giving it the payment type when one is given (budget: the user's active
        /// budget unless it has one). Returns 1 when authorized, its payment kept (the e-payment's transaction and amount,
        /// else the order's amount); 2 when its payment type can't authorize it (a card payment without an e-payment, a
        /// budget that does not cover it); 0 when there is no such placed order.
        /// </summary>
        public int authorizeOrder(int orderID, ePay ePay, int? paymentTypeID)
        {
            if (paymentTypeID != null)
            {
                Database.Execute("UPDATE Orders SET PaymentTypeID = @type, UserActiveBudgetID = CASE WHEN @type = 3 THEN COALESCE(UserActiveBudgetID, " +
                    "(SELECT UserBudgetID FROM UserBudgets b WHERE b.UserID = Orders.UserID AND b.IsActive = 1 ORDER BY UserBudgetID DESC LIMIT 1)) END " +
                    "WHERE OrderID = @id AND OrderStatusID = 1", ("@id", orderID), ("@type", paymentTypeID));
            }
            Order order = getOrder(orderID, "en", false, true);
            if (order == null || order.OrderStatusID != 1)
            {
                return 0;
            }
            decimal? balance = Database.Query("SELECT Balance FROM UserBudgets WHERE UserBudgetID = @budget AND IsActive = 1", r => (decimal?)Money(r, "Balance"),
                ("@budget", order.UserActiveBudgetID)).FirstOrDefault();
            bool paid = ePay != null && !string.IsNullOrEmpty(ePay.TransactionID);
            if ((order.PaymentTypeID == 1 && !paid) || (order.PaymentTypeID == 3 && (balance ?? 0) < order.OrderCurrentAmountWithVAT))
            {
                return 2;
            }
            Database.Execute("UPDATE Orders SET OrderStatusID = 3, AuthorizedDate = datetime('now') WHERE OrderID = @id; " +
                "INSERT INTO OrderPayments (OrderID, PaymentTypeID, TransactionID, Amount) VALUES (@id, @type, @transaction, @amount)",
                ("@id", orderID), ("@type", order.PaymentTypeID), ("@transaction", paid ? ePay.TransactionID : null),
                ("@amount", paid && ePay.Amount != null ? ePay.Amount : order.OrderCurrentAmountWithVAT));
            return 1;
        }

        /// <summary>
        /// The order with its amounts and its items (not those of deleted products, unless asked; none when left out);
        /// null when there is none or it is cancelled (unless cancelled orders are asked for too).
        /// </summary>
        public Order getOrder(int orderID, string languageCode, bool includeDeletedProducts = false, bool excludeOrderItems = false, bool includeCancelled = false)
        {
            Order order = Database.Query(OrderColumns + "WHERE o.OrderID = @id AND (@cancelled = 1 OR o.OrderStatusID <> 2)", ReadOrder,
                ("@id", orderID), ("@cancelled", includeCancelled)).FirstOrDefault();
            if (order != null && !excludeOrderItems)
            {
                order.OrderItems = Items(new[] { orderID }, includeDeletedProducts);
            }
            return order;
        }

        /// <summary>Keeps a document of the order (its type, file and amount).</summary>
        public void SaveInvoice(int orderID, string invoiceType, string fileName, decimal amountWithVAT)
        {
            Database.Execute("INSERT INTO Invoices (OrderID, InvoiceType, FileName, AmountWithVAT) VALUES (@order, @type, @file, @amount)",
                ("@order", orderID), ("@type", invoiceType), ("@file", fileName), ("@amount", amountWithVAT));
        }

        /// <summary>
        /// The order item's product, the price paid and the product's price now (the one given, else its price) when it
        /// now costs less and the user (userID, who placed the order) was not told yet; it is then marked as told. No
        /// row otherwise.
        /// </summary>
        public DataTable GetPriceDrop(int orderItemID, int userID, decimal? currentPrice)
        {
            return Database.Table("UPDATE OrderItems SET PriceDropNotified = 1 WHERE OrderItemID = @item AND PriceDropNotified = 0 " +
                "AND OrderID IN (SELECT OrderID FROM Orders WHERE UserID = @user) " +
                "AND COALESCE(@price, (SELECT Price FROM Products p WHERE p.ProductID = OrderItems.ProductID)) < UnitPrice " +
                "RETURNING (SELECT Name FROM Products p WHERE p.ProductID = OrderItems.ProductID) AS ProductName, UnitPrice, " +
                "COALESCE(@price, (SELECT Price FROM Products p WHERE p.ProductID = OrderItems.ProductID)) AS Price",
                ("@item", orderItemID), ("@user", userID), ("@price", currentPrice));
        }

        /// <summary>
        /// Marks the authorized orders' items of the order item's product once their quantities together reach the
        /// product's minimum production quantity (MPQ); tells whether the order item has reached it.
        /// </summary>
        public bool UpdateMPQStatus(int orderItemID)
        {
            return Database.Scalar("UPDATE OrderItems SET MPQReached = 1 WHERE MPQReached = 0 " +
                "AND ProductID = (SELECT ProductID FROM OrderItems WHERE OrderItemID = @item) " +
                "AND OrderID IN (SELECT OrderID FROM Orders WHERE OrderStatusID = 3) " +
                "AND (SELECT SUM(i.Quantity) FROM OrderItems i JOIN Orders o ON o.OrderID = i.OrderID WHERE o.OrderStatusID = 3 AND i.ProductID = OrderItems.ProductID) " +
                ">= COALESCE((SELECT MinimumProductionOrder FROM Products p WHERE p.ProductID = OrderItems.ProductID), 0); " +
                "SELECT MPQReached FROM OrderItems WHERE OrderItemID = @item", ("@item", orderItemID)) == 1;
        }
        #endregion

        #region orders and their profit
        /// <summary>
        /// The orders (without their items) of the shop, and of its child shops when asked, placed between the dates;
        /// or the one order asked for.
        /// </summary>
        public List<Order> GetOrderSummary(string languageCode, int? customerID, bool includeChildShopOrders, DateTime? orderPlacedFromDate, DateTime? orderPlacedToDate, int? orderID)
        {
            return Database.Query(OrderColumns +
                "WHERE (@customer IS NULL OR o.CustomerID = @customer OR (@children = 1 AND c.ParentCustomerID = @customer)) " +
                "AND (@from IS NULL OR o.OrderDate >= @from) AND (@to IS NULL OR o.OrderDate <= @to) AND (@order IS NULL OR o.OrderID = @order) ORDER BY o.OrderID",
                ReadOrder, ("@customer", customerID), ("@children", includeChildShopOrders), ("@from", orderPlacedFromDate), ("@to", orderPlacedToDate), ("@order", orderID));
        }

        /// <summary>The lines of the shop's order (placed between the dates), with their products, prices and amounts.</summary>
        public DataTable GetOrderDetails(string languageCode, int? customerID, int? orderID, DateTime? orderPlacedFromDate, DateTime? orderPlacedToDate)
        {
            return Database.Table("SELECT o.OrderID, o.OrderDate, o.OrderStatusID, pt.Name AS PaymentType, u.UserName, o.Email, i.OrderItemID, p.ProductIdManual, " +
                "p.Name AS ProductName, i.Quantity, i.UnitPrice, i.VATPercentage, " + LineAmount + ", i.DeliveryDate, i.Comment " + ItemLines +
                "LEFT JOIN PaymentTypes pt ON pt.PaymentTypeID = o.PaymentTypeID WHERE o.CustomerID = @customer AND (@order IS NULL OR o.OrderID = @order) " +
                "AND (@from IS NULL OR o.OrderDate >= @from) AND (@to IS NULL OR o.OrderDate <= @to) ORDER BY i.OrderItemID",
                ("@customer", customerID), ("@order", orderID), ("@from", orderPlacedFromDate), ("@to", orderPlacedToDate));
        }

        /// <summary>
        /// The sales (without VAT), cost and profit of the authorized orders of the shop (and of the shops that
        /// adminCustomerID administers), placed between the dates, of the distributor's users: the profit is the price
        /// paid less the cost price (includeCostPrice shows the cost), not counted for orders of ISP users when asked.
        /// ISP and PP users' orders and internal orders may be left out; amounts in EUR when asked.
        /// </summary>
        public OrdersProfit getOrdersProfit(int? customerID, DateTime? orderPlacedFromDate, DateTime? orderPlacedToDate, int? adminCustomerID, bool includeCostPrice, bool excludeISPsProfit, bool excludeOrderItems, int? distributorUserID, bool excludeISPs, bool excludeInternalOrders, bool excludePPs, bool showPricesInEUR)
        {
            return Profit(false, customerID, orderPlacedFromDate, orderPlacedToDate, adminCustomerID, includeCostPrice, excludeISPsProfit, excludeOrderItems, distributorUserID, excludeISPs, excludeInternalOrders, excludePPs, showPricesInEUR);
        }

        /// <summary>
        /// As getOrdersProfit, the profit being the shop's extra profit: the price paid above the product's own price.
        /// </summary>
        public OrdersProfit getWSAOrdersExtraProfit_TEMP(int? customerID, DateTime? orderPlacedFromDate, DateTime? orderPlacedToDate, int? adminCustomerID, bool includeCostPrice, bool excludeISPsProfit, bool excludeOrderItems, int? distributorUserID, bool excludeISPs, bool excludeInternalOrders)
        {
            return Profit(true, customerID, orderPlacedFromDate, orderPlacedToDate, adminCustomerID, includeCostPrice, excludeISPsProfit, excludeOrderItems, distributorUserID, excludeISPs, excludeInternalOrders, false, false);
        }

        private OrdersProfit Profit(bool extraProfit, int? customerID, DateTime? from, DateTime? to, int? adminCustomerID, bool includeCostPrice, bool excludeISPsProfit, bool excludeOrderItems, int? distributorUserID, bool excludeISPs, bool excludeInternalOrders, bool excludePPs, bool showPricesInEUR)
        {
            List<Order> orders = Database.Query(OrderColumns +
                "WHERE o.OrderStatusID = 3 AND (@customer IS NULL OR o.CustomerID = @customer) AND (@admin IS NULL OR o.CustomerID = @admin OR c.ParentCustomerID = @admin) " +
                "AND (@from IS NULL OR o.OrderDate >= @from) AND (@to IS NULL OR o.OrderDate <= @to) AND (@distributor IS NULL OR u.DistributorUserID = @distributor) " +
                "AND (@noISPs = 0 OR IFNULL(u.UserType, '') <> 'ISP') AND (@noPPs = 0 OR IFNULL(u.UserType, '') <> 'PP') AND (@noInternal = 0 OR o.isInternalOrder = 0) ORDER BY o.OrderID",
                r =>
                {
                    Order order = ReadOrder(r);
                    decimal rate = showPricesInEUR && !(r["EURRate"] is DBNull) ? Convert.ToDecimal(r["EURRate"]) : 1;
                    order.OrderAmount = Math.Round(order.OrderAmount * rate, 2);
                    order.OrderCurrentAmountWithVAT = Math.Round(order.OrderCurrentAmountWithVAT * rate, 2);
                    order.CostPrice = includeCostPrice ? Math.Round(Money(r, "Cost") * rate, 2) : (decimal?)null;
                    order.Profit = excludeISPsProfit && Database.Text(r, "UserType") == "ISP" ? (decimal?)null
                        : Math.Round((extraProfit ? Money(r, "Extra") : Money(r, "Amount") - Money(r, "Cost")) * rate, 2);
                    order.CurrencyCode = showPricesInEUR ? "EUR" : order.CurrencyCode;
                    return order;
                },
                ("@customer", customerID), ("@admin", adminCustomerID), ("@from", from), ("@to", to), ("@distributor", distributorUserID),
                ("@noISPs", excludeISPs), ("@noPPs", excludePPs), ("@noInternal", excludeInternalOrders));
            if (!excludeOrderItems && orders.Count > 0)
            {
                ILookup<int, OrderItem> items = Items(orders.Select(o => o.OrderID), true).ToLookup(i => i.OrderID);
                orders.ForEach(o => o.OrderItems = items[o.OrderID].ToList());
            }
            return new OrdersProfit
            {
                OrdersCount = orders.Count,
                TotalAmount = orders.Sum(o => o.OrderAmount),
                TotalCostPrice = includeCostPrice ? orders.Sum(o => o.CostPrice) : null,
                TotalProfit = orders.Sum(o => o.Profit ?? 0),
                CurrencyCode = orders.Select(o => o.CurrencyCode).Distinct().Count() == 1 ? orders[0].CurrencyCode : null,
                Orders = orders
            };
        }
        #endregion

        #region fulfilment
        /// <summary>The lines of the authorized order as they go to fulfilment: the program (campaign, else shop), the user and where to deliver.</summary>
        public DataTable GetOrderDetailsFulFillment(int orderID)
        {
            return Database.Table("SELECT o.OrderID, COALESCE(cp.CampaignName, c.CompanyName) AS ProgramName, o.UserID, u.UserName, u.Name, o.Email, u.PhoneNumber, " +
                "o.DeliveryCompanyName, o.DeliveryAddress, o.DeliveryCity, o.DeliveryPostalCode, o.DeliveryCountry, p.ProductIdManual, p.Name AS ProductName, i.Quantity " +
                ItemLines + Campaign + "WHERE o.OrderID = @order AND o.OrderStatusID = 3 ORDER BY i.OrderItemID", ("@order", orderID));
        }

        /// <summary>Keeps a file sent to fulfilment; returns it as kept.</summary>
        public DataSet GetUploadFiledetails(TrackUploadRequest request)
        {
            var uploads = new DataSet();
            uploads.Tables.Add(Database.Table("INSERT INTO FulfilmentUploads (CompanyName, UserName, UserID, FileName, FilePath) " +
                "VALUES (@company, @user, @userID, @file, @path) RETURNING *", ("@company", request.CompanyName), ("@user", request.UserName),
                ("@userID", request.UserID), ("@file", request.FileName), ("@path", request.Filepath)));
            return uploads;
        }
        #endregion

        #region reports
        /// <summary>The lines of the orders paid from campaign budgets, placed between the dates.</summary>
        public DataTable GetUserCampaignOrderDetails(DateTime? FromDate, DateTime? ToDate, int? CampaignID, string DomainName, string UserName, string CustomerName, int? CustomerId)
        {
            return Database.Table("SELECT o.OrderID, o.OrderDate, u.UserID, u.UserName, u.Name, u.Email, c.CompanyName AS CustomerName, c.DomainName, cp.CampaignID, " +
                "cp.CampaignName, p.ProductIdManual, p.Name AS ProductName, i.Quantity, i.UnitPrice, " + LineAmount + ", o.OrderStatusID " + ItemLines + Campaign +
                "WHERE cp.CampaignID IS NOT NULL AND " + Between("o.OrderDate") + "AND (@campaign IS NULL OR cp.CampaignID = @campaign) " + ShopFilters +
                "AND (@customer IS NULL OR o.CustomerID = @customer) ORDER BY i.OrderItemID",
                ("@from", FromDate), ("@to", ToDate), ("@campaign", CampaignID), ("@domain", DomainName), ("@userName", UserName), ("@customerName", CustomerName), ("@customer", CustomerId));
        }

        /// <summary>Each user's orders (not cancelled) placed between the dates: how many, their amount and the last one.</summary>
        public DataTable GetUserActivityReport(DateTime? FromDate, DateTime? ToDate, int? CampaignID, string DomainName, string UserName, string CustomerName, int? UserID)
        {
            return Database.Table("SELECT u.UserID, u.UserName, u.Name, u.Email, c.CompanyName AS CustomerName, c.DomainName, COUNT(o.OrderID) AS OrdersCount, " +
                "ROUND(COALESCE(SUM(a.AmountWithVAT), 0.0), 2) AS OrdersAmountWithVAT, MAX(o.OrderDate) AS LastOrderDate FROM Users u " +
                "LEFT JOIN Customers c ON c.CustomerID = u.CustomerID LEFT JOIN Orders o ON o.UserID = u.UserID AND o.OrderStatusID <> 2 AND " + Between("o.OrderDate") +
                "LEFT JOIN (" + ItemAmounts + ") a ON a.OrderID = o.OrderID WHERE u.IsDeleted = 0 " + InCampaign + ShopFilters +
                "AND (@user IS NULL OR u.UserID = @user) GROUP BY u.UserID ORDER BY u.UserID",
                ("@from", FromDate), ("@to", ToDate), ("@campaign", CampaignID), ("@domain", DomainName), ("@userName", UserName), ("@customerName", CustomerName), ("@user", UserID));
        }

        /// <summary>The users' budgets in campaigns, given between the dates: the campaign, the budget, what is used and left.</summary>
        public DataTable GetUserCampaignReport(DateTime? FromDate, DateTime? ToDate, int? CampaignID, string DomainName, string UserName, string CustomerName, int? UserID)
        {
            return Database.Table("SELECT u.UserID, u.UserName, u.Name, u.Email, c.CompanyName AS CustomerName, c.DomainName, cp.CampaignID, cp.CampaignName, " +
                "cp.StartDate, cp.EndDate, b.Budget, ROUND(b.Budget - b.Balance, 2) AS Used, b.Balance, b.CreatedDate AS EnrolledDate FROM UserBudgets b " +
                "JOIN Users u ON u.UserID = b.UserID JOIN Campaigns cp ON cp.CampaignID = b.CampaignID LEFT JOIN Customers c ON c.CustomerID = u.CustomerID " +
                "WHERE " + Between("b.CreatedDate") + "AND (@campaign IS NULL OR cp.CampaignID = @campaign) " + ShopFilters +
                "AND (@user IS NULL OR u.UserID = @user) ORDER BY b.UserBudgetID",
                ("@from", FromDate), ("@to", ToDate), ("@campaign", CampaignID), ("@domain", DomainName), ("@userName", UserName), ("@customerName", CustomerName), ("@user", UserID));
        }

        /// <summary>The users' budgets: what was given, spent and left, and how many authorized orders they paid.</summary>
        public DataTable GetBudgetReport(int? CampaignID, string DomainName, int? customer_id, int? userid)
        {
            return Database.Table("SELECT b.UserBudgetID, cp.CampaignID, cp.CampaignName, u.UserID, u.UserName, u.Name, c.CompanyName AS CustomerName, c.DomainName, " +
                "b.Budget, ROUND(b.Budget - b.Balance, 2) AS Spent, b.Balance, b.IsActive, (SELECT COUNT(*) FROM Orders o WHERE o.UserActiveBudgetID = b.UserBudgetID " +
                "AND o.OrderStatusID = 3) AS OrdersCount FROM UserBudgets b JOIN Users u ON u.UserID = b.UserID LEFT JOIN Campaigns cp ON cp.CampaignID = b.CampaignID " +
                "LEFT JOIN Customers c ON c.CustomerID = u.CustomerID WHERE (@campaign IS NULL OR cp.CampaignID = @campaign) AND (IFNULL(@domain, '') = '' OR c.DomainName = @domain) " +
                "AND (@customer IS NULL OR u.CustomerID = @customer) AND (@user IS NULL OR u.UserID = @user) ORDER BY b.UserBudgetID",
                ("@campaign", CampaignID), ("@domain", DomainName), ("@customer", customer_id), ("@user", userid));
        }

        /// <summary>Each campaign: its users, their budgets together, what they spent, and the authorized orders paid from them.</summary>
        public DataTable GetCampaignUsageReport(int? CampaignID, string DomainName)
        {
            return Database.Table("SELECT cp.CampaignID, cp.CampaignName, c.CompanyName AS CustomerName, c.DomainName, cp.StartDate, cp.EndDate, " +
                "COUNT(b.UserBudgetID) AS UsersCount, ROUND(COALESCE(SUM(b.Budget), 0.0), 2) AS TotalBudget, ROUND(COALESCE(SUM(b.Budget - b.Balance), 0.0), 2) AS TotalSpent, " +
                "(SELECT COUNT(*) FROM Orders o JOIN UserBudgets ob ON ob.UserBudgetID = o.UserActiveBudgetID WHERE ob.CampaignID = cp.CampaignID AND o.OrderStatusID = 3) AS OrdersCount " +
                "FROM Campaigns cp LEFT JOIN Customers c ON c.CustomerID = cp.CreatedBy LEFT JOIN UserBudgets b ON b.CampaignID = cp.CampaignID " +
                "WHERE (@campaign IS NULL OR cp.CampaignID = @campaign) AND (IFNULL(@domain, '') = '' OR c.DomainName = @domain) GROUP BY cp.CampaignID ORDER BY cp.CampaignID",
                ("@campaign", CampaignID), ("@domain", DomainName));
        }

        /// <summary>The shops' users created between the dates, with their roles and states.</summary>
        public DataTable GetUserManagementReport(DateTime? FromDate, DateTime? ToDate, int? CampaignID, string DomainName, string CustomerName, string UserName, int? CustomerId)
        {
            return Database.Table("SELECT u.UserID, u.UserName, u.Name, u.Email, u.PhoneNumber, r.RoleName, c.CompanyName AS CustomerName, c.DomainName, u.CreatedDate, " +
                "u.IsRequireUsersApproved, u.IsDeleted FROM Users u LEFT JOIN Roles r ON r.RoleID = u.RoleID LEFT JOIN Customers c ON c.CustomerID = u.CustomerID " +
                "WHERE " + Between("u.CreatedDate") + InCampaign + ShopFilters + "AND (@customer IS NULL OR u.CustomerID = @customer) ORDER BY u.UserID",
                ("@from", FromDate), ("@to", ToDate), ("@campaign", CampaignID), ("@domain", DomainName), ("@userName", UserName), ("@customerName", CustomerName), ("@customer", CustomerId));
        }

        /// <summary>The authorized orders placed between the dates, where they go and how far their delivery is.</summary>
        public DataTable GetOrderFulfilment(DateTime? FromDate, DateTime? ToDate, string DeliveryStatus, int? CustomerId)
        {
            return Database.Table("SELECT o.OrderID, o.OrderDate, c.CompanyName AS CustomerName, u.UserName, u.Name, o.Email, o.DeliveryCompanyName, o.DeliveryAddress, " +
                "o.DeliveryCity, o.DeliveryPostalCode, o.DeliveryCountry, o.DeliveryStatus, SUM(i.Quantity) AS Quantity, " +
                "ROUND(SUM(i.Quantity * i.UnitPrice * (1 + i.VATPercentage / 100.0)), 2) AS AmountWithVAT " + ItemLines +
                "WHERE o.OrderStatusID = 3 AND " + Between("o.OrderDate") + "AND (IFNULL(@status, '') = '' OR o.DeliveryStatus = @status) " +
                "AND (@customer IS NULL OR o.CustomerID = @customer) GROUP BY o.OrderID ORDER BY o.OrderID",
                ("@from", FromDate), ("@to", ToDate), ("@status", DeliveryStatus), ("@customer", CustomerId));
        }

        /// <summary>The lines of one order.</summary>
        public DataTable GetActivityOrderDetails(int? OrderNo)
        {
            return Database.Table("SELECT o.OrderID, o.OrderDate, u.UserName, p.ProductIdManual, p.Name AS ProductName, i.Quantity, i.UnitPrice, " + LineAmount +
                ", o.DeliveryStatus " + ItemLines + "WHERE o.OrderID = @order ORDER BY i.OrderItemID", ("@order", OrderNo));
        }

        /// <summary>The orders' payments made between the dates (yyyy-MM-dd), of the shop's domain, user, order.</summary>
        public DataTable GetPaymentReport(string From, string To, string DomainName, string UserName, string Email, string Mobile, string UserId, string OrderId)
        {
            return Database.Table("SELECT op.OrderPaymentID, op.OrderID, op.PaymentDate, pt.Name AS PaymentType, op.TransactionID, op.Amount, u.UserID, u.UserName, " +
                "u.Email, u.PhoneNumber, c.DomainName FROM OrderPayments op JOIN Orders o ON o.OrderID = op.OrderID " +
                "LEFT JOIN PaymentTypes pt ON pt.PaymentTypeID = op.PaymentTypeID LEFT JOIN Users u ON u.UserID = o.UserID LEFT JOIN Customers c ON c.CustomerID = o.CustomerID " +
                "WHERE " + Between("op.PaymentDate") + "AND (IFNULL(@domain, '') = '' OR c.DomainName = @domain) AND (IFNULL(@userName, '') = '' OR u.UserName = @userName) " +
                "AND (IFNULL(@email, '') = '' OR u.Email = @email) AND (IFNULL(@mobile, '') = '' OR u.PhoneNumber = @mobile) " +
                "AND (IFNULL(@user, '') = '' OR u.UserID = @user) AND (IFNULL(@order, '') = '' OR op.OrderID = @order) ORDER BY op.OrderPaymentID",
                ("@from", From), ("@to", To), ("@domain", DomainName), ("@userName", UserName), ("@email", Email), ("@mobile", Mobile), ("@user", UserId), ("@order", OrderId));
        }
        #endregion
    }
}
