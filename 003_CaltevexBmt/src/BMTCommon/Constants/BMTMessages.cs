/*
 * Holds the user-facing message texts as compile-time string constants. They are grouped first by
 * severity (Confirmation, Information, Exclamentation, Error) and then exposed again under
 * per-screen classes whose members alias those entries. Each text starts with its own code in
 * parentheses, so a dialog shows which entry produced it. Texts with placeholders such as {0} must
 * be filled with composite formatting before display. Because every member is const, an alias
 * holds the same string as its target, and referencing assemblies embed the value at compile time,
 * so a text change reaches them only after they are rebuilt.
 */
using System.Windows;
using Caltevex.Bmt.BMTCommon.Constants;

namespace Caltevex.Bmt.BMTCommon.Constants
{
    /// <summary>
    /// Only a container for the nested classes, so an entry is reached as BMTMessages.Error.E0002
    /// or through an alias such as BMTMessages.HomeMain.DatabaseError, which yields the identical
    /// string.
    /// </summary>
    public class BMTMessages
    {
        /*******************
         *   Windows確認
         *******************/
        public class Confirmation
        {
            /// <summary>
            /// Each Confirmation text ends by asking the user whether to proceed. C0005, C0007,
            /// C0012 and C0017 contain placeholders. C0017 formats both of its arguments with the
            /// yyyy年MM月 pattern, so it expects date values rather than plain strings.
            /// </summary>
            public const string C0001 = "(C0001)データ抽出に時間がかかりますがよろしいですか？";
            public const string C0002 = "(C0002)Excelの出力に時間がかかりますが、よろしいですか？";
            public const string C0003 = "(C0003)印刷プレビュー表示に時間がかかりますが、よろしいですか？";
            /// <summary>
            /// The \n puts the question on its own line. The text says that deleting a department
            /// also removes every department below it and moves their lines under the unassigned
            /// node.
            /// </summary>
            public const string C0004 = "(C0004)選択されている部課以下の部課をすべて削除し、部課に所属する回線はすべて未所属配下に移動します。\nよろしいですか？";
            /// <summary>利用用途設定確定メッセージ</summary>
            public const string C0005 = "(C0005)[{0}]に利用用途を設定します。\nよろしいですか？";
            /// <summary>
            /// The bracketed lines describe three outcomes: register and close, close without
            /// registering, or do not close. The text therefore reads correctly only with a
            /// three-button prompt.
            /// </summary>
            public const string C0006 = "(C0006)設定した部課・回線情報を登録します。\nよろしいですか？\n[はい：登録して終了]\n[いいえ：登録せず終了]\n[キャンセル：終了しない]";
            /// <summary>
            /// The two placeholders are filled in argument order: {0} is the move source and {1}
            /// the destination.
            /// </summary>
            public const string C0007 = "(C0007)選択された部課・回線を「{0}」から「{1}」に移動します。\nよろしいですか？";
            public const string C0008 = "(C0008)部課名利用用途設定の更新処理に時間が掛かりますが、よろしいですか？";
            /// <summary>
            /// C0009 and C0010 state the truncation limits in the text itself: 10 full-width or 20
            /// half-width characters for department names, and 25 full-width or 50 half-width
            /// characters for usage names.
            /// </summary>
            public const string C0009 = "(C0009)全角10文字（半角20文字）を超える部課名称が存在しますが、全角10文字（半角20文字）までの名称で登録します。よろしいですか？";
            public const string C0010 = "(C0010)全角25文字（半角50文字）を超える利用用途名称が存在しますが、全角25文字（半角50文字）までの名称で登録します。よろしいですか？";
            /// <summary>コード表インポートで使用</summary>
            public const string C0011 = "(C0011)更新が存在します。更新を取込みますか？";
            /// <summary>指定月のデータ削除で使用</summary>
            public const string C0012 = "(C0012){0}のデータを削除します。\r\nよろしいですか？";
            /// <summary>
            /// Entries mix \n and \r\n as line breaks. Either form starts a new line when the text
            /// is displayed.
            /// </summary>
            public const string C0013 = "(C0013)保存します\r\nよろしいですか？";
            /// <summary>参照データベースを変更します（バックアップファイルを開きます)で使用</summary>
            public const string C0014 = "(C0014)参照データベースを変更します。\r\nよろしいですか？";
            /// <summary>データベースに変更があり、参照データがバックアップファイルの場合</summary>
            public const string C0015 = "(C0015)データに変更があるため、バックアップファイルを上書きします。\r\nよろしいですか？";
            /// <summary>参照データベースを変更します（データベース最新化)で使用</summary>
            public const string C0016 = "(C0016)参照データベースを変更します。\r\nよろしいですか？";
            /// <summary>指定月のデータ初期化で使用</summary>
            public const string C0017 = "(C0017){0:yyyy年MM月}～{1:yyyy年MM月}の部課別利用用途設定の初期化します。\nよろしいですか？";
            /// <summary>
            /// Also exposed as App.ConfirmUpdateBackupAtStartup.
            /// </summary>
            public const string C0018 = "(C0018)前回起動時に正常終了しておらず、参照データに変更があった為、バックアップを実行します。よろしいですか？";
            /// <summary>
            /// Exposed as HomeMain.ConfirmSureToSortingTakesTime. It is the counterpart of W0022,
            /// which is shown instead of this question when sorting is refused outright.
            /// </summary>
            public const string C0019 = "(C0019)ソートに時間が掛かりますが、よろしいですか？";
            /// <summary>
            /// Follows the same three-outcome layout as C0006, but for export. "No" exports the
            /// pre-edit state without saving the edits.
            /// </summary>
            public const string C0020 = "(C0020)設定した部課・回線情報を登録します。\nよろしいですか？\n[はい：登録してエクスポート]\n[いいえ：編集中の状態は保存せず、編集前の状態でエクスポート]\n[キャンセル：エクスポートしない]";
        }

        /*******************
         *   Information確認
         *******************/
        public class Information
        {
            /// <summary>[データ抽出]メニューページのExcel出力・印刷プレビュー表示完了時</summary>
            public const string I0001 = "(I0001)Excelファイルの出力が完了しました。";
            /// <summary>[詳細データ確認]メニューページで部課と利用用途設定完了時</summary>
            public const string I0002 = "(I0002)部課・利用用途設定を保存しました。";
            /// <summary>部課データ出力終了時</summary>
            public const string I0003 = "(I0003)部課データの出力処理を終了しました。";
            /// <summary>部課名称・利用用途のインポートキャンセル時</summary>
            public const string I0004 = "(I0004)部課名利用用途データのインポートをキャンセルしました。";
            /// <summary>部課名称・利用用途のインポート完了時</summary>
            public const string I0005 = "(I0005)部課データの入力処理を終了しました。";
            /// <summary>データ読込終了時</summary>
            public const string I0006 = "(I0006)データの読込を終了しました。";
            /// <summary>コード表更新完了時</summary>
            public const string I0007 = "(I0007)コード表更新を終了しました。";
            /// <summary>指定月のデータ削除終了時</summary>
            public const string I0008 = "(I0008)データの削除処理を終了しました。";
            /// <summary>データの保存終了時</summary>
            public const string I0009 = "(I0009)データの保存を終了しました。";
            /// <summary>保存データベースへの切替処理 終了時</summary>
            public const string I0010 = "(I0010)保存データベースへの切替処理を終了しました。";
            /// <summary>最新データベースへの切替処理 終了時</summary>
            public const string I0011 = "(I0011)最新データベースへの切替処理を終了しました。";
            /// <summary>指定月のデータ初期化終了時</summary>
            public const string I0012 = "(I0012)指定期間の部課別利用用途設定を初期化しました。";
            /// <summary>回線番号CSVデータ出力終了時</summary>
            public const string I0013 = "(I0013)全回線情報CSVファイルの出力が終了しました。";
            /// <summary>指定月のデータ初期化終了時</summary>
            public const string I0014 = "(I0014)初期化対象となるデータがありません。";
        }

        /*******************
         *   Warning確認
         *******************/
        public class Exclamentation
        {
            /// <summary>
            /// The {0:#,##0} format adds group separators, so an argument of 12345 renders as
            /// 12,345. A non-numeric argument would not get this formatting. Exposed as
            /// Counting.OutOfSearchResultLimit.
            /// </summary>
            public const string W0001 = "(W0001)絞り込み結果が表示可能件数{0:#,##0}件を超過したため、表示できません。\n絞り込み条件を変更し、再度抽出処理を実施してください。";
            public const string W0002 = "(W0002)検索条件に該当するデータはありません。";
            /// <summary>
            /// W0003 and E0033 have identical text apart from the code prefix. DepartmentSetting
            /// uses W0003 and ExportLineNumberCsvData uses E0033, so the prefix shows which screen
            /// raised it.
            /// </summary>
            public const string W0003 = "(W0003)保存するファイルの形式が違います。「.txt」に変更してください。";
            /// <summary>部課名称・利用用途のインポートを処理続行しなかった時に使用</summary>
            public const string W0004 = "(W0004)処理を中断しました。";
            /// <summary>
            /// DataImport aliases this entry twice, as TargetFileNotFoundInSelectedFolder and
            /// ImportedCodeTableFile, so both situations show the same text and code.
            /// </summary>
            public const string W0005 = "(W0005)選択されたディレクトリ配下に、読込対象ファイルが存在しないか、読込済のコード表が存在します。";
            /// <summary>
            /// In W0008 and W0009 a space follows \r\n, so each continuation line begins with a
            /// space.
            /// </summary>
            public const string W0008 = "(W0008)既に同一のファイルが読み込まれています \r\n 対象のファイルを確認し、まだ読み込まれていないファイルのみをフォルダに格納後、再度データインポート処理を実施してください";
            public const string W0009 = "(W0009)コード表が古い可能性があります。\r\n 当該月のデータを一度削除後、コード表の更新処理を実施し、再度当該データのインポート処理を実施ください。";
            public const string W0010 = "(W0010)部課は【未所属】の直下に移動できません。";
            /// <summary>データベースが指定の容量を超えた場合の容量</summary>
            public const string W0011 = "(W0011)データベースの容量が{0}%を超えています。データを保存してから再度実施してください。";
            public const string W0012 = "(W0012)ダウンロード対象のファイルはありません。";
            public const string W0016 = "(W0016)削除するデータがありません。";
            public const string W0017 = "(W0017)指定したファイルは既に存在します。\r\nファイル名を変更してください。";
            /// <summary>指定月のデータが存在しないで保存データベースへの切替処理続行しなかった時に使用</summary>
            public const string W0018 = "(W0018)保存するデータがありません。";
            /// <summary>参照バックアップへの切替が不要な時に使用</summary>
            public const string W0019 = "(W0019)既に最新データを参照しています。";
            /// <summary>
            /// Unlike W0001, {0} here has no format string, so 12345 renders as 12345 without
            /// separators.
            /// </summary>
            public const string W0020 = "(W0020)検索結果が{0}件を超過しました。\n条件を変更し再検索してください。";
            /// <summary>選択された項目のデータなし時に使用</summary>
            public const string W0021 = "(W0021)対象となるデータがありません。";
            /// <summary>ソートしない（キャンセルボタンクリック時）時に使用</summary>
            public const string W0022 = "(W0022)ソート可能件数({0}件)を超えているため、ソートできません。";
            public const string W0023 = "(W0023)コード表が読み込まれていません。コード表の読込／更新処理を実施してください。";
            /// <summary>
            /// The \" escape places a double quote in the space-separated list of forbidden
            /// characters that follows the line break.
            /// </summary>
            public const string W0024 = "(W0024)ファイルパスに次の文字は使用できません。\n / : * ? \" < > ' |";
            public const string W0025 = "(W0025)選択されたディレクトリは存在しません。";
            public const string W0026 = "(W0026)抽出条件に該当するデータがありません。";
            public const string W0027 = "(W0027)パスの形式が無効です。";
            public const string W0028 = "(W0028)出力するデータがありません。";
            public const string W0029 = "(W0029)利用用途を設定する対象が選択されていません。";
            /// <summary>
            /// Exposed as DepartmentSetting.DepartmentCanNotBeSetPurpose. W0029 just above it
            /// covers the case of nothing being selected.
            /// </summary>
            public const string W0030 = "(W0030)部課に利用用途は設定できません。";

        }
        /*******************
         *   Error確認
         *******************/
        public class Error
        {
            /// <summary>
            /// Exposed as App.ApplicationStartupAlready.
            /// </summary>
            public const string E0001 = "(E0001)ツールは既に起動しています。";
            /// <summary>
            /// Every per-screen class below, from App through QuitBackupReferenceMode, exposes this
            /// entry under a member named DatabaseError (App under both DatabaseError and nothing
            /// else for connections; see E0058).
            /// </summary>
            public const string E0002 = "(E0002)データベースの処理中にエラーが発生しました。";
            public const string E0003 = "(E0003)Excelファイルを出力に失敗しました。";
            public const string E0004 = "(E0004)印刷出力に失敗しました。";
            public const string E0005 = "(E0005)検索条件の指定に誤りがあります。";
            public const string E0006 = "(E0006)現在データ出力機能が使用できません。";
            public const string E0007 = "(E0007)部課名または回線番号いずれかの項目へ入力が必要です。";
            /// <summary>
            /// Aliased as ShrinkDatabaseFailed by both DeleteMonthlyData and SaveBackupData.
            /// </summary>
            public const string E0008 = "(E0008)データベースの圧縮に失敗しました。";
            public const string E0009 = "(E0009)期間のFROMとTOが逆に指定されています。";
            /// <summary>
            /// States the wildcard rule enforced for searches: '*' may appear once, and only as the
            /// first or last character.
            /// </summary>
            public const string E0010 = "(E0010)「*」は文字の先頭または最後に１度だけ使用可能です。";
            /// <summary>
            /// E0011 and E0012 list the characters ' " % after the line break. The aliased E0052
            /// and E0053 carry no such list.
            /// </summary>
            public const string E0011 = "(E0011)部課名の検索に次の文字は使用できません。\n'\"%";
            public const string E0012 = "(E0012)回線番号の検索に次の文字は使用できません。\n'\"%";
            public const string E0013 = "(E0013)年月を選択してください。";
            public const string E0014 = "(E0014)設定開始年月より終了年月のほうが過去日を指定されています。";
            /// <summary>
            /// The maximum department code is written into the text rather than passed as an
            /// argument, so this string takes no formatting.
            /// </summary>
            public const string E0015 = "(E0015)部課コードが最大値(9999999999999999)に達しました。これ以上部課を作成できません。";
            /// <summary>MST_DEPARTMENT_CODEテーブルにデータがない場合</summary>
            public const string E0016 = "(E0016)部課コード採番Ｍにデータがありません。部課コードの採番に失敗しました。";
            public const string E0017 = "(E0017)部課・利用用途設定の保存に失敗しました。";
            public const string E0018 = "(E0018)未所属配下に部課は作成できません。";
            public const string E0019 = "(E0019)データ出力に失敗しました。";
            public const string E0020 = "(E0020)回線番号が不正です。";
            public const string E0021 = "(E0021)データ入力処理に失敗しました。";
            public const string E0022 = "(E0022)コード表更新が失敗しました。";
            public const string E0023 = "(E0023)データ削除処理に失敗しました。";
            /// <summary>
            /// E0024 and E0026 have identical text. DeleteMonthlyData uses E0024 and SaveBackupData
            /// uses E0026, so only the code prefix tells them apart.
            /// </summary>
            public const string E0024 = "(E0024)データ更新フラグの更新に失敗しました。";
            public const string E0025 = "(E0025)データ保存処理に失敗しました。";
            public const string E0026 = "(E0026)データ更新フラグの更新に失敗しました。";
            public const string E0027 = "(E0027)ファイル名が不正です。";
            /// <summary>
            /// E0028 and E0030 have identical text. E0028 serves App at startup and shutdown and
            /// ReferenceBackup, while E0030 serves QuitBackupReferenceMode.
            /// </summary>
            public const string E0028 = "(E0028)データバックアップに失敗しました。";
            public const string E0029 = "(E0029)保存データ参照処理に失敗しました。";
            public const string E0030 = "(E0030)データバックアップに失敗しました。";
            public const string E0031 = "(E0031)最新データ参照処理に失敗しました。";
            public const string E0032 = "(E0032)指定期間の部課別利用用途設定の初期化に失敗しました。";
            public const string E0033 = "(E0033)保存するファイルの形式が違います。「.txt」に変更してください。";
            public const string E0034 = "(E0034)全回線情報CSVファイルの出力に失敗しました。";
            public const string E0035 = "(E0035)部課名に空欄は使用できません。";
            /// <summary>
            /// E0036, E0037, E0038 and E0051 place the department name from {0} inside 「」 on the
            /// last line, so callers must pass the name as the single argument.
            /// </summary>
            public const string E0036 = "(E0036)部課名称は全角10文字以内（半角20文字以内）で設定してください。\n対象部課名「{0}」";
            /// <summary>
            /// Lists % * ' " as characters forbidden in department names.
            /// </summary>
            public const string E0037 = "(E0037)部課名称に次の文字は使用できません。\n%*'\"\n対象部課名「{0}」";
            public const string E0038 = "(E0038)親部課配下に同一名称の部課が存在します。\n対象部課名「{0}」";
            /// <summary>
            /// E0039 rejects adding a department and E0040 rejects moving one, both when the result
            /// would go beyond five levels.
            /// </summary>
            public const string E0039 = "(E0039)5階層を超えてしまうので追加できません。";
            public const string E0040 = "(E0040)5階層を超えてしまうので移動できません。";
            public const string E0041 = "(E0041)指定されたフォルダにアクセスできません。";
            /// <summary>
            /// {0} is a file name and {1} a total count. For example, formatting with "a.csv" and 6
            /// yields "ファイル名[a.csv] 総数[6]" at the end of the text.
            /// </summary>
            public const string E0042 = "(E0042)ファイルが全て揃っていません。ファイル名[{0}] 総数[{1}]";
            public const string E0043 = "(E0043)データの読込・集計処理に失敗しました。";
            /// <summary>
            /// In E0044, E0045 and E0046 the placeholder {0} comes first, so the subject of the
            /// message leads the sentence.
            /// </summary>
            public const string E0044 = "(E0044){0}:不正なファイル名のデータが存在します。";
            public const string E0045 = "(E0045){0}はデータ形式が不正、または請求データではありません。";
            public const string E0046 = "(E0046){0}はデータ形式が不正です。";
            /// <summary>
            /// E0047 and E0048 are exposed through DataImport as ServerIsNotAvailable and
            /// DownloadFileFailed.
            /// </summary>
            public const string E0047 = "(E0047)WEBサイトが応答していません。ネットワークに接続しているか確認してください。";
            public const string E0048 = "(E0048)ファイルのダウンロードに失敗しました。ファイルが公開されていない可能性があります。";
            public const string E0049 = "(E0049)使用できない文字が指定されています。";
            /// <summary>
            /// States the usage-name limit as 20 full-width or 40 half-width characters.
            /// </summary>
            public const string E0050 = "(E0050)利用用途は全角20文字以内（半角40文字以内）で設定してください。";
            public const string E0051 = "(E0051)使用できない文字が指定されています。\n対象部課名「{0}」";
            public const string E0052 = "(E0052)部課名に使用できない文字が指定されています。";
            public const string E0053 = "(E0053)回線番号に使用できない文字が指定されています。";
            public const string E0054 = "(E0054)【未所属】は移動できません。";
            public const string E0055 = "(E0055)回線番号は【全回線情報】の直下に移動できません。";
            public const string E0056 = "(E0056)配下の部課には移動できません。";
            public const string E0057 = "(E0057)有効なフォルダーが指定されていません。";
            /// <summary>
            /// Aliased only as App.DatabaseConnectionError, separately from the general E0002.
            /// </summary>
            public const string E0058 = "(E0058)データベースの接続に失敗しました。";
        }
        /*******************
         *   BmtView/App確認
         *******************/
        public class App
        {
            /// <summary>
            /// App gathers the messages raised around application startup and shutdown.
            /// </summary>
            public const string ApplicationStartupAlready = Error.E0001;

            /// <summary>WindowMain Loaded にて参照DBを参照している場合、共通でバックアップ確認、、、</summary>
            public const string ConfirmUpdateBackupAtStartup = Confirmation.C0018;
            /// <summary>
            /// Startup and shutdown backup failures both map to E0028, so the user sees the same
            /// text and code in either case.
            /// </summary>
            public const string BackupFailedAtStartup = Error.E0028;
            /// <summary>
            /// The same confirmation C0015 is also ReferenceBackup.ConfirmUpdateBackup.
            /// </summary>
            public const string ConfirmUpdateBackupAtShutdown = Confirmation.C0015;
            public const string BackupFailedAtShutdown = Error.E0028;
            public const string DatabaseError = Error.E0002;
            public const string DatabaseConnectionError = Error.E0058;
        }
        /// <summary>
        /// From here each class collects the entries one screen needs under descriptive names. The
        /// class names match the constants in BMTScreenId, for example Counting and
        /// BMTScreenId.Counting ("S23").
        /// </summary>
        public class Counting
        {
            public const string DatabaseError = Error.E0002;
            public const string ExcelFileExportCompleted = Information.I0001;
            public const string ExcelFileExportError = Error.E0003;
            /// <summary>
            /// The ...WarningCount members point at Confirmation entries, not Exclamentation ones,
            /// so they are questions the user answers.
            /// </summary>
            public const string OutOfExcelWarningCount = Confirmation.C0002;
            public const string OutOfPrintWarningCount = Confirmation.C0003;
            /// <summary>
            /// Needs the display limit as a numeric argument for W0001's #,##0 format.
            /// </summary>
            public const string OutOfSearchResultLimit = Exclamentation.W0001;
            public const string OutOfSearchResultWarningCount = Confirmation.C0001;
            public const string PrintError = Error.E0004;
            public const string NoResultExist = Exclamentation.W0026;
        }
        public class HomeMain
        {
            public const string InvalidSearchCondition = Error.E0005;
            public const string DatabaseError = Error.E0002;
            public const string DataOutputNotAvailable = Error.E0006;
            public const string RequiredDepartmentNameOrLineNumber = Error.E0007;
            public const string FromAndToSpecifiedConversely = Error.E0009;
            public const string WildcardSyntaxError = Error.E0010;
            public const string DepartmentNameHasBannedWord = Error.E0011;
            public const string LineNumberHasBannedWord = Error.E0012;
            public const string TargetNotFound = Exclamentation.W0002;
            /// <summary>
            /// SearchResultExceededMaximum and SortAvailableLimit both need the limit count as {0}
            /// when formatted.
            /// </summary>
            public const string SearchResultExceededMaximum = Exclamentation.W0020;
            public const string SortAvailableLimit = Exclamentation.W0022;
            public const string ConfirmSureToSortingTakesTime = Confirmation.C0019;

            /// <summary>
            /// These use E0052 and E0053, which do not list the forbidden characters, unlike
            /// DepartmentNameHasBannedWord and LineNumberHasBannedWord above.
            /// </summary>
            public const string InvalidCharacterInDepartmentName = Error.E0052;
            public const string InvalidCharacterInLineNumber = Error.E0053;
        }
        /// <summary>
        /// ByDepartment and ByLineNumber expose the same three members mapped to the same entries.
        /// </summary>
        public class ByDepartment
        {
            public const string ExcelFileExportCompleted = Information.I0001;
            public const string ExcelFileExportFault = Error.E0003;
            public const string DatabaseError = Error.E0002;
        }
        public class ByLineNumber
        {
            public const string ExcelFileExportCompleted = Information.I0001;
            public const string ExcelFileExportFault = Error.E0003;
            public const string DatabaseError = Error.E0002;
        }
        public class ChooseYearMonth
        {
            public const string DatabaseError = Error.E0002;
            public const string SelectYearMonth = Error.E0013;
            public const string TermStartAndEndIsConversely = Error.E0014;
            /// <summary>
            /// TargetDataIsEmpty is the warning W0021, not an error.
            /// </summary>
            public const string TargetDataIsEmpty = Exclamentation.W0021;
        }
        public class DepartmentSetting
        {
            public const string DatabaseError = Error.E0002;
            public const string ConfirmDeleteDepartment = Confirmation.C0004;
            /// <summary>
            /// C0005 takes {0}, the name of the target being given a usage.
            /// </summary>
            public const string ConfirmChangePurpose = Confirmation.C0005;
            public const string ConfirmSaveDepartmentSetting = Confirmation.C0006;
            /// <summary>
            /// Used instead of ConfirmSaveDepartmentSetting when the save precedes an export.
            /// </summary>
            public const string ConfirmSaveDepartmentSettingForExport = Confirmation.C0020;
            /// <summary>
            /// E0015 and E0016 cover the two ways department-code numbering can fail: the maximum
            /// has been reached, or the numbering master is empty.
            /// </summary>
            public const string DepartmentCodeOutOfRange = Error.E0015;
            public const string DepartmentCodeMasterIsEmpty = Error.E0016;
            public const string ConfirmMoveSelectedItems = Confirmation.C0007;
            public const string UpdateDepartmentAndLinePurposeSettingCompleted = Information.I0002;
            public const string UpdateDepartmentAndLinePurposeSettingFault = Error.E0017;
            public const string UndefineDepartmentCanNotToCreateDepartment = Error.E0018;
            public const string PurposeSettingTargetNotSelected = Exclamentation.W0029;
            public const string DepartmentCanNotBeSetPurpose = Exclamentation.W0030;
            public const string InvalidCharacterInPurposeText = Error.E0049;
            public const string ExceedMaxCharacterLengthOfPurpose = Error.E0050;
            /// <summary>
            /// Maps to E0051, which needs the department name as {0}. HomeMain's member of the same
            /// name maps to E0052, which takes no argument.
            /// </summary>
            public const string InvalidCharacterInDepartmentName = Error.E0051;
            public const string UndefineDepartmentCanNotMove = Error.E0054;
            public const string LineNumberCanNotMoveToAllLineInfo = Error.E0055;
            public const string InvalidExportFileExtension = Exclamentation.W0003;
            public const string ExportDepartmentSettingCompleted = Information.I0003;
            public const string ExportDepartmentSettingFailed = Error.E0019;

            public const string DepartmentNameIsEmpty = Error.E0035;
            /// <summary>
            /// DepartmentNameTooLong, DepartmentNameHasWrongCharactor and
            /// DepartmentNameHasExistedAlready all need the department name as {0}.
            /// DepartmentNameIsEmpty takes none.
            /// </summary>
            public const string DepartmentNameTooLong = Error.E0036;
            public const string DepartmentNameHasWrongCharactor = Error.E0037;
            public const string DepartmentNameHasExistedAlready = Error.E0038;
            public const string DepartmentCanNotAddDueToHierarchyLevelLimit = Error.E0039;
            public const string DepartmentCanNotMoveDueToHierarchyLevelLimit = Error.E0040;
            /// <summary>
            /// E0056 rejects moving a department under one of its own subordinates.
            /// </summary>
            public const string DepartmentUnmovableToSubordinateDepartment = Error.E0056;
        }
        public class ImportDepartmentSetting
        {
            public const string ConfirmExecuteTakeTime = Confirmation.C0008;
            /// <summary>
            /// These confirmations warn that over-long department and usage names will be stored
            /// truncated, rather than rejecting them.
            /// </summary>
            public const string ConfirmDepartmentNameLength = Confirmation.C0009;
            public const string ConfirmPurposeLength = Confirmation.C0010;

            public const string InvalidLineNumber = Error.E0020;
            /// <summary>
            /// Cancelling is reported as Information I0004, while stopping the process is reported
            /// as the warning W0004.
            /// </summary>
            public const string ImportCanceled = Information.I0004;
            public const string ImportInterrupted = Exclamentation.W0004;
            public const string ImportFailed = Error.E0021;
            public const string ImportCompleted = Information.I0005;
            public const string DatabaseError = Error.E0002;
        }
        public class InitializeDepartmentSetting
        {
            public const string DatabaseError = Error.E0002;
            /// <summary>
            /// C0017 needs two date arguments for the start and end of the period. Each is
            /// formatted as year and two-digit month with the yyyy年MM月 pattern.
            /// </summary>
            public const string ConfirmSureToInitializeDepartmentAndPurposeSetting = Confirmation.C0017;
            public const string InitializeSuccess = Information.I0012;
            public const string InitializeFault = Error.E0032;
            /// <summary>
            /// An empty initialisation target is reported as Information I0014, not as a warning.
            /// </summary>
            public const string DataIsEmpty = Information.I0014;
        }
        public class ExportLineNumberCsvData
        {
            public const string DatabaseError = Error.E0002;
            /// <summary>
            /// ExtensionIsWrong uses E0033, which matches the text of W0003 used by
            /// DepartmentSetting.
            /// </summary>
            public const string ExtensionIsWrong = Error.E0033;
            public const string ExportCompleted = Information.I0013;
            public const string ExportCsvFault = Error.E0034;
            public const string ExportDataIsEmpty = Exclamentation.W0028;
        }
        public class DataImport
        {
            public const string ImportCompleted = Information.I0006;
            /// <summary>
            /// TargetFileNotFoundInSelectedFolder and ImportedCodeTableFile below both resolve to
            /// W0005.
            /// </summary>
            public const string TargetFileNotFoundInSelectedFolder = Exclamentation.W0005;
            public const string InvalidFilenameExistInFolder = Error.E0044;
            public const string InvalidFileFormatOrBillingDataNotFound = Error.E0045;
            public const string TargetFileIsImported = Exclamentation.W0008;
            public const string CodeTableIsObsolete = Exclamentation.W0009;
            public const string CodeTableIsNothing = Exclamentation.W0023;
            public const string ImportFileFailed = Error.E0043;
            /// <summary>
            /// W0011 takes the size threshold as {0} followed by a literal %, so callers pass the
            /// number without a percent sign.
            /// </summary>
            public const string ExceedDatabaseSize = Exclamentation.W0011;
            public const string DatabaseError = Error.E0002;
            /// <summary>請求CSV6枚数が揃っていないで取込処理した時に使用</summary>
            public const string SeparatedFileIsNotEnough = Error.E0042;
            /// <summary>
            /// ImportFolderIsInvalid (E0057) and ImportFileFailed (E0043) are separate entries, so
            /// folder problems and read failures show different codes.
            /// </summary>
            public const string ImportFolderIsInvalid = Error.E0057;
            public const string CodeTableUpdateCompleted = Information.I0007;
            public const string DownloadTargetIsNotExist = Exclamentation.W0012;
            /// <summary>
            /// C0011 takes no arguments.
            /// </summary>
            public const string ComfirmUpdateCodeTable = Confirmation.C0011;
            public const string ServerIsNotAvailable = Error.E0047;
            public const string DownloadFileFailed = Error.E0048;
            public const string FileFormatIsInvalid = Error.E0046;
            public const string FailedToUpdateCodeTable = Error.E0022;
            public const string ImportedCodeTableFile = Exclamentation.W0005;
        }
        public class DeleteMonthlyData
        {
            /// <summary>
            /// C0012 needs the month being deleted as {0}. Its question follows a \r\n line break.
            /// </summary>
            public const string ConfirmDelete = Confirmation.C0012;
            public const string DeleteDataCompleted = Information.I0008;
            public const string DeleteDataFailed = Error.E0023;
            public const string UpdateDataFlgCanNotUpdate = Error.E0024;
            public const string DeleteDataDoesNotExist = Exclamentation.W0016;
            public const string DatabaseError = Error.E0002;
            public const string ShrinkDatabaseFailed = Error.E0008;
        }
        public class SaveBackupData
        {
            public const string ConfirmSureToBackup = Confirmation.C0013;
            public const string BackupCompleted = Information.I0009;
            public const string BackupFailed = Error.E0025;
            public const string UpdateDataFlgCanNotUpdate = Error.E0026;
            /// <summary>
            /// SaveBackupData has several path checks, each with its own entry: wrong file name
            /// format (E0027), forbidden characters (W0024), missing directory (W0025) and invalid
            /// path format (W0027).
            /// </summary>
            public const string FileNameIsWrongFormat = Error.E0027;
            public const string TargetFileHasAlreadyExisted = Exclamentation.W0017;
            public const string TargetDataDoesNotExist = Exclamentation.W0018;
            public const string IncludingInvalidCharsInFileNames = Exclamentation.W0024;
            public const string DirectoryDoesNotExist = Exclamentation.W0025;
            public const string InvalidPathFormat = Exclamentation.W0027;
            public const string DatabaseError = Error.E0002;
            public const string ShrinkDatabaseFailed = Error.E0008;
        }
        public class ReferenceBackup
        {
            public const string ConfirmChangeReferenceDatabase = Confirmation.C0014;
            /// <summary>
            /// ConfirmUpdateBackup is the same C0015 used by App.ConfirmUpdateBackupAtShutdown.
            /// </summary>
            public const string ConfirmUpdateBackup = Confirmation.C0015;
            public const string ReferenceCompleted = Information.I0010;
            public const string BackupFailed = Error.E0028;
            public const string ReferenceFaild = Error.E0029;
            public const string DatabaseError = Error.E0002;
            /// <summary>
            /// DirectoryAccessDenied (E0041) is specific to this screen.
            /// </summary>
            public const string DirectoryAccessDenied = Error.E0041;
        }
        public class QuitBackupReferenceMode
        {
            /// <summary>
            /// C0016 has the same text as C0014, used by ReferenceBackup, apart from the code
            /// prefix.
            /// </summary>
            public const string ConfirmQuitBackupReference = Confirmation.C0016;
            public const string QuitBackupReferenceCompleted = Information.I0011;
            public const string BackupFailed = Error.E0030;
            public const string QuitBackupReferenceFaild = Error.E0031;
            /// <summary>
            /// W0019 is shown when the latest data is already in use, so there is no backup
            /// reference to leave.
            /// </summary>
            public const string NoBackupReferenceMode = Exclamentation.W0019;
            public const string DatabaseError = Error.E0002;
        }
    }
}
