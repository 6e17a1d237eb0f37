CREATE TABLE Resources (NumberOfFile INT NOT NULL, NumberOfWeek INT NOT NULL, UserId INT NOT NULL);
