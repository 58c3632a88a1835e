-- ModelData.mdb: the configurations database of the earlier programming software, which
-- the main window offers to convert on the first start (MainForm.RunConversion, ucDatabase.RunConversion).
CREATE TABLE TBL_Configurations (
	Autokey INTEGER PRIMARY KEY AUTOINCREMENT,
	Configuration VARCHAR(50) COLLATE NOCASE,
	EEprom_String MEMO,
	VoltType VARCHAR(50) COLLATE NOCASE
);
