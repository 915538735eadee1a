-- Creates the local cache database (MSSQLItemStore.CreateDatabase, $DATABASENAME$ = the database name).
CREATE DATABASE [$DATABASENAME$]
