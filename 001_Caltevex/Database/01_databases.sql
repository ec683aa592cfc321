-- BMTool databases: run the scripts of this folder in name order, as a sysadmin login, on an empty
-- server.
--   01_databases.sql   the databases and their schema NEBLT
--   02_mstdb.sql       the master tables (MSTDB)
--   03_tran.sql        the transaction tables (TRANDB1/3 and their copies TRANINDB1/3, TRANOUTDB1/3)
--   04_work.sql        the work table (WKDB, WKINDB)
--   05_synonyms.sql    the synonyms to tables of other databases
--   06_procedures.sql  ESPTTL and NEBLT.ESPRTL_V2 (WKDB, WKINDB)
--   07_rows.sql        the rows a new installation needs (MSTDB)
--
-- SQL Server (Windows, from the repository root):
--   sqlcmd -S <server> -E -f 65001 -b -i 001_Caltevex\Database\01_databases.sql,001_Caltevex\Database\02_mstdb.sql,001_Caltevex\Database\03_tran.sql,001_Caltevex\Database\04_work.sql,001_Caltevex\Database\05_synonyms.sql,001_Caltevex\Database\06_procedures.sql,001_Caltevex\Database\07_rows.sql
-- The SQL Server stand-in on this machine (stubs/SqlServer, from the repository root):
--   dotnet stubs/SqlServer/bin/Release/net10.0/SqlServerStandIn.dll --script 001_Caltevex/Database/*.sql
--
-- The database names are the defaults of the *DBName settings; MSTDB is also written into the code.
-- The collation is a Japanese case- and width-insensitive one: the code's SQL spells some names with
-- half-width F / ID (部課情報F, 更新業務ID) and puts Japanese text into varchar columns.
-- The code's unqualified names must resolve in schema NEBLT: on SQL Server, give the application's
-- login a user in each database with DEFAULT_SCHEMA = NEBLT (the backup restore runs
-- ALTER USER NEBLT ..., so that user is named NEBLT). These scripts create no login.

CREATE DATABASE [MSTDB] COLLATE Japanese_CI_AS
GO
CREATE DATABASE [WKDB] COLLATE Japanese_CI_AS
GO
CREATE DATABASE [WKINDB] COLLATE Japanese_CI_AS
GO
CREATE DATABASE [TRANDB1] COLLATE Japanese_CI_AS
GO
CREATE DATABASE [TRANDB2] COLLATE Japanese_CI_AS
GO
CREATE DATABASE [TRANDB3] COLLATE Japanese_CI_AS
GO
CREATE DATABASE [TRANINDB1] COLLATE Japanese_CI_AS
GO
CREATE DATABASE [TRANINDB2] COLLATE Japanese_CI_AS
GO
CREATE DATABASE [TRANINDB3] COLLATE Japanese_CI_AS
GO
CREATE DATABASE [TRANOUTDB1] COLLATE Japanese_CI_AS
GO
CREATE DATABASE [TRANOUTDB2] COLLATE Japanese_CI_AS
GO
CREATE DATABASE [TRANOUTDB3] COLLATE Japanese_CI_AS
GO

USE [MSTDB]
GO
CREATE SCHEMA [NEBLT]
GO

USE [WKDB]
GO
CREATE SCHEMA [NEBLT]
GO

USE [WKINDB]
GO
CREATE SCHEMA [NEBLT]
GO

USE [TRANDB1]
GO
CREATE SCHEMA [NEBLT]
GO

USE [TRANDB2]
GO
CREATE SCHEMA [NEBLT]
GO

USE [TRANDB3]
GO
CREATE SCHEMA [NEBLT]
GO

USE [TRANINDB1]
GO
CREATE SCHEMA [NEBLT]
GO

USE [TRANINDB2]
GO
CREATE SCHEMA [NEBLT]
GO

USE [TRANINDB3]
GO
CREATE SCHEMA [NEBLT]
GO

USE [TRANOUTDB1]
GO
CREATE SCHEMA [NEBLT]
GO

USE [TRANOUTDB2]
GO
CREATE SCHEMA [NEBLT]
GO

USE [TRANOUTDB3]
GO
CREATE SCHEMA [NEBLT]
GO
