-- The web app's database (SQLite). DataLayer applies this file when the database file does not exist yet.

-- Customers are the shops; a child shop names its parent.
CREATE TABLE Customers (
    CustomerID INTEGER PRIMARY KEY,
    CompanyName TEXT NOT NULL,
    ParentCustomerID INTEGER REFERENCES Customers (CustomerID)
);

CREATE TABLE ProductBrands (
    BrandID INTEGER PRIMARY KEY,
    BrandName TEXT NOT NULL,
    CustomerID INTEGER REFERENCES Customers (CustomerID)
);

CREATE TABLE ProductBatches (
    ProductBatchID INTEGER PRIMARY KEY,
    Name TEXT NOT NULL,
    BatchCode TEXT,
    SupplierID INTEGER,
    CustomerID INTEGER REFERENCES Customers (CustomerID),
    IsDeleted INTEGER NOT NULL DEFAULT 0
);

-- A product belongs to one shop and to at most one batch. A stock alert stands while StockValue is at or
-- below StockBalanceAlert.
CREATE TABLE Products (
    ProductID INTEGER PRIMARY KEY,
    ProductIdManual TEXT,
    Name TEXT NOT NULL,
    CustomerID INTEGER REFERENCES Customers (CustomerID),
    SupplierID INTEGER,
    BrandID INTEGER REFERENCES ProductBrands (BrandID),
    ProductBatchID INTEGER REFERENCES ProductBatches (ProductBatchID),
    Material TEXT,
    ImageName TEXT,
    Price NUMERIC,
    Votes INTEGER NOT NULL DEFAULT 0,
    StockValue INTEGER,
    StockBalanceAlert INTEGER,
    IsVisible INTEGER NOT NULL DEFAULT 1,
    IsDeleted INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE ProductColors (
    ProductID INTEGER NOT NULL REFERENCES Products (ProductID),
    Color TEXT NOT NULL
);

CREATE TABLE ProductSizes (
    ProductID INTEGER NOT NULL REFERENCES Products (ProductID),
    Size TEXT NOT NULL
);

CREATE TABLE Product_Categories (
    ProductID INTEGER NOT NULL REFERENCES Products (ProductID),
    CategoryID INTEGER NOT NULL,
    CustomerID INTEGER REFERENCES Customers (CustomerID)
);

CREATE TABLE CampaignProducts (
    CampaignID INTEGER NOT NULL,
    ProductID INTEGER NOT NULL REFERENCES Products (ProductID)
);

-- Categories: shared by all shops (CustomerID NULL) or created by one shop; a supplier's category is known by the
-- supplier's own ID for it. A shop's web shop shows the categories listed for it in CustomerCategories, each under
-- the parent given there (else its own parent).
CREATE TABLE Categories (
    CategoryID INTEGER PRIMARY KEY,
    ParentCategoryID INTEGER REFERENCES Categories (CategoryID),
    CustomerID INTEGER REFERENCES Customers (CustomerID),
    SupplierID INTEGER,
    SupplierCategoryID TEXT,
    SortOrder INTEGER NOT NULL DEFAULT 0,
    IsDeleted INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE CustomerCategories (
    CustomerID INTEGER NOT NULL REFERENCES Customers (CustomerID),
    CategoryID INTEGER NOT NULL REFERENCES Categories (CategoryID),
    ParentCategoryID INTEGER REFERENCES Categories (CategoryID),
    PRIMARY KEY (CustomerID, CategoryID)
);

CREATE TABLE Languages (
    LanguageID INTEGER PRIMARY KEY,
    LanguageCode TEXT NOT NULL UNIQUE
);
INSERT INTO Languages (LanguageID, LanguageCode) VALUES (1, 'en');

-- The texts of items (ObjectType 'Categories': ObjectID is the CategoryID), one per language and property; the
-- properties that a new item of a type gets are listed in TranslationProperties.
CREATE TABLE Translations (
    TranslationID INTEGER PRIMARY KEY,
    ObjectType TEXT NOT NULL,
    ObjectID INTEGER NOT NULL,
    LanguageCode TEXT NOT NULL REFERENCES Languages (LanguageCode),
    PropertyName TEXT NOT NULL,
    PropertyValue TEXT,
    UNIQUE (ObjectType, ObjectID, LanguageCode, PropertyName)
);

CREATE TABLE TranslationProperties (
    ObjectType TEXT NOT NULL,
    PropertyName TEXT NOT NULL
);
INSERT INTO TranslationProperties (ObjectType, PropertyName) VALUES ('Categories', 'CategoryName');

CREATE TABLE ProductTags (
    ProductID INTEGER NOT NULL REFERENCES Products (ProductID),
    ProductTagID INTEGER NOT NULL
);

-- The functions that a chain portal user (UserID) may use, and how; users without rows here are not checked.
CREATE TABLE RoleFunctions (
    UserID INTEGER NOT NULL,
    Function TEXT NOT NULL,
    Permission TEXT NOT NULL
);

CREATE TABLE PackingTypes (
    PackingTypeID INTEGER PRIMARY KEY,
    PackingType TEXT NOT NULL
);

CREATE TABLE Countries (
    CountryID INTEGER PRIMARY KEY,
    CountryName TEXT NOT NULL,
    CountryCode TEXT
);

CREATE TABLE Currencies (
    CurrencyID INTEGER PRIMARY KEY,
    Code TEXT NOT NULL
);
-- The currency that the controllers give bulk, subscription and smart-work users and their shops.
INSERT INTO Currencies (CurrencyID, Code) VALUES (20, 'INR');

CREATE TABLE ProductUnits (
    ProductUnitID INTEGER PRIMARY KEY,
    Name TEXT NOT NULL
);

-- The voucher provider's catalogue as imported (ids are the provider's), and the shop's product that each of its
-- products stands for (ProductID).
CREATE TABLE VoucherCategories (
    id INTEGER PRIMARY KEY, external_id INTEGER, parent_external_id INTEGER, name TEXT, url TEXT, description TEXT,
    category_image TEXT, category_thumbnail TEXT, source TEXT
);

CREATE TABLE VoucherBrands (
    id INTEGER PRIMARY KEY, brand_name TEXT, type TEXT, created TEXT, parent_id INTEGER, brand_image TEXT
);

CREATE TABLE VoucherBrandProducts (
    id INTEGER PRIMARY KEY, brand_id TEXT, product_id TEXT, created TEXT
);

CREATE TABLE VoucherCategoryProducts (
    id INTEGER PRIMARY KEY, category_id TEXT, product_id TEXT, created TEXT
);

CREATE TABLE VoucherProducts (
    id INTEGER PRIMARY KEY, ProductID INTEGER REFERENCES Products (ProductID), external_product_id TEXT,
    external_parent_product_id TEXT, category TEXT, sku TEXT, name TEXT, description TEXT, type TEXT, brandName TEXT,
    currency_code TEXT, currency_numericCode TEXT, url TEXT, minPrice TEXT, maxPrice TEXT, thumbnail TEXT, mobile TEXT,
    basee TEXT, small TEXT, expiry TEXT, price TEXT, discount TEXT, gst TEXT, parent_brandName TEXT, tnc TEXT,
    usage_mode TEXT, item_type TEXT, status TEXT, rewardkart_product_mapped TEXT, createdAt TEXT, updatedAt TEXT,
    created_date TEXT, cron_status TEXT, source TEXT, display_voucherkart TEXT, display_rewartkart TEXT
);

-- The voucher lines of an order, as they are pushed to the voucher provider, and its answers.
CREATE TABLE VoucherOrderDetails (
    OrderID INTEGER NOT NULL, brand_name TEXT, type TEXT, category TEXT, quantity INTEGER, payment_status TEXT,
    created_by TEXT, STATUS TEXT, action TEXT, user_name TEXT, created_by_name TEXT, voucher_type TEXT,
    payment_received TEXT, source TEXT, source_id TEXT, company_name TEXT, kart_type TEXT, discount TEXT,
    issuance_fee TEXT, total TEXT, company_id TEXT, start_date DATETIME NOT NULL, validity TEXT,
    issuance_date DATETIME NOT NULL, product_id TEXT, brandId TEXT, mobile_number TEXT, email TEXT, ItemName TEXT,
    denomination TEXT, authentication_type TEXT, ShopName TEXT, ClientProgramName TEXT
);

CREATE TABLE VoucherOrderResponses (
    OrderID INTEGER NOT NULL,
    Request TEXT,
    Response TEXT,
    Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE Giftings (
    GiftingID INTEGER PRIMARY KEY,
    CustomerID INTEGER REFERENCES Customers (CustomerID),
    UserID INTEGER,
    ProductID INTEGER REFERENCES Products (ProductID),
    Quantity INTEGER NOT NULL,
    Amount NUMERIC,
    RecipientName TEXT,
    RecipientEmail TEXT,
    RecipientMobile TEXT,
    Message TEXT,
    Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
-- Users, their shops' details, the e-mails and SMS sent to them.
ALTER TABLE Customers ADD COLUMN DomainName TEXT;
ALTER TABLE Customers ADD COLUMN DomainSuffix TEXT;
ALTER TABLE Customers ADD COLUMN ContactEmail TEXT;
ALTER TABLE Customers ADD COLUMN ContactNumber TEXT;
ALTER TABLE Customers ADD COLUMN SupportEmail TEXT;
ALTER TABLE Customers ADD COLUMN Website TEXT;
ALTER TABLE Customers ADD COLUMN ImageName TEXT;
ALTER TABLE Customers ADD COLUMN LayoutColor TEXT;
ALTER TABLE Customers ADD COLUMN SMSApiKey TEXT;
ALTER TABLE Customers ADD COLUMN RequireUsersApproval INTEGER NOT NULL DEFAULT 0;
ALTER TABLE Customers ADD COLUMN SubscriptionID INTEGER;
ALTER TABLE Customers ADD COLUMN SubscriptionEndDate TEXT;

-- The shop of the smart-work portal's users (UsersController.GetRalvoVikToken, CustomersController.GetSmartWorkToken).
INSERT INTO Customers (CustomerID, CompanyName) VALUES (1120, 'Smart work');

INSERT INTO Languages (LanguageID, LanguageCode) VALUES (2, 'dk');

CREATE TABLE Roles (
    RoleID INTEGER PRIMARY KEY,
    RoleCode TEXT NOT NULL,
    RoleName TEXT NOT NULL
);
INSERT INTO Roles VALUES (1, 'superadmin', 'Super admin'), (2, 'admin', 'Shop admin'), (3, 'distributor', 'Distributor'), (4, 'user', 'User');

-- A plan's SMS service, and the days one subscription to it lasts.
CREATE TABLE Subscriptions (
    SubscriptionID INTEGER PRIMARY KEY,
    SubscriptionName TEXT NOT NULL,
    IsSMSEnabled INTEGER NOT NULL DEFAULT 0,
    ValidityDays INTEGER NOT NULL
);
INSERT INTO Subscriptions VALUES (1, 'Basic', 0, 30), (2, 'Premium', 1, 365);

-- Password holds the SHA-256 of the password (hex); OTP the last one-time password sent. A distributor's users
-- name it in DistributorUserID.
CREATE TABLE Users (
    UserID INTEGER PRIMARY KEY,
    CustomerID INTEGER REFERENCES Customers (CustomerID),
    RoleID INTEGER NOT NULL DEFAULT 4 REFERENCES Roles (RoleID),
    UserName TEXT NOT NULL,
    Password TEXT,
    Name TEXT,
    FirstName TEXT,
    LastName TEXT,
    Email TEXT,
    PhoneNumber TEXT,
    CompanyName TEXT,
    Address TEXT,
    City TEXT,
    PostalCode TEXT,
    Country TEXT,
    CountryID INTEGER,
    LanguageID INTEGER REFERENCES Languages (LanguageID),
    CurrencyID INTEGER,
    UserType TEXT,
    PaymentByInvoice INTEGER NOT NULL DEFAULT 0,
    PaymentByCard INTEGER NOT NULL DEFAULT 0,
    RewardPoints NUMERIC,
    KYCStatus INTEGER NOT NULL DEFAULT 0,
    Token TEXT,
    OTP INTEGER,
    DistributorUserID INTEGER,
    IsRequireUsersApproved INTEGER NOT NULL DEFAULT 0,
    IsParentShop INTEGER NOT NULL DEFAULT 0,
    IsDeleted INTEGER NOT NULL DEFAULT 0,
    CreatedDate TEXT NOT NULL DEFAULT (datetime('now'))
);

CREATE TABLE UsersDeliveryAddresses (
    UsersDeliveryAddressID INTEGER PRIMARY KEY,
    UserID INTEGER NOT NULL REFERENCES Users (UserID),
    DeliveryCompanyName TEXT,
    DeliveryAddress TEXT,
    DeliveryCity TEXT,
    DeliveryPostalCode TEXT,
    DeliveryCountry TEXT,
    DeliveryCountryID INTEGER,
    IsDefaultAddress INTEGER NOT NULL DEFAULT 0
);

-- Users waiting to be imported (Users.importUsers); UserID is set once imported.
CREATE TABLE UsersImport (
    UsersImportID INTEGER PRIMARY KEY,
    Email TEXT NOT NULL,
    Name TEXT,
    CompanyName TEXT,
    Password TEXT,
    UserID INTEGER REFERENCES Users (UserID)
);

CREATE TABLE Emails (
    EmailID INTEGER PRIMARY KEY,
    ReceiverEmail TEXT,
    CCEmail TEXT,
    Subject TEXT,
    Body TEXT,
    SenderName TEXT,
    EmailType TEXT,
    IsSuccess TEXT,
    Exception TEXT,
    CreatedDate TEXT NOT NULL DEFAULT (datetime('now')),
    OpenedDate TEXT,
    OpenedByRole TEXT
);

CREATE TABLE SMSTemplates (
    LanguageCode TEXT NOT NULL,
    TemplateName TEXT NOT NULL,
    TemplateContent TEXT NOT NULL,
    TemplateId TEXT,
    PRIMARY KEY (LanguageCode, TemplateName)
);
INSERT INTO SMSTemplates VALUES
    ('en', 'OTPVerification', 'Your one-time password for {CompanyName} ({Domain}) is {OTP}.', 'OTP'),
    ('en', 'KYCverification', 'Please complete your KYC verification with {Clinic/Organization}.', 'KYC'),
    ('en', 'WelcomeEmail', 'Welcome to {Clinic/Organization}: your account is approved.', 'WELCOME');

-- Reward campaigns of the shops (CreatedBy: the shop's CustomerID): their users, with the reward points each has there,
-- and their products (mapped by UserID; an excluded product stays mapped but is left out).
CREATE TABLE Campaigns (
    CampaignID INTEGER PRIMARY KEY,
    CampaignName TEXT NOT NULL,
    StartDate DATETIME,
    EndDate DATETIME,
    CreatedBy INTEGER NOT NULL REFERENCES Customers (CustomerID),
    CreatedDate TEXT NOT NULL DEFAULT (datetime('now'))
);

CREATE TABLE CampaignUsers (
    CampaignID INTEGER NOT NULL REFERENCES Campaigns (CampaignID),
    UserID INTEGER NOT NULL REFERENCES Users (UserID),
    RewardPoints NUMERIC NOT NULL DEFAULT 0,
    PRIMARY KEY (CampaignID, UserID)
);

ALTER TABLE CampaignProducts ADD COLUMN UserID INTEGER REFERENCES Users (UserID);
ALTER TABLE CampaignProducts ADD COLUMN IsExcluded INTEGER NOT NULL DEFAULT 0;

-- How many campaigns ("Create Campaign") and billboard ads ("Billboard") a plan allows; no row: any number.
CREATE TABLE SubscriptionLimits (
    SubscriptionID INTEGER NOT NULL REFERENCES Subscriptions (SubscriptionID),
    Feature TEXT NOT NULL,
    MaxCount INTEGER NOT NULL,
    PRIMARY KEY (SubscriptionID, Feature)
);
INSERT INTO SubscriptionLimits VALUES (1, 'Create Campaign', 1), (1, 'Billboard', 3);

CREATE TABLE PriceRanges (
    PriceRangeID INTEGER PRIMARY KEY,
    Name TEXT NOT NULL,
    MinPrice NUMERIC NOT NULL,
    MaxPrice NUMERIC
);
INSERT INTO PriceRanges VALUES (1, 'Up to 500', 0, 500), (2, '500 to 1000', 500, 1000), (3, '1000 to 5000', 1000, 5000), (4, 'Above 5000', 5000, NULL);

CREATE TABLE LogoPrintTypes (
    LogoId INTEGER PRIMARY KEY,
    Type TEXT NOT NULL
);
INSERT INTO LogoPrintTypes VALUES (1, 'Print'), (2, 'Embroidery'), (3, 'Engraving');

CREATE TABLE TargetAudiences (
    Id INTEGER PRIMARY KEY,
    CustomerType TEXT NOT NULL
);
INSERT INTO TargetAudiences VALUES (1, 'All customers'), (2, 'New customers'), (3, 'Returning customers');

CREATE TABLE Banners (
    BannerID INTEGER PRIMARY KEY,
    CustomerID INTEGER NOT NULL REFERENCES Customers (CustomerID),
    BannerName TEXT,
    ProductID INTEGER REFERENCES Products (ProductID),
    LogoPrintTypeID INTEGER REFERENCES LogoPrintTypes (LogoId),
    TargetAudienceID INTEGER REFERENCES TargetAudiences (Id),
    ImageName TEXT,
    CreatedDate TEXT NOT NULL DEFAULT (datetime('now'))
);

-- A shop's billboard ads (of a campaign of its child shop when CampaignID is set), shown in Position order (1, 2, ...).
CREATE TABLE BillboardAds (
    BillboardAdID INTEGER PRIMARY KEY,
    CustomerID INTEGER NOT NULL REFERENCES Customers (CustomerID),
    CampaignID INTEGER REFERENCES Campaigns (CampaignID),
    Title TEXT,
    ImageName TEXT,
    LinkURL TEXT,
    Position INTEGER NOT NULL
);

INSERT INTO SMSTemplates VALUES
    ('en', 'WelcomeSMS', 'Welcome to {Clinic/Organization}: your reward campaign is ready.', 'WELCOMESMS'),
    ('en', 'RewardPointsCredited', 'Reward points have been credited to you by {Clinic/Organization}.', 'REWARD');

-- The courier (Blue Dart) shipment of an order, as its waybill request needs it: consignee, return address, shipper
-- (the shop's courier account) and services, and one row per item.
CREATE TABLE BlueDartShipments (
    OrderID INTEGER PRIMARY KEY,
    ConsigneeName TEXT, ConsigneeAddress1 TEXT, ConsigneeAddress2 TEXT, ConsigneeAddress3 TEXT, ConsigneePincode TEXT,
    ConsigneeMobile TEXT, ConsigneeEmailID TEXT,
    ReturnContact TEXT, ReturnAddress1 TEXT, ReturnAddress2 TEXT, ReturnAddress3 TEXT, ReturnPincode TEXT, ReturnMobile TEXT,
    ReturnEmailID TEXT,
    CustomerCode TEXT, CustomerName TEXT, CustomerAddress1 TEXT, CustomerAddress2 TEXT, CustomerAddress3 TEXT,
    CustomerPincode TEXT, CustomerMobile TEXT, CustomerEmailID TEXT, OriginArea TEXT, Sender TEXT, VendorCode TEXT,
    IsToPayCustomer INTEGER NOT NULL DEFAULT 0,
    ProductCode TEXT NOT NULL DEFAULT 'A', SubProductCode TEXT, ProductType INTEGER NOT NULL DEFAULT 1,
    SubProduct3 TEXT, SubProduct4 TEXT, CreditReferenceNo TEXT,
    CommodityDetail1 TEXT, CommodityDetail2 TEXT, CommodityDetail3 TEXT,
    PickupDate TEXT, PickupTime TEXT,
    ActualWeight REAL NOT NULL DEFAULT 0, Weight REAL NOT NULL DEFAULT 0, Breadth REAL NOT NULL DEFAULT 0,
    Length INTEGER NOT NULL DEFAULT 0, Height INTEGER NOT NULL DEFAULT 0, Count INTEGER NOT NULL DEFAULT 1,
    PieceCount INTEGER NOT NULL DEFAULT 1, ItemCount INTEGER NOT NULL DEFAULT 1, noOfDCGiven REAL NOT NULL DEFAULT 0,
    CollectableAmount REAL NOT NULL DEFAULT 0, CessCharge REAL NOT NULL DEFAULT 0, FreightCharge REAL NOT NULL DEFAULT 0,
    InsuranceAmount REAL NOT NULL DEFAULT 0, InsurenceCharge REAL NOT NULL DEFAULT 0, ReverseCharge REAL NOT NULL DEFAULT 0,
    TotalCashPaytoCustomer REAL NOT NULL DEFAULT 0, Total_IGST_Paid REAL NOT NULL DEFAULT 0, Discount REAL NOT NULL DEFAULT 0,
    IGSTRate REAL NOT NULL DEFAULT 0, PerUnitRate REAL NOT NULL DEFAULT 0, PieceIGSTPercentage REAL NOT NULL DEFAULT 0,
    IsCargoShipment INTEGER NOT NULL DEFAULT 0, IsCommercialShipment INTEGER NOT NULL DEFAULT 0,
    IsDedicatedDeliveryNetwork INTEGER NOT NULL DEFAULT 0, IsDutyTaxPaidByShipper INTEGER NOT NULL DEFAULT 0,
    IsEcomUser INTEGER NOT NULL DEFAULT 0, IsForcePickup INTEGER NOT NULL DEFAULT 0, IsIntlEcomCSBUser INTEGER NOT NULL DEFAULT 0,
    IsPartialPickup INTEGER NOT NULL DEFAULT 0, IsReversePickup INTEGER NOT NULL DEFAULT 0, NFEIFlag INTEGER NOT NULL DEFAULT 0,
    PDFOutputNotRequired INTEGER NOT NULL DEFAULT 0, RegisterPickup INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE BlueDartShipmentItems (
    OrderID INTEGER NOT NULL REFERENCES BlueDartShipments (OrderID),
    ItemID TEXT, ItemName TEXT, SKUNumber TEXT, HSCode TEXT, InvoiceNumber TEXT, ProductDesc1 TEXT, ProductDesc2 TEXT,
    SubProduct1 TEXT, SubProduct2 TEXT, SellerName TEXT, SellerGSTNNumber TEXT, PlaceofSupply TEXT, ReturnReason TEXT,
    countryOfOrigin TEXT, docType TEXT, supplyType TEXT, subSupplyType INTEGER NOT NULL DEFAULT 1,
    Itemquantity INTEGER NOT NULL DEFAULT 1, ItemValue REAL NOT NULL DEFAULT 0, TaxableAmount REAL NOT NULL DEFAULT 0,
    TotalValue REAL NOT NULL DEFAULT 0, DeclaredValue REAL NOT NULL DEFAULT 0, CGSTAmount REAL NOT NULL DEFAULT 0,
    SGSTAmount REAL NOT NULL DEFAULT 0, IGSTAmount REAL NOT NULL DEFAULT 0, cessAmount REAL NOT NULL DEFAULT 0
);

-- The waybills that the courier generated: its AWB number, its whole answer and where its printable bill was kept.
CREATE TABLE BlueDartWayBills (
    WayBillID INTEGER PRIMARY KEY,
    AWBNo TEXT,
    IsError INTEGER NOT NULL DEFAULT 0,
    Response TEXT,
    BillPath TEXT,
    CreatedDate TEXT NOT NULL DEFAULT (datetime('now'))
);

-- Orders and their reports. A product's cost price (for the profit), VAT and minimum production quantity (MPQ); a
-- currency's rate to EUR.
ALTER TABLE Products ADD COLUMN CostPrice NUMERIC;
ALTER TABLE Products ADD COLUMN VATPercentage NUMERIC NOT NULL DEFAULT 0;
ALTER TABLE Products ADD COLUMN MinimumProductionOrder INTEGER;
ALTER TABLE Currencies ADD COLUMN EURRate NUMERIC;

-- What a user may spend in a campaign (Budget) and what is left of it (Balance).
CREATE TABLE UserBudgets (
    UserBudgetID INTEGER PRIMARY KEY,
    UserID INTEGER NOT NULL REFERENCES Users (UserID),
    CampaignID INTEGER REFERENCES Campaigns (CampaignID),
    Budget NUMERIC NOT NULL,
    Balance NUMERIC NOT NULL,
    IsActive INTEGER NOT NULL DEFAULT 1,
    CreatedDate DATETIME NOT NULL DEFAULT (datetime('now'))
);

CREATE TABLE PaymentTypes (
    PaymentTypeID INTEGER PRIMARY KEY,
    Name TEXT NOT NULL
);
INSERT INTO PaymentTypes VALUES (1, 'Card'), (2, 'Invoice'), (3, 'Budget'), (4, 'Payment in advance');

-- A user's shopping cart; UnitPrice, when set, replaces the product's price.
CREATE TABLE ShoppingCartItems (
    ShoppingCartItemID INTEGER PRIMARY KEY,
    UserID INTEGER NOT NULL REFERENCES Users (UserID),
    ProductID INTEGER NOT NULL REFERENCES Products (ProductID),
    Quantity INTEGER NOT NULL,
    UnitPrice NUMERIC,
    Comment TEXT,
    DeliveryDate DATETIME,
    isSampleOrderItem INTEGER NOT NULL DEFAULT 0,
    DisablePriceDropNotification INTEGER NOT NULL DEFAULT 0
);

-- OrderStatusID: 1 placed, 2 cancelled, 3 authorized. The order item keeps the product's price (BasePrice), cost price
-- and VAT as they were when the order was placed, and the price paid (UnitPrice).
CREATE TABLE Orders (
    OrderID INTEGER PRIMARY KEY,
    CustomerID INTEGER REFERENCES Customers (CustomerID),
    UserID INTEGER REFERENCES Users (UserID),
    OrderStatusID INTEGER NOT NULL DEFAULT 1,
    PaymentTypeID INTEGER NOT NULL REFERENCES PaymentTypes (PaymentTypeID),
    UserActiveBudgetID INTEGER REFERENCES UserBudgets (UserBudgetID),
    CurrencyID INTEGER REFERENCES Currencies (CurrencyID),
    Email TEXT,
    DeliveryCompanyName TEXT,
    DeliveryAddress TEXT,
    DeliveryCity TEXT,
    DeliveryPostalCode TEXT,
    DeliveryCountry TEXT,
    Comment TEXT,
    isInternalOrder INTEGER NOT NULL DEFAULT 0,
    DeliveryStatus TEXT NOT NULL DEFAULT 'Pending',
    OrderDate DATETIME NOT NULL DEFAULT (datetime('now')),
    AuthorizedDate DATETIME
);

CREATE TABLE OrderItems (
    OrderItemID INTEGER PRIMARY KEY,
    OrderID INTEGER NOT NULL REFERENCES Orders (OrderID),
    ProductID INTEGER NOT NULL REFERENCES Products (ProductID),
    ShoppingCartItemID INTEGER,
    Quantity INTEGER NOT NULL,
    UnitPrice NUMERIC NOT NULL,
    BasePrice NUMERIC,
    CostPrice NUMERIC,
    VATPercentage NUMERIC NOT NULL DEFAULT 0,
    Comment TEXT,
    DeliveryDate DATETIME,
    isSampleOrderItem INTEGER NOT NULL DEFAULT 0,
    DisablePriceDropNotification INTEGER NOT NULL DEFAULT 0,
    MPQReached INTEGER NOT NULL DEFAULT 0,
    PriceDropNotified INTEGER NOT NULL DEFAULT 0
);

-- The payments of orders (an e-payment's transaction, or the budget, invoice or advance payment of an authorized order).
CREATE TABLE OrderPayments (
    OrderPaymentID INTEGER PRIMARY KEY,
    OrderID INTEGER NOT NULL REFERENCES Orders (OrderID),
    PaymentTypeID INTEGER NOT NULL REFERENCES PaymentTypes (PaymentTypeID),
    TransactionID TEXT,
    Amount NUMERIC NOT NULL,
    PaymentDate DATETIME NOT NULL DEFAULT (datetime('now'))
);

-- The documents of orders (InvoiceType e.g. ORDER_CONFIRMATION, PROFORMA_INVOICE), kept as files under Invoices/.
CREATE TABLE Invoices (
    InvoiceID INTEGER PRIMARY KEY,
    OrderID INTEGER NOT NULL REFERENCES Orders (OrderID),
    InvoiceType TEXT NOT NULL,
    FileName TEXT NOT NULL,
    AmountWithVAT NUMERIC NOT NULL,
    CreatedDate DATETIME NOT NULL DEFAULT (datetime('now'))
);

-- The order files sent to fulfilment.
CREATE TABLE FulfilmentUploads (
    FulfilmentUploadID INTEGER PRIMARY KEY,
    CompanyName TEXT,
    UserName TEXT,
    UserID INTEGER,
    FileName TEXT NOT NULL,
    FilePath TEXT NOT NULL,
    UploadedDate DATETIME NOT NULL DEFAULT (datetime('now'))
);

-- Payments: what the shops' orders cost, by the reference that the payment pages and PaymentExt carry
-- (OrderIdBralaLin or OrderIdRewardKart), with the discount of the order's promo code; each step of their payments
-- (F_Code i in transit, t paid, f failed); the wallet top-up plans. Amounts in whole rupees.
CREATE TABLE PaymentOrders (
    OrderReference TEXT PRIMARY KEY,
    Amount INTEGER NOT NULL,
    PromoDiscount INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE PaymentInfo (
    PaymentInfoID INTEGER PRIMARY KEY,
    OrderReference TEXT,
    Amt NUMERIC,
    Surcharge NUMERIC,
    Ttype TEXT,
    Clientcode TEXT,
    mmp_Transaction TEXT,
    F_Code TEXT,
    BankName TEXT,
    BankTxnId TEXT,
    Txnid TEXT,
    AtomTxnId TEXT,
    AuthStatus TEXT,
    TransactionStatus TEXT,
    TransactionMode TEXT,
    TransactionMessage TEXT,
    Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE WalletTopUps (
    WalletID INTEGER PRIMARY KEY,
    Name TEXT NOT NULL,
    Price INTEGER NOT NULL
);

-- Customers and bulk creation: the shops' statuses and other details (Settings: what the columns do not hold, as
-- JSON), their suppliers, reward points, orders as the daily e-mails and the MIS report read them,
-- people to greet, and the details of products uploaded in bulk.
ALTER TABLE Customers ADD COLUMN Name TEXT;
ALTER TABLE Customers ADD COLUMN DefaultLanguageID INTEGER;
ALTER TABLE Customers ADD COLUMN SupplierID INTEGER;
ALTER TABLE Customers ADD COLUMN IsOpenBook INTEGER NOT NULL DEFAULT 0;
ALTER TABLE Customers ADD COLUMN isWebShopActive INTEGER NOT NULL DEFAULT 0;
ALTER TABLE Customers ADD COLUMN IsWebshopDropdown INTEGER NOT NULL DEFAULT 0;
ALTER TABLE Customers ADD COLUMN IsMaintenance INTEGER NOT NULL DEFAULT 0;
ALTER TABLE Customers ADD COLUMN IsDeleted INTEGER NOT NULL DEFAULT 0;
ALTER TABLE Customers ADD COLUMN Settings TEXT;
ALTER TABLE Users ADD COLUMN LastActivityDate TEXT;
ALTER TABLE Users ADD COLUMN InactiveMailDate TEXT;
INSERT INTO Roles VALUES (5, 'Webshop_Admin', 'Web shop admin');

-- The first administrator of each shop.
CREATE VIEW ShopAdmins AS
SELECT u.CustomerID, u.UserID, u.Name AS AdminName, u.Email AS AdminEmail FROM Users u
WHERE u.UserID = (SELECT min(a.UserID) FROM Users a JOIN Roles r ON r.RoleID = a.RoleID
                  WHERE a.CustomerID = u.CustomerID AND a.IsDeleted = 0 AND r.RoleCode IN ('admin', 'Webshop_Admin'));

CREATE TABLE Suppliers (
    SupplierID INTEGER PRIMARY KEY,
    Name TEXT NOT NULL
);

CREATE TABLE CustomerSuppliers (
    CustomerID INTEGER NOT NULL REFERENCES Customers (CustomerID),
    SupplierID INTEGER NOT NULL,
    PRIMARY KEY (CustomerID, SupplierID)
);

-- Reward points credited to a user (Points > 0, for a campaign) or spent on an order (Points < 0).
CREATE TABLE RewardPointsHistory (
    RewardID INTEGER PRIMARY KEY,
    UserID INTEGER NOT NULL REFERENCES Users (UserID),
    CampaignID INTEGER,
    OrderID INTEGER,
    Points NUMERIC NOT NULL,
    CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The orders' delivery (DeliveryStatus Pending, Shipped once all goods have a waybill, Delivered): when it was
-- delivered, and of each item whether it is goods, its waybill and when the user was told of it.
ALTER TABLE Orders ADD COLUMN DeliveredDate DATETIME;
ALTER TABLE OrderItems ADD COLUMN IsPhysical INTEGER NOT NULL DEFAULT 1;
ALTER TABLE OrderItems ADD COLUMN AwbNo TEXT;
ALTER TABLE OrderItems ADD COLUMN StatusMailDate DATETIME;

-- People to greet with reward points on one of their days (dates as yyyy-MM-dd).
CREATE TABLE UserGreetings (
    UserGreetingID INTEGER PRIMARY KEY,
    CustomerID INTEGER REFERENCES Customers (CustomerID),
    CampaignId INTEGER,
    FirstName TEXT,
    LastName TEXT,
    Email TEXT,
    PhoneNumber TEXT,
    UserMailCCList TEXT,
    RewardPoints NUMERIC,
    CompanyName TEXT,
    UserDOB TEXT,
    UserAnniversaryDate TEXT,
    UserCompanyCreationDate TEXT,
    UserCompanyJoiningDate TEXT,
    UserGreetingType TEXT
);

ALTER TABLE Products ADD COLUMN CreatedByCustomerID INTEGER;
ALTER TABLE Products ADD COLUMN CreatedByUserID INTEGER;
ALTER TABLE Products ADD COLUMN CurrencyID INTEGER;
ALTER TABLE Products ADD COLUMN ProductUnitID INTEGER;
ALTER TABLE Products ADD COLUMN HSCode TEXT;
ALTER TABLE Products ADD COLUMN CountryOfOrigin TEXT;
ALTER TABLE Products ADD COLUMN MRP NUMERIC;
ALTER TABLE Products ADD COLUMN ShippingPrice NUMERIC;

CREATE TABLE ProductPrices (
    ProductID INTEGER NOT NULL REFERENCES Products (ProductID),
    MinimumQuantity INTEGER NOT NULL,
    MaximumQuantity INTEGER NOT NULL,
    Price NUMERIC NOT NULL,
    IsFixedPrice INTEGER NOT NULL DEFAULT 0
);

INSERT INTO SMSTemplates VALUES
    ('en', 'ChildShopRequest', 'Your shop request with {Clinic/Organization} has been received.', 'CHILDSHOP');
