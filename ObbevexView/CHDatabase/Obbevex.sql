-- Schema of Obbevex.sdf, ObbevexView's database, as the program's SQL uses it.
-- When the file is missing, CHDatabase.Database.CreateDatabase makes it beside the program from
-- this script, one statement per command: statements end with a semicolon, comments have none.
CREATE TABLE TBL_Configuration (
	ConfigName nvarchar(50) NOT NULL PRIMARY KEY,
	ConfigValue nvarchar(255)
);
CREATE TABLE TBL_SensorConfigurations (
	ConfigurationName nvarchar(100) NOT NULL PRIMARY KEY,
	PickListName nvarchar(100) DEFAULT '',
	DateSaved datetime,
	SystemRecord bit DEFAULT 0,
	Author nvarchar(100),
	EEprom_Data image,
	VoltType nvarchar(20),
	SensorSerialNumber int DEFAULT 0,
	ProgrammedBy nvarchar(50),
	CloneWarningNote nvarchar(255),
	UserComment1 nvarchar(128),
	UserComment2 nvarchar(128),
	UserComment3 nvarchar(128),
	UserLong1 int,
	UserLong2 int,
	UserLong3 int
);
