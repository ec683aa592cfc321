namespace Caltevex.Bmt.Model.Model.Home
{
    /// <summary>
    /// 請求ファイル名にDCMXTELを付けた形にすると請求ファイル名に※台帳作成している事を明示化している
    /// 請求ファイルタイプに関する規約
    /// </summary>
    public class BillingFileType
    {
        /// <summary>
        /// 東日本
        /// </summary>
        public const string NORMAL1 = "R3";
        /// <summary>
        /// 西日本
        /// </summary>
        public const string NORMAL2 = "M3";
        /// <summary>
        /// F-Netの分類体系
        /// </summary>
        public const string FNET = "F3";
        /// <summary>
        /// 東日本
        /// </summary>
        public const string NATIONAL1 = "K3";
        /// <summary>
        /// 西日本
        /// </summary>
        public const string NATIONAL2 = "W3";
    }

    /// <summary>
    /// 請求フレコンの種類
    /// </summary>
    public class BillingRecordLength
    {
        /// <summary>
        /// 拠点間通話電話
        /// </summary>
        public const int TEL_DETAIL = 512;        // 明細データ（航業通話電話）
        /// <summary>
        /// 拠点間通話　携帯
        /// </summary>
        public const int CAL_DETAIL = 128;        // 明細単品データ（航業通話電話携帯）
        /// <summary>
        /// Docomo電話
        /// </summary>
        public const int DOCOMO_TEL22_DETAIL = 256;  // Docomo電話請求明細データフォーマット
        /// <summary>
        /// Docomo携帯
        /// </summary>
        public const int DOCOMO_CAL23_DETAIL = 86;  // Docomo携帯請求明細データフォーマット
        /// <summary>
        /// Same length as DOCOMO_TEL22_DETAIL, so a 256-byte record length alone does not tell
        /// these two formats apart.
        /// </summary>
        public const int HST = 256;
        /// <summary>
        /// 専用線の固定長レコードのみで構成される次世代B-EDIのフレコン
        /// </summary>
        public const int B_EDI_FIXED = 512;        // 明細単品データフォーマット（B-EDI）
    }
    /// <summary>
    /// 各研収容局から計算機に送信されるデータをMFTから取得する際のファイル命名規約で使われるプレフィックスに関する規約
    /// ex.DT1A#E1_KR_R3_H10H06C_20141229130000.DAT
    /// </summary>
    public class BillingFilePrifix
    {
        // SRC側へのファイルが 各ファイル４つに分かれるのでそのアルファベットにかかわらず正しいものを取りに行く用

        /// <summary>
        /// MAPNO1ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_1 = 'K';

        /// <summary>
        /// MAPNO2ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_2 = 'M';

        /// <summary>
        /// MAPNO3ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_3 = 'P';

        /// <summary>
        /// MAPNO4ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_4 = 'D';

        /// <summary>
        /// MAPNO5(Fixedレイアウト)ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_5_Fixed = 'E';

        /// <summary>
        /// MAPNO5(CSVレイアウト)ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_5_Csv = 'S';

        /// <summary>
        /// MAPNO6(Fixedレイアウト)ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_6_Fixed = 'X';

        /// <summary>
        /// MAPNO6(CSVレイアウト)ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_6_Csv = 'Y';

        /// <summary>
        /// MAPNO7ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_7 = 'N';

        /// <summary>
        /// MAPNO8ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_8 = 'R';

        /// <summary>
        /// MAPNO9ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_9 = 'H';

        /// <summary>
        /// MAPNO14ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_14 = 'W';

        /// <summary>
        /// MAPNO15ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_15 = 'C';

        /// <summary>
        /// MAPNO17(Fixedレイアウト)ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_17_Fixed = 'F';

        /// <summary>
        /// MAPNO17(CSVレイアウト)ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_17_Csv = 'L';

        /// <summary>
        /// MAPNO22ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_22 = 'M';

        /// <summary>
        /// MAPNO23ファイルのファイルPrifixです
        /// </summary>
        public const char MAPNO_23 = 'T';

        /// <summary>
        /// WSTで使われているファイル用
        /// </summary>
        public const char MAPNO_8WST = 'T';

        /// <summary>
        /// 西日本から取り込む新アプリ（西日本で利用されているSRCが流用）のファイルタイプPrefix。
        /// </summary>
        public const char MAPNO_8_WEST = 'J';
    }
    /// <summary>
    /// 払い分類コードに関する規約
    /// </summary>
    public class UtiwakeBunrui
    {
        /// <summary>
        /// 請求分類
        /// </summary>
        public const string BILLING_CLASSIFICATION_NAME = "00000001";
        /// <summary>
        /// 払い小分類
        /// </summary>
        public const string BILLING_SMALL_CLASSIFICATION_NAME = "00000002";
        /// <summary>
        /// 科目
        /// </summary>
        public const string BILLING_ITEMIZE_CLASSIFICATION = "00000003";

        /// <summary>
        /// 集計対象外
        /// </summary>
        public const string NOT_INCLUDE = "1";

        /// <summary>
        /// 集計対象
        /// </summary>
        public const string INCLUDE = "0";

        /// <summary>
        /// 作り直し対象
        /// </summary>
        public const string REMAKE = "1";

        /// <summary>
        /// 作り直し対象外
        /// </summary>
        public const string NOT_REMAKE = "0";
    }

    /// <summary>
    /// md_project_tableのAデータテーブルの鍵(EachTelnoToDetailBill)の意味をまとめた定数
    /// </summary>
    public class B_EDIConst
    {

        /// <summary>
        /// 各電話番号明細入稿先
        /// </summary>
        public const char EACH_TELNO_DETAIL_BILL = '1';

        /// <summary>
        /// 各電話番号明細入稿先
        /// アクセルダイヤル
        /// </summary>
        public const char EACH_TELNO_ACCEL_DIAL_BILL = '0';

        /// <summary>
        /// 各電話番号明細入稿先
        /// カスタムダイヤル
        /// </summary>
        public const char EACH_TELNO_CUSTOM_DIAL_BILL = '2';

        /// <summary>
        /// 各電話番号明細入稿先
        /// プライムダイヤル
        /// </summary>
        public const char EACH_TELNO_PRIME_DIAL_BILL = '3';

        /// <summary>
        /// 各電話番号明細入稿先
        /// OCN
        /// </summary>
        public const char EACH_TELNO_OCN_BILL = '5';

        /// <summary>
        /// Picks one character, which is compared against the single-character destination codes
        /// above. Used as a zero-based index, 6 is the seventh character, so the key must be at
        /// least 7 characters long.
        /// </summary>
        public const int JUDGED_CHR_INDEX = 6;
    }

    /// <summary>
    /// Fixed values and column positions for the import that uses layout number 11.
    /// </summary>
    public class IPOPSConst
    {
        /// <summary>
        /// Kept as a string so the five leading zeros survive. Parsed as a number it would become
        /// 0.
        /// </summary>
        public const string COMPANY_CODE = "00000";
        /// <summary>
        /// BillingFilePrifix defines no prefix letter for this layout number.
        /// </summary>
        public const int MAP_NO = 11;
        // 請求グループNO1-3で固定
        public const string BILLING_GROUPNO = "3";
        public const string GENSANLABEL = "通常";
        public const string COMPANY_NAME = "サンプル通信株式会社";

        /// <summary>
        /// The management file and the data file differ only by this suffix, so it must stay
        /// distinct from DATAFILE_SUFFIX.
        /// </summary>
        public const string MANAGEMENTFILE_SUFFIX = "_1";
        public const string DATAFILE_SUFFIX = "_2";

        // ヘッダ行のカラムPostion番号
        public const int ORIGINAL_BILLING_NO_COLUMN_IDX = 1;
        /// <summary>
        /// Header columns 1 to 4 and data columns 5 to 7 form one unbroken numbering. Inserting a
        /// header column means shifting every later position, including the data columns.
        /// </summary>
        public const int TOTALCHARGE_COLUMN_IDX = 2;
        public const int RECORD_NO_COLUMN_IDX = 3;
        public const int RECORD_NUM_COLUMN_IDX = 4;

        // データ行のカラムPostion番号
        public const int DETAILD_COLUMN_IDX = 5;
        /// <summary>
        /// These positions continue directly after RECORD_NUM_COLUMN_IDX, so header and data fields
        /// never share a position.
        /// </summary>
        public const int CHARGE_COLUMN_IDX = 6;
        public const int TAX_CATEGORY_COLUMN_IDX = 7;

        /// <summary>
        /// 明細の合計数
        /// </summary>
        public const int TOTAL_DETAIL_COUNT = 16;
    }
}
