/*
 * Tests the data access classes and LINQ to SQL contexts against the databases set up by Db, using
 * the connection fields on Db and raw SQL through Db.Execute, Db.Scalar and Db.Count. The
 * constructor runs before every test, and each test then seeds rows through a context or the
 * private insert helpers, calls the code under test and reads the results back. The helpers bind
 * their values as @p0, @p1 and so on in the order they are passed.
 */
using System;
using System.Linq;
using System.Text;
using System.Transactions;
using Caltevex.Bmt.Model.DataAccess;
using Caltevex.Bmt.Model.DataAccess.Dbml.Masters;
using Caltevex.Bmt.Model.DataAccess.Dbml.Work;
using Caltevex.Bmt.Tests.Support;
using Xunit;

namespace Caltevex.Bmt.Tests
{
    /// <summary>
    /// The project's own data access against the SQL Server stand-in: LINQ to SQL reads and SubmitChanges,
    /// raw commands with parameters, transaction scopes, the synonyms between databases and ESPRTL_V2.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so Db.Reset runs before each test instead of
        /// once for the class.
        /// </summary>
        public DatabaseTests()
        {
            Db.Reset();
        }

        [Fact]
        public void CodeMastersWrittenInMasterDbAreSeenThroughTheTransactionDb()
        {
            // Every check builds the data access with the same arguments, so only the master rows
            // change between the three checks.
            using (var dao = new DataImportDataAccess(Encoding.GetEncoding("Shift_JIS"), Db.Tran1, Db.Work, Db.Master, Db.Tran3, 1988, 4))
            {
                Assert.False(dao.IsCodeMasterExist());
            }

            // These four code masters get a row each, yet the second check still returns false, so
            // they alone do not satisfy IsCodeMasterExist.
            using (var master = new BMMSTDBDataContext(Db.Master))
            {
                master.請求内訳分類コードＭ.InsertOnSubmit(new 請求内訳分類コードＭ { 請求分類 = 1, 小分類コード = "01", 請求内訳コード = "001", 利用内訳コード = "01" });
                master.内訳コード１Ｍ.InsertOnSubmit(new 内訳コード１Ｍ { 擬似内訳コード = "0001" });
                master.内訳コード２Ｍ.InsertOnSubmit(new 内訳コード２Ｍ { サービス区分コード = "00000002", 擬似内訳コード = "0001" });
                master.利用会社コードＭ.InsertOnSubmit(new 利用会社コードＭ { 利用会社コード = "01" });
                master.SubmitChanges();
            }

            using (var dao = new DataImportDataAccess(Encoding.GetEncoding("Shift_JIS"), Db.Tran1, Db.Work, Db.Master, Db.Tran3, 1988, 4))
            {
                // 各種コードＭ is still empty.
                Assert.False(dao.IsCodeMasterExist());
            }

            using (var master = new BMMSTDBDataContext(Db.Master))
            {
                // This 各種コードＭ row is the only change before the third check, and it turns the
                // result to true.
                master.各種コードＭ.InsertOnSubmit(new 各種コードＭ { テーブル区分コード = "00000004", コード = "30", コード名称１ = "東日本" });
                master.SubmitChanges();
            }

            using (var dao = new DataImportDataAccess(Encoding.GetEncoding("Shift_JIS"), Db.Tran1, Db.Work, Db.Master, Db.Tran3, 1988, 4))
            {
                Assert.True(dao.IsCodeMasterExist());
            }
        }

        [Fact]
        public void SystemManagementUpdatedThroughTransactionDbIsReadFromMasterDb()
        {
            using (var dao = NewBackupDataAccess())
            {
                Assert.Equal(0m, dao.GetSystemManagement().データ更新フラグ);
                // The flag goes from 0 to 1, and 更新業務ＩＤ and 更新日時 are set; 更新業務ＩＤ is trimmed
                // because the value read back can carry padding.
                dao.UpdateSystemManagementsDataUpdateFlg("S99");
                var row = dao.GetSystemManagement();
                Assert.Equal(1m, row.データ更新フラグ);
                Assert.Equal("S99", row.更新業務ＩＤ.Trim());
                Assert.NotNull(row.更新日時);
            }
        }

        [Fact]
        public void TransactionScopeRollsBackUnlessCompleted()
        {
            using (var dao = NewBackupDataAccess())
            {
                // Disposing a scope without Complete rolls the update back, so the flag still
                // reads 0.
                using (new TransactionScope())
                {
                    dao.UpdateSystemManagementsDataUpdateFlg("S98");
                }
                Assert.Equal(0m, dao.GetSystemManagement().データ更新フラグ);

                // Complete before disposal commits, so S97 is read back.
                using (var scope = new TransactionScope())
                {
                    dao.UpdateSystemManagementsDataUpdateFlg("S97");
                    scope.Complete();
                }
                Assert.Equal("S97", dao.GetSystemManagement().更新業務ＩＤ.Trim());
            }
        }

        [Fact]
        public void RecalculationTotalsEachDepartmentWithItsSubDepartments()
        {
            // Worked totals: head has 1000, sales has 250 and the third line has no charge; sales
            // totals 250, head 1000 + 250 = 1250, and all also gives 1250.
            const string all = "0000000000000000";
            const string head = "0000000000000002";
            const string sales = "0000000000000003";
            InsertDepartment(all, "全回線情報", all);
            InsertDepartment(head, "本社", head);
            InsertDepartment(sales, "営業部", head, sales);
            InsertLine("0311111111", head, 1000m);
            InsertLine("0322222222", sales, 250m);
            InsertLine("0333333333", sales, null);

            using (var work = new BMWKDBDataContext(Db.Work))
            {
                // The two month arguments span one month, and S31 is stored as 更新業務ＩＤ on the rows
                // written, as the count below checks.
                work.ESPRTL_V2(201904, 201904, "S31");
            }

            Assert.Equal(1250m, Total(all));
            Assert.Equal(1250m, Total(head));
            Assert.Equal(250m, Total(sales));
            // 集計フラグ becomes 1 only for the line with a charge row.
            Assert.Equal(1m, Db.Scalar("TRANDB1", "SELECT 集計フラグ FROM NEBLT.[部課回線情報リンクＦ] WHERE 電話番号 = @p0", "0322222222"));
            Assert.Equal(0m, Db.Scalar("TRANDB1", "SELECT 集計フラグ FROM NEBLT.[部課回線情報リンクＦ] WHERE 電話番号 = @p0", "0333333333"));
            Assert.Equal(3, Db.Count("TRANDB1", "会社別利用料金Ｆ", "更新業務ＩＤ = @p0", "S31"));
        }

        private static SaveBackupDataDataAccess NewBackupDataAccess()
        {
            return new SaveBackupDataDataAccess(Db.Master, Db.Tran1, Db.Connection("TRANOUTDB1"), "NEBLT", "TRANOUTDB1", "TRANOUTDB2", "TRANOUTDB3");
        }

        /// <summary>
        /// Needs at least one level, because levels[0] on an empty array throws
        /// IndexOutOfRangeException; a missing second level is stored as NULL.
        /// </summary>
        private static void InsertDepartment(string code, string name, params string[] levels)
        {
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課情報Ｆ] (部課コード, 年月, 部課名, 階層コード１, 階層コード２) VALUES (@p0, '201904', @p1, @p2, @p3)",
                code, name, levels[0], levels.Length > 1 ? levels[1] : null);
        }

        /// <summary>
        /// The link row always starts with 集計フラグ 0; a null amount writes no charge row.
        /// </summary>
        private static void InsertLine(string number, string department, decimal? amount)
        {
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課回線情報リンクＦ] (電話番号, 年月, 部課コード, 集計フラグ) VALUES (@p0, '201904', @p1, 0)", number, department);
            if (amount.HasValue)
            {
                Db.Execute("TRANDB1", "INSERT INTO NEBLT.[利用料金内訳Ｆ] (電話番号, 請求年月, 請求企業名, 利用会社名, 請求内訳, 税区分名, 内訳金額, 再掲表示, ダイヤルイン区分, 擬似内訳コード, 親子区分) " +
                    "VALUES (@p0, '201904', 'A社', 'A社', '基本料', '課税', @p1, '0', '0', '0001', 0)", number, amount.Value);
            }
        }

        private static decimal Total(string department)
        {
            return Convert.ToDecimal(Db.Scalar("TRANDB1", "SELECT 請求項目毎金額 FROM NEBLT.[会社別利用料金Ｆ] WHERE 部課＿電話区分 = '1' AND 電話番号 = @p0 AND 請求年月 = '201904'", department));
        }
    }
}
