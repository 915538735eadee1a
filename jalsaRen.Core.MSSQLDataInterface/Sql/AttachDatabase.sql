-- Attaches the files of a cache database left in the instance's data folder (MSSQLItemStore.CreateDatabase).
CREATE DATABASE [$DATABASENAME$]
	ON (FILENAME = N'$DATA_FILE_PATH$'), (FILENAME = N'$LOG_FILE_PATH$')
	FOR ATTACH
