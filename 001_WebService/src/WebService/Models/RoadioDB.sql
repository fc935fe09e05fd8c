-- The road reports' database (RoadioDB: the tables of RoadioDBModel.ssdl), in SQLite's words for the SQL
-- Server stand-in (stubs/TdsServer), which applies this file when its database file does not exist yet.
CREATE TABLE Users (
    U_Id INTEGER PRIMARY KEY AUTOINCREMENT,
    U_Contact NVARCHAR(15) NOT NULL UNIQUE,
    U_Name NVARCHAR(50),
    U_Email NVARCHAR(50)
);

CREATE TABLE Reports (
    R_Id INTEGER PRIMARY KEY AUTOINCREMENT,
    R_type NVARCHAR(50),
    R_lat FLOAT NOT NULL,
    R_long FLOAT NOT NULL,
    R_time INT NOT NULL,
    R_date NVARCHAR(20),
    pic_name NVARCHAR(200),
    U_contact NVARCHAR(15) REFERENCES Users (U_Contact),
    verify_status NVARCHAR(20)
);

CREATE TABLE Routes (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Source_latitude FLOAT NOT NULL,
    Source_longitude FLOAT NOT NULL,
    Des_latitude FLOAT NOT NULL,
    Des_longitude FLOAT NOT NULL,
    U_contact NVARCHAR(15) REFERENCES Users (U_Contact)
);
