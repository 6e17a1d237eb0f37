-- Tables of ApplicationContext, as EF6 names them; foreign keys hold when the connection has Foreign Keys=True.
CREATE TABLE Cities (Id INTEGER PRIMARY KEY AUTOINCREMENT, CityName TEXT);
CREATE TABLE ShiftValues (Id INTEGER PRIMARY KEY AUTOINCREMENT, ShiftNumber TEXT, ShiftVal REAL NOT NULL);
CREATE TABLE Users (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    CityId INTEGER NOT NULL REFERENCES Cities (Id),
    Email TEXT,
    PhoneNumber INTEGER NOT NULL,
    UserName TEXT,
    Surname TEXT);
CREATE TABLE Shifts (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Date DATETIME NOT NULL,
    ShiftValId INTEGER NOT NULL REFERENCES ShiftValues (Id),
    CityId INTEGER NOT NULL REFERENCES Cities (Id),
    UserId INTEGER NOT NULL REFERENCES Users (Id),
    User1Id INTEGER NOT NULL REFERENCES Users (Id),
    User2Id INTEGER NOT NULL REFERENCES Users (Id),
    User3Id INTEGER NOT NULL REFERENCES Users (Id),
    AccountBalance REAL NOT NULL);
CREATE TABLE DayValues (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Monday REAL NOT NULL,
    Tuesday REAL NOT NULL,
    Wednesday REAL NOT NULL,
    Thursday REAL NOT NULL,
    Friday REAL NOT NULL,
    Saturday REAL NOT NULL,
    Sunday REAL NOT NULL);
