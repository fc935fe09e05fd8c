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

CREATE TABLE Languages (
    LanguageID INTEGER PRIMARY KEY,
    LanguageCode TEXT NOT NULL
);
INSERT INTO Languages VALUES (1, 'en'), (2, 'dk');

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
