-- The rows a new installation needs before the application starts.
-- システム管理Ｍ: exactly one row (the backup screens read it with Single(), and every UPDATE of it
-- has no WHERE). Normal mode (接続先DB = 0), no unsaved data, no backup file referenced.
-- 部課コード採番Ｍ: the department-code counter (GetNewDepartmentCode adds 1 to 最新部課コード and
-- returns string.Empty without a row). Codes 0000000000000000 (全回線情報) and 0000000000000001
-- (未所属) are fixed, so the first new department gets 0000000000000002.

USE [MSTDB]
GO
INSERT INTO NEBLT.[システム管理Ｍ] ([接続先DB], [データ更新フラグ], [参照ファイル名], [システム起動フラグ], [更新日時], [更新ユーザＩＤ], [更新業務ＩＤ], [更新カウンタ])
VALUES (0, 0, '', 0, NULL, NULL, NULL, 0)
INSERT INTO NEBLT.[部課コード採番Ｍ] ([最新部課コード], [更新日時], [更新ユーザＩＤ], [更新業務ＩＤ], [更新カウンタ])
VALUES (1, NULL, NULL, NULL, 0)
GO

-- The classification masters that the code-table update (DataImportDataAccess.5.cs to .7.cs) and the
-- import (ESPTTL) read. No file names a carrier's categories, so these are the plainest rows that
-- make the chain work:
-- 請求分類対コード表Ｍ: one category per code-table file that UpdateWith請求内訳分類コードＭ turns into
-- 請求内訳分類コードＭ rows. ファイル名 is the file's name in upper case (it is matched against
-- updatedFile.ToUpper()); テーブル名称 is the table that file fills and that rows with 除きフラグ 1 read:
-- 内訳コード１Ｍ (Utiwake.txt), 内訳コード２Ｍ (utiwake2.txt) or, for any other name, a table with a
-- 種目コード column, ドコモテーブルＭ (mb_shumoku.txt). Only 内訳コード２Ｍ is read by service; the code
-- names none for it, so it takes 00000002, the first service that Create_内訳コード２Ｍ_Entities writes an end row for.
-- 請求分類対マッピングＭ: every マッピングＮｏ that SetMapNo and CheckFileNameWithMapNo* give (1-17,
-- 19-23; 18 is only named in ranges). The code ties no map to a category except map 7, whose
-- CAS振分 rows UpdateWithCasFuriwakeInfo builds from 内訳コード１Ｍ codes, so every map takes category 1.
-- 請求分類名称Ｍ: the keys of the three categories. The names stay NULL: the 00000001 records of
-- UTIWAKE_BUNRUI.txt fill them, and IsExistAllReadySetting_請求分類名称Ｍ refuses an update that
-- leaves one empty.
INSERT INTO NEBLT.[請求分類対コード表Ｍ] ([請求分類], [ファイル名], [テーブル名称], [サービス区分コード])
VALUES (1, 'UTIWAKE.TXT', '内訳コード１Ｍ', NULL),
       (2, 'UTIWAKE2.TXT', '内訳コード２Ｍ', '00000002'),
       (3, 'MB_SHUMOKU.TXT', 'ドコモテーブルＭ', NULL)
INSERT INTO NEBLT.[請求分類対マッピングＭ] ([請求分類], [マッピングＮｏ])
VALUES (1, 1), (1, 2), (1, 3), (1, 4), (1, 5), (1, 6), (1, 7), (1, 8), (1, 9), (1, 10), (1, 11),
       (1, 12), (1, 13), (1, 14), (1, 15), (1, 16), (1, 17), (1, 19), (1, 20), (1, 21), (1, 22), (1, 23)
INSERT INTO NEBLT.[請求分類名称Ｍ] ([請求分類], [大分類名称], [中分類名称])
VALUES (1, NULL, NULL), (2, NULL, NULL), (3, NULL, NULL)
GO
