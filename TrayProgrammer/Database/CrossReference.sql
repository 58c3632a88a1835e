-- The cross-reference source Super User > Cross Reference imports (UCCrossRefImport): one row
-- per catalogue model; the import writes back Rejected and Exceptions.
CREATE TABLE ObbevexCrossReference (
	Model_Number VARCHAR(50) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Brand VARCHAR(50) COLLATE NOCASE,
	Voltage_Type VARCHAR(50) COLLATE NOCASE,
	DC_Operating_Voltage VARCHAR(50) COLLATE NOCASE,
	AC_Operating_Voltage VARCHAR(50) COLLATE NOCASE,
	AC_Voltage_Frequency VARCHAR(50) COLLATE NOCASE,
	Operating_Mode VARCHAR(50) COLLATE NOCASE,
	Output_Type VARCHAR(50) COLLATE NOCASE,
	Sensing_Range VARCHAR(50) COLLATE NOCASE,
	Diameter VARCHAR(50) COLLATE NOCASE,
	Shielding VARCHAR(50) COLLATE NOCASE,
	Housing_Style VARCHAR(50) COLLATE NOCASE,
	[_Length - Overall] DECIMAL(10,2),
	[_Length - Thread] DECIMAL(10,2),
	[_Length - Cap] DECIMAL(10,2),
	[_Length - Barrel] DECIMAL(10,2),
	[_Material - Housing] VARCHAR(50) COLLATE NOCASE,
	[_Material - Face] VARCHAR(50) COLLATE NOCASE,
	[_Material - Cable Jacket] VARCHAR(50) COLLATE NOCASE,
	Sensor_Connection VARCHAR(50) COLLATE NOCASE,
	Notes MEMO,
	Rejected BIT NOT NULL ON CONFLICT REPLACE DEFAULT 0,
	Exceptions BIT NOT NULL ON CONFLICT REPLACE DEFAULT 0
);
