-- The master tables, in MSTDB only (BMMSTDBDataContext). The TRAN and WK databases reach them
-- through the synonyms of 05_synonyms.sql.

USE [MSTDB]
GO

CREATE TABLE NEBLT.[システム管理Ｍ] (
    [接続先DB] decimal(1,0) NULL,
    [データ更新フラグ] decimal(1,0) NULL,
    [参照ファイル名] varchar(256) NULL,
    [システム起動フラグ] decimal(1,0) NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL
)
GO

CREATE TABLE NEBLT.[利用用途Ｍ] (
    [利用用途] varchar(50) NOT NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_利用用途Ｍ] PRIMARY KEY ([利用用途])
)
GO

CREATE TABLE NEBLT.[ダイヤルイン税区分コードＭ] (
    [擬似内訳コード] char(4) NOT NULL,
    [税区分コード] char(2) NULL,
    [請求内訳コード] char(3) NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_ダイヤルイン税区分コードＭ] PRIMARY KEY ([擬似内訳コード])
)
GO

CREATE TABLE NEBLT.[ドコモテーブルＭ] (
    [種目コード] varchar(3) NOT NULL,
    [種目名] varchar(50) NULL,
    [税区分] varchar(30) NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_ドコモテーブルＭ] PRIMARY KEY ([種目コード])
)
GO

CREATE TABLE NEBLT.[各種コードＭ] (
    [テーブル区分コード] char(8) NOT NULL,
    [コード] varchar(4) NOT NULL,
    [コード名称１] varchar(24) NOT NULL,
    [コード名称２] varchar(22) NULL,
    [コード名称３] varchar(22) NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_各種コードＭ] PRIMARY KEY ([テーブル区分コード], [コード], [コード名称１])
)
GO

CREATE TABLE NEBLT.[請求小分類名称Ｍ] (
    [小分類コード] char(2) NOT NULL,
    [請求名称] varchar(50) NULL,
    [フィールド位置] decimal(3,0) NULL,
    [表示順] decimal(3,0) NULL,
    [グラフ集計区分] char(1) NULL,
    [請求分類] decimal(3,0) NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_請求小分類名称Ｍ] PRIMARY KEY ([小分類コード])
)
GO

CREATE TABLE NEBLT.[請求内訳分類コードＭ] (
    [請求分類] decimal(3,0) NOT NULL,
    [小分類コード] char(2) NOT NULL,
    [請求内訳コード] char(3) NOT NULL,
    [利用内訳コード] char(2) NOT NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_請求内訳分類コードＭ] PRIMARY KEY ([請求分類], [小分類コード], [請求内訳コード], [利用内訳コード])
)
GO

CREATE TABLE NEBLT.[請求内訳分類外部情報Ｄ] (
    [請求分類] decimal(3,0) NOT NULL,
    [小分類コード] char(2) NOT NULL,
    [除きフラグ] varchar(1) NULL,
    [請求内訳コード] varchar(62) NOT NULL,
    [利用内訳コード] char(2) NOT NULL,
    [再作成フラグ] char(2) NOT NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_請求内訳分類外部情報Ｄ] PRIMARY KEY ([請求分類], [小分類コード], [請求内訳コード], [利用内訳コード], [再作成フラグ])
)
GO

CREATE TABLE NEBLT.[請求分類対コード表Ｍ] (
    [請求分類] decimal(3,0) NOT NULL,
    [ファイル名] varchar(50) NULL,
    [テーブル名称] varchar(50) NULL,
    [サービス区分コード] char(8) NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_請求分類対コード表Ｍ] PRIMARY KEY ([請求分類])
)
GO

CREATE TABLE NEBLT.[請求分類対マッピングＭ] (
    [請求分類] decimal(3,0) NOT NULL,
    [マッピングＮｏ] decimal(3,0) NOT NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_請求分類対マッピングＭ] PRIMARY KEY ([請求分類], [マッピングＮｏ])
)
GO

CREATE TABLE NEBLT.[請求分類名称Ｍ] (
    [請求分類] decimal(3,0) NOT NULL,
    [大分類名称] varchar(50) NULL,
    [中分類名称] varchar(50) NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_請求分類名称Ｍ] PRIMARY KEY ([請求分類])
)
GO

CREATE TABLE NEBLT.[専用線内訳変換Ｍ] (
    [項目番号] decimal(3,0) NOT NULL,
    [擬似内訳コード] char(4) NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_専用線内訳変換Ｍ] PRIMARY KEY ([項目番号])
)
GO

CREATE TABLE NEBLT.[内訳コード１Ｍ] (
    [擬似内訳コード] char(4) NOT NULL,
    [請求内訳コード] char(3) NULL,
    [擬似請求内訳種別名] varchar(36) NULL,
    [再掲表示] char(1) NULL,
    [通話料表示] char(1) NULL,
    [消費税表示] char(1) NULL,
    [ソートキー] char(8) NULL,
    [会社別集計擬似内訳表示] char(1) NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_内訳コード１Ｍ] PRIMARY KEY ([擬似内訳コード])
)
GO

CREATE TABLE NEBLT.[内訳コード２Ｍ] (
    [サービス区分コード] char(8) NOT NULL,
    [擬似内訳コード] char(4) NOT NULL,
    [請求内訳コード] char(3) NULL,
    [擬似請求内訳種別名] varchar(36) NULL,
    [再掲表示] char(1) NULL,
    [通話料表示] char(1) NULL,
    [消費税表示] char(1) NULL,
    [ソートキー] char(8) NULL,
    [会社別集計擬似内訳表示] char(1) NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_内訳コード２Ｍ] PRIMARY KEY ([サービス区分コード], [擬似内訳コード])
)
GO

CREATE TABLE NEBLT.[部課コード採番Ｍ] (
    [最新部課コード] decimal(16,0) NOT NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_部課コード採番Ｍ] PRIMARY KEY ([最新部課コード])
)
GO

CREATE TABLE NEBLT.[利用会社コードＭ] (
    [利用会社コード] char(2) NOT NULL,
    [利用会社名] varchar(50) NULL,
    [利用会社] varchar(50) NULL,
    [更新日時] datetime NULL,
    [更新ユーザＩＤ] char(16) NULL,
    [更新業務ＩＤ] char(8) NULL,
    [更新カウンタ] decimal(6,0) NULL,
    CONSTRAINT [PK_利用会社コードＭ] PRIMARY KEY ([利用会社コード])
)
GO
