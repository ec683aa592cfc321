-- Synonyms for the tables the code reaches through another database's connection (run after all
-- tables exist).
-- TRANDB1 / TRANINDB1: the masters that BMTTranDBDataContext maps are read there (code-master check,
-- purpose list, R117) and システム管理Ｍ is updated there; they are the MSTDB tables, so the flags
-- written through a TRAN connection are the ones read back through MSTDB.
-- WKDB / WKINDB: the department import writes 部課情報Ｆ, 部課情報リンクＦ and 部課回線情報リンクＦ with
-- unqualified names through the work connection, and the procedures of 06_procedures.sql read and
-- write the TRAN tables by plain names; each work database points at the TRAN database of its own
-- set (WKDB -> TRANDB1, WKINDB -> TRANINDB1) and at MSTDB for the masters.

USE [TRANDB1]
GO
CREATE SYNONYM NEBLT.[システム管理Ｍ] FOR [MSTDB].[NEBLT].[システム管理Ｍ]
CREATE SYNONYM NEBLT.[利用用途Ｍ] FOR [MSTDB].[NEBLT].[利用用途Ｍ]
CREATE SYNONYM NEBLT.[ダイヤルイン税区分コードＭ] FOR [MSTDB].[NEBLT].[ダイヤルイン税区分コードＭ]
CREATE SYNONYM NEBLT.[ドコモテーブルＭ] FOR [MSTDB].[NEBLT].[ドコモテーブルＭ]
CREATE SYNONYM NEBLT.[各種コードＭ] FOR [MSTDB].[NEBLT].[各種コードＭ]
CREATE SYNONYM NEBLT.[請求小分類名称Ｍ] FOR [MSTDB].[NEBLT].[請求小分類名称Ｍ]
CREATE SYNONYM NEBLT.[請求内訳分類コードＭ] FOR [MSTDB].[NEBLT].[請求内訳分類コードＭ]
CREATE SYNONYM NEBLT.[請求内訳分類外部情報Ｄ] FOR [MSTDB].[NEBLT].[請求内訳分類外部情報Ｄ]
CREATE SYNONYM NEBLT.[請求分類対コード表Ｍ] FOR [MSTDB].[NEBLT].[請求分類対コード表Ｍ]
CREATE SYNONYM NEBLT.[請求分類対マッピングＭ] FOR [MSTDB].[NEBLT].[請求分類対マッピングＭ]
CREATE SYNONYM NEBLT.[請求分類名称Ｍ] FOR [MSTDB].[NEBLT].[請求分類名称Ｍ]
CREATE SYNONYM NEBLT.[内訳コード１Ｍ] FOR [MSTDB].[NEBLT].[内訳コード１Ｍ]
CREATE SYNONYM NEBLT.[内訳コード２Ｍ] FOR [MSTDB].[NEBLT].[内訳コード２Ｍ]
CREATE SYNONYM NEBLT.[部課コード採番Ｍ] FOR [MSTDB].[NEBLT].[部課コード採番Ｍ]
CREATE SYNONYM NEBLT.[利用会社コードＭ] FOR [MSTDB].[NEBLT].[利用会社コードＭ]
GO

USE [TRANINDB1]
GO
CREATE SYNONYM NEBLT.[システム管理Ｍ] FOR [MSTDB].[NEBLT].[システム管理Ｍ]
CREATE SYNONYM NEBLT.[利用用途Ｍ] FOR [MSTDB].[NEBLT].[利用用途Ｍ]
CREATE SYNONYM NEBLT.[ダイヤルイン税区分コードＭ] FOR [MSTDB].[NEBLT].[ダイヤルイン税区分コードＭ]
CREATE SYNONYM NEBLT.[ドコモテーブルＭ] FOR [MSTDB].[NEBLT].[ドコモテーブルＭ]
CREATE SYNONYM NEBLT.[各種コードＭ] FOR [MSTDB].[NEBLT].[各種コードＭ]
CREATE SYNONYM NEBLT.[請求小分類名称Ｍ] FOR [MSTDB].[NEBLT].[請求小分類名称Ｍ]
CREATE SYNONYM NEBLT.[請求内訳分類コードＭ] FOR [MSTDB].[NEBLT].[請求内訳分類コードＭ]
CREATE SYNONYM NEBLT.[請求内訳分類外部情報Ｄ] FOR [MSTDB].[NEBLT].[請求内訳分類外部情報Ｄ]
CREATE SYNONYM NEBLT.[請求分類対コード表Ｍ] FOR [MSTDB].[NEBLT].[請求分類対コード表Ｍ]
CREATE SYNONYM NEBLT.[請求分類対マッピングＭ] FOR [MSTDB].[NEBLT].[請求分類対マッピングＭ]
CREATE SYNONYM NEBLT.[請求分類名称Ｍ] FOR [MSTDB].[NEBLT].[請求分類名称Ｍ]
CREATE SYNONYM NEBLT.[内訳コード１Ｍ] FOR [MSTDB].[NEBLT].[内訳コード１Ｍ]
CREATE SYNONYM NEBLT.[内訳コード２Ｍ] FOR [MSTDB].[NEBLT].[内訳コード２Ｍ]
CREATE SYNONYM NEBLT.[部課コード採番Ｍ] FOR [MSTDB].[NEBLT].[部課コード採番Ｍ]
CREATE SYNONYM NEBLT.[利用会社コードＭ] FOR [MSTDB].[NEBLT].[利用会社コードＭ]
GO

USE [WKDB]
GO
CREATE SYNONYM NEBLT.[部課情報Ｆ] FOR [TRANDB1].[NEBLT].[部課情報Ｆ]
CREATE SYNONYM NEBLT.[部課情報リンクＦ] FOR [TRANDB1].[NEBLT].[部課情報リンクＦ]
CREATE SYNONYM NEBLT.[部課回線情報リンクＦ] FOR [TRANDB1].[NEBLT].[部課回線情報リンクＦ]
CREATE SYNONYM NEBLT.[取込管理Ｄ] FOR [TRANDB1].[NEBLT].[取込管理Ｄ]
CREATE SYNONYM NEBLT.[利用料金内訳Ｆ] FOR [TRANDB1].[NEBLT].[利用料金内訳Ｆ]
CREATE SYNONYM NEBLT.[会社別利用料金Ｆ] FOR [TRANDB1].[NEBLT].[会社別利用料金Ｆ]
CREATE SYNONYM NEBLT.[請求分類対マッピングＭ] FOR [MSTDB].[NEBLT].[請求分類対マッピングＭ]
CREATE SYNONYM NEBLT.[請求分類名称Ｍ] FOR [MSTDB].[NEBLT].[請求分類名称Ｍ]
GO

USE [WKINDB]
GO
CREATE SYNONYM NEBLT.[部課情報Ｆ] FOR [TRANINDB1].[NEBLT].[部課情報Ｆ]
CREATE SYNONYM NEBLT.[部課情報リンクＦ] FOR [TRANINDB1].[NEBLT].[部課情報リンクＦ]
CREATE SYNONYM NEBLT.[部課回線情報リンクＦ] FOR [TRANINDB1].[NEBLT].[部課回線情報リンクＦ]
CREATE SYNONYM NEBLT.[取込管理Ｄ] FOR [TRANINDB1].[NEBLT].[取込管理Ｄ]
CREATE SYNONYM NEBLT.[利用料金内訳Ｆ] FOR [TRANINDB1].[NEBLT].[利用料金内訳Ｆ]
CREATE SYNONYM NEBLT.[会社別利用料金Ｆ] FOR [TRANINDB1].[NEBLT].[会社別利用料金Ｆ]
CREATE SYNONYM NEBLT.[請求分類対マッピングＭ] FOR [MSTDB].[NEBLT].[請求分類対マッピングＭ]
CREATE SYNONYM NEBLT.[請求分類名称Ｍ] FOR [MSTDB].[NEBLT].[請求分類名称Ｍ]
GO
