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
