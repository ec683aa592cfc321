-- The two procedures the code calls on the work connection, the same text in WKDB and WKINDB. Their
-- plain table names resolve in the procedure's own database, through the synonyms of
-- 05_synonyms.sql, so WKDB works on TRANDB1 and WKINDB on TRANINDB1.
--
-- ESPTTL: called as [ESPTTL] inside the import's transaction after the caller has filled
-- ファイル読込ワークＤ and created #変数ワークＤ with the rows @@CY_ST and @@更新業務ＩＤ. It registers every
-- imported file of the work table in 取込管理Ｄ (the key IsAllreadyExists and the month lists read),
-- stamped with @@更新業務ＩＤ, and leaves @@RTN_CD = 0 in #変数ワークＤ.
-- It turns NO record into charges: no file of the code states the carriers' record layouts, so the
-- records stay in ファイル読込ワークＤ (the caller empties it after the commit) and 利用料金内訳Ｆ,
-- 通話明細内訳Ｆnn, 割引額表示Ｆ, 番号明細Ｄ, 通話明細Ｄ, ホスト課金Ｄ, 明細按分Ｄ and 番明中間Ｄ get no rows from it.
-- Its one check: a file whose マッピングＮｏ belongs (請求分類対マッピングＭ) to a 請求分類 that
-- 請求分類名称Ｍ lacks is "master data missing": @@RTN_CD = 3 with the @@ERR_INF row the caller logs
-- (WVVAL = table name, WVINF1 = 請求分類), and no file is registered, so it can be imported again
-- once the code tables are updated.
--
-- NEBLT.ESPRTL_V2(@WK年月, @WK終了年月, @更新業務ＩＤ): called after the department tree or the line
-- assignments of the months @WK年月 .. @WK終了年月 (yyyyMM) changed. For those months it sets
-- 集計フラグ of every line link (1 when the line has charges in 利用料金内訳Ｆ that month, else 0) and
-- rebuilds the department totals in 会社別利用料金Ｆ that R116/R117 read (部課＿電話区分 = '1',
-- 電話番号 = department code): one row per department and month whose 請求項目毎金額 is the sum, over
-- the lines of the department and of the departments under it (階層コード１..５; every line for
-- 0000000000000000 全回線情報), of each line's amount as HomeMainDataAccess reads it: the rows with
-- 再掲表示 = '0', of them the parent rows (親子区分 = 0) with ダイヤルイン区分 = '0' when the line has
-- a parent row that month, else the child rows (親子区分 = 1). 請求会社, サービス and 請求項目 are ''
-- (利用料金内訳Ｆ holds no 小分類コード, so these rows carry none either). Everything it writes is
-- stamped with @更新業務ＩＤ.

USE [WKDB]
GO
CREATE PROCEDURE NEBLT.[ESPTTL]
AS
BEGIN
    DECLARE @更新業務ＩＤ char(8)
    SET @更新業務ＩＤ = (SELECT WCVAL FROM #変数ワークＤ WHERE WKID = '@@更新業務ＩＤ')

    IF EXISTS (SELECT * FROM ファイル読込ワークＤ W, 請求分類対マッピングＭ M
               WHERE M.マッピングＮｏ = W.マッピングＮｏ
                 AND NOT EXISTS (SELECT * FROM 請求分類名称Ｍ N WHERE N.請求分類 = M.請求分類))
    BEGIN
        INSERT INTO #変数ワークＤ (WKID, WVVAL, WVINF1)
        SELECT '@@ERR_INF', '請求分類名称Ｍ', MIN(M.請求分類)
        FROM ファイル読込ワークＤ W, 請求分類対マッピングＭ M
        WHERE M.マッピングＮｏ = W.マッピングＮｏ
          AND NOT EXISTS (SELECT * FROM 請求分類名称Ｍ N WHERE N.請求分類 = M.請求分類)
        INSERT INTO #変数ワークＤ (WKID, WIVAL) VALUES ('@@RTN_CD', 3)
        RETURN
    END

    INSERT INTO 取込管理Ｄ (会社コード, 請求年月, 請求郡, マッピングＮｏ, 請求番号, 更新日時, 更新業務ＩＤ, 更新カウンタ)
    SELECT W.会社コード, W.請求年月, W.請求郡, W.マッピングＮｏ, W.請求番号, GETDATE(), @更新業務ＩＤ, 0
    FROM ファイル読込ワークＤ W
    GROUP BY W.会社コード, W.請求年月, W.請求郡, W.マッピングＮｏ, W.請求番号

    INSERT INTO #変数ワークＤ (WKID, WIVAL) VALUES ('@@RTN_CD', 0)
END
GO
CREATE PROCEDURE NEBLT.[ESPRTL_V2]
    @WK年月 int,
    @WK終了年月 int,
    @更新業務ＩＤ char(8)
AS
BEGIN
    DECLARE @年月自 char(6)
    DECLARE @年月至 char(6)
    SET @年月自 = CONVERT(char(6), @WK年月)
    SET @年月至 = CONVERT(char(6), @WK終了年月)

    UPDATE 部課回線情報リンクＦ
    SET 集計フラグ = CASE WHEN EXISTS (SELECT * FROM 利用料金内訳Ｆ R
                                       WHERE R.電話番号 = 部課回線情報リンクＦ.電話番号 AND R.請求年月 = 部課回線情報リンクＦ.年月)
                          THEN 1 ELSE 0 END,
        更新日時 = GETDATE(),
        更新業務ＩＤ = @更新業務ＩＤ
    WHERE 年月 >= @年月自 AND 年月 <= @年月至

    DELETE 会社別利用料金Ｆ WHERE 部課＿電話区分 = '1' AND 請求年月 >= @年月自 AND 請求年月 <= @年月至

    INSERT INTO 会社別利用料金Ｆ (部課＿電話区分, 電話番号, 請求年月, 請求会社, サービス, 請求項目, 請求項目毎金額, 更新日時, 更新業務ＩＤ, 更新カウンタ)
    SELECT '1', D.部課コード, D.年月, '', '', '', SUM(R.内訳金額), GETDATE(), @更新業務ＩＤ, 0
    FROM 部課情報Ｆ D, 部課回線情報リンクＦ L, 利用料金内訳Ｆ R
    WHERE D.年月 >= @年月自 AND D.年月 <= @年月至
      AND L.年月 = D.年月
      AND (D.部課コード = '0000000000000000'
           OR L.部課コード = D.部課コード
           OR EXISTS (SELECT * FROM 部課情報Ｆ X
                      WHERE X.部課コード = L.部課コード AND X.年月 = L.年月
                        AND D.部課コード IN (X.階層コード１, X.階層コード２, X.階層コード３, X.階層コード４, X.階層コード５)))
      AND R.電話番号 = L.電話番号 AND R.請求年月 = L.年月 AND R.再掲表示 = '0'
      AND ((R.親子区分 = 0 AND R.ダイヤルイン区分 = '0')
           OR (R.親子区分 = 1
               AND NOT EXISTS (SELECT * FROM 利用料金内訳Ｆ P
                               WHERE P.電話番号 = R.電話番号 AND P.請求年月 = R.請求年月 AND P.親子区分 = 0)))
    GROUP BY D.部課コード, D.年月

    RETURN 0
END
GO

USE [WKINDB]
GO
CREATE PROCEDURE NEBLT.[ESPTTL]
AS
BEGIN
    DECLARE @更新業務ＩＤ char(8)
    SET @更新業務ＩＤ = (SELECT WCVAL FROM #変数ワークＤ WHERE WKID = '@@更新業務ＩＤ')

    IF EXISTS (SELECT * FROM ファイル読込ワークＤ W, 請求分類対マッピングＭ M
               WHERE M.マッピングＮｏ = W.マッピングＮｏ
                 AND NOT EXISTS (SELECT * FROM 請求分類名称Ｍ N WHERE N.請求分類 = M.請求分類))
    BEGIN
        INSERT INTO #変数ワークＤ (WKID, WVVAL, WVINF1)
        SELECT '@@ERR_INF', '請求分類名称Ｍ', MIN(M.請求分類)
        FROM ファイル読込ワークＤ W, 請求分類対マッピングＭ M
        WHERE M.マッピングＮｏ = W.マッピングＮｏ
          AND NOT EXISTS (SELECT * FROM 請求分類名称Ｍ N WHERE N.請求分類 = M.請求分類)
        INSERT INTO #変数ワークＤ (WKID, WIVAL) VALUES ('@@RTN_CD', 3)
        RETURN
    END

    INSERT INTO 取込管理Ｄ (会社コード, 請求年月, 請求郡, マッピングＮｏ, 請求番号, 更新日時, 更新業務ＩＤ, 更新カウンタ)
    SELECT W.会社コード, W.請求年月, W.請求郡, W.マッピングＮｏ, W.請求番号, GETDATE(), @更新業務ＩＤ, 0
    FROM ファイル読込ワークＤ W
    GROUP BY W.会社コード, W.請求年月, W.請求郡, W.マッピングＮｏ, W.請求番号

    INSERT INTO #変数ワークＤ (WKID, WIVAL) VALUES ('@@RTN_CD', 0)
END
GO
CREATE PROCEDURE NEBLT.[ESPRTL_V2]
    @WK年月 int,
    @WK終了年月 int,
    @更新業務ＩＤ char(8)
AS
BEGIN
    DECLARE @年月自 char(6)
    DECLARE @年月至 char(6)
    SET @年月自 = CONVERT(char(6), @WK年月)
    SET @年月至 = CONVERT(char(6), @WK終了年月)

    UPDATE 部課回線情報リンクＦ
    SET 集計フラグ = CASE WHEN EXISTS (SELECT * FROM 利用料金内訳Ｆ R
                                       WHERE R.電話番号 = 部課回線情報リンクＦ.電話番号 AND R.請求年月 = 部課回線情報リンクＦ.年月)
                          THEN 1 ELSE 0 END,
        更新日時 = GETDATE(),
        更新業務ＩＤ = @更新業務ＩＤ
    WHERE 年月 >= @年月自 AND 年月 <= @年月至

    DELETE 会社別利用料金Ｆ WHERE 部課＿電話区分 = '1' AND 請求年月 >= @年月自 AND 請求年月 <= @年月至

    INSERT INTO 会社別利用料金Ｆ (部課＿電話区分, 電話番号, 請求年月, 請求会社, サービス, 請求項目, 請求項目毎金額, 更新日時, 更新業務ＩＤ, 更新カウンタ)
    SELECT '1', D.部課コード, D.年月, '', '', '', SUM(R.内訳金額), GETDATE(), @更新業務ＩＤ, 0
    FROM 部課情報Ｆ D, 部課回線情報リンクＦ L, 利用料金内訳Ｆ R
    WHERE D.年月 >= @年月自 AND D.年月 <= @年月至
      AND L.年月 = D.年月
      AND (D.部課コード = '0000000000000000'
           OR L.部課コード = D.部課コード
           OR EXISTS (SELECT * FROM 部課情報Ｆ X
                      WHERE X.部課コード = L.部課コード AND X.年月 = L.年月
                        AND D.部課コード IN (X.階層コード１, X.階層コード２, X.階層コード３, X.階層コード４, X.階層コード５)))
      AND R.電話番号 = L.電話番号 AND R.請求年月 = L.年月 AND R.再掲表示 = '0'
      AND ((R.親子区分 = 0 AND R.ダイヤルイン区分 = '0')
           OR (R.親子区分 = 1
               AND NOT EXISTS (SELECT * FROM 利用料金内訳Ｆ P
                               WHERE P.電話番号 = R.電話番号 AND P.請求年月 = R.請求年月 AND P.親子区分 = 0)))
    GROUP BY D.部課コード, D.年月

    RETURN 0
END
GO
