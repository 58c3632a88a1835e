-- TrayProgrammer.mdb: the tables and columns the program's SQL and typed DataSets use.
-- The OleDb stand-in makes the database from this file (shipped next to TrayProgrammer.exe)
-- when the file DBPath names is missing. As in Access, text compares ignore case and a
-- Yes/No column given no value holds No.

-- settings kept in the database: Author, RegisteredVersion, SupervisorPassword,
-- the clone serial-number counter, ...
CREATE TABLE TBL_Configuration (
	ConfigName VARCHAR(50) COLLATE NOCASE NOT NULL PRIMARY KEY,
	ConfigValue VARCHAR(50) COLLATE NOCASE
);
-- the clone serial-number counter starts where UCClone's setter starts it
INSERT INTO TBL_Configuration (ConfigName, ConfigValue) VALUES ('SensorSerialNumber', '1000');

-- stored sensor configurations; PickListName names the custom sensor list a row belongs to
CREATE TABLE TBL_SensorConfigurations (
	EEprom_Data OLEOBJECT,
	CloneWarningNote VARCHAR(250) COLLATE NOCASE,
	ConfigurationName VARCHAR(50) COLLATE NOCASE NOT NULL PRIMARY KEY,
	DateSaved DATETIME,
	SystemRecord BIT NOT NULL ON CONFLICT REPLACE DEFAULT 0,
	SensorSerialNumber INTEGER,
	UserComment1 VARCHAR(50) COLLATE NOCASE,
	UserComment2 VARCHAR(50) COLLATE NOCASE,
	UserComment3 VARCHAR(50) COLLATE NOCASE,
	UserLong1 INTEGER,
	UserLong2 INTEGER,
	UserLong3 INTEGER,
	VoltType VARCHAR(50) COLLATE NOCASE,
	SensorPackageSize VARCHAR(50) COLLATE NOCASE,
	SensorPackageMaterials VARCHAR(50) COLLATE NOCASE,
	ProgrammedBy VARCHAR(50) COLLATE NOCASE,
	PickListName VARCHAR(20) COLLATE NOCASE,
	LableText VARCHAR(50) COLLATE NOCASE,
	Author VARCHAR(50) COLLATE NOCASE
);
