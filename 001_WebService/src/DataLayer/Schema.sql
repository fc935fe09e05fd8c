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

-- The shop of the smart-work portal's users (UsersController.GetRalvoVikToken).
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
