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
