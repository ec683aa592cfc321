/*
 * Moves billing detail data out of the working transaction database into dump files. Backup clears
 * the output databases, saves the chosen year-month range (or everything) into them, has the
 * server back up each of the three output databases into a timestamped work folder, puts the dumps
 * at the destination, and only then deletes the same range from the working database. The Fill
 * methods load state into public properties, and every public method reports failure by logging
 * and returning false instead of throwing. Each operation opens its own SaveBackupDataDataAccess
 * and disposes it when done.
 */
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess;
using Caltevex.Bmt.Model.DataAccess.Dbml.Masters;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Transactions;

namespace Caltevex.Bmt.Model.Model.Backup
{
    public class SaveBackupDataModel
    {
        /// <summary>
        /// Range passes the start and end months to every delete and save call; All leaves them
        /// null.
        /// </summary>
        private enum BackupMode
        {
            All,
            Range
        }

        /// <summary>
        /// Appended to a dump file's name while it is set aside, so a.bak_S1 becomes a.bak_S1_BK.
        /// </summary>
        private const string DumpFileBackupSuffix = "_BK";
        /// <summary>
        /// Each suffix is joined to the backup path with an underscore to name one of the three
        /// dump files, one per output database.
        /// </summary>
        private string _tranDB1DumpFileSuffix;
        private string _tranDB2DumpFileSuffix;
        private string _tranDB3DumpFileSuffix;
        /// <summary>
        /// Database names used only by ShrinkDatabase, alongside the three output databases.
        /// </summary>
        private string _shrinkTargetDatabaseNameTranDB1;
        private string _shrinkTargetDatabaseNameTranDB2;
        private string _shrinkTargetDatabaseNameTranDB3;
        /// <summary>
        /// Output database names, passed to every data access, backed up by ExecuteBackup and
        /// shrunk by ShrinkDatabase.
        /// </summary>
        private string _databaseNameTranOutDB1;
        private string _databaseNameTranOutDB2;
        private string _databaseNameTranOutDB3;
        /// <summary>
        /// Used only by ExecuteBackup to issue the database backups.
        /// </summary>
        private string _saConnectionString;
        private string _mstDBConnectionString;
        private string _tranDBConnectionString;
        private string _tranOutDBConnectionString;
        private string _tableOwnerName;
        /// <summary>
        /// Set when at least one existing dump was renamed aside; reset at the start of each Backup
        /// and decides whether DeleteSavedBackupFile runs.
        /// </summary>
        private bool _isDumpBackupCreate;
        /// <summary>
        /// Parent folder; each Backup creates a timestamped subfolder under it.
        /// </summary>
        private string _tmpBaseFolderPath;
        /// <summary>
        /// Per-run state set at the start of Backup and read by the file helpers, so those helpers
        /// only make sense during a Backup call.
        /// </summary>
        private string _tmpFolderPath;
        private string _tmpFilePath;
        private string _filePath;

        /// <summary>
        /// Filled by FillYearMonthList and null until then.
        /// </summary>
        public List<DateTime> YearMonthList { get; private set; }

        /// <summary>
        /// True only when the system record points at the backup connection and its data-updated
        /// flag is on.
        /// </summary>
        public bool IsBackupDataUpdated { get; private set; }

        /// <summary>
        /// Read from 参照ファイル名 and reused as the destination by UpdateBackup.
        /// </summary>
        public string ReferencedBackupFilePath { get; private set; }

        /// <summary>
        /// Only stores the settings; no database or file is touched until a method is called.
        /// </summary>
        public SaveBackupDataModel(string tableOwnerName, string saConnectionString, string mstDBConnectionString, string tranDBConnectionString, string tranOutDBConnectionString, string tranDB1DumpFileSuffix, string tranDB2DumpFileSuffix, string tranDB3DumpFileSuffix, string shrinkTargetDatabaseNameTranDB1, string shrinkTargetDatabaseNameTranDB2, string shrinkTargetDatabaseNameTranDB3, string databaseNameTranOutDB1, string databaseNameTranOutDB2, string databaseNameTranOutDB3, string tmpFolderPath)
        {
            _tableOwnerName = tableOwnerName;
            _saConnectionString = saConnectionString;
            _mstDBConnectionString = mstDBConnectionString;
            _tranDBConnectionString = tranDBConnectionString;
            _tranOutDBConnectionString = tranOutDBConnectionString;
            _tranDB1DumpFileSuffix = tranDB1DumpFileSuffix;
            _tranDB2DumpFileSuffix = tranDB2DumpFileSuffix;
            _tranDB3DumpFileSuffix = tranDB3DumpFileSuffix;
            _shrinkTargetDatabaseNameTranDB1 = shrinkTargetDatabaseNameTranDB1;
            _shrinkTargetDatabaseNameTranDB2 = shrinkTargetDatabaseNameTranDB2;
            _shrinkTargetDatabaseNameTranDB3 = shrinkTargetDatabaseNameTranDB3;
            _databaseNameTranOutDB1 = databaseNameTranOutDB1;
            _databaseNameTranOutDB2 = databaseNameTranOutDB2;
            _databaseNameTranOutDB3 = databaseNameTranOutDB3;
            _tmpBaseFolderPath = tmpFolderPath;
        }

        public bool FillYearMonthList()
        {
            Logger.TraceBeginMethod(GetType());

            try
            {
                using (SaveBackupDataDataAccess da = new SaveBackupDataDataAccess(_mstDBConnectionString, _tranDBConnectionString, _tranOutDBConnectionString, _tableOwnerName, _databaseNameTranOutDB1, _databaseNameTranOutDB2, _databaseNameTranOutDB3))
                {
                    // If the query throws, the assignment never happens and YearMonthList keeps
                    // its previous value.
                    this.YearMonthList = da.GetYearMonthList();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }

            return true;
        }

        /// <summary>
        /// Opens and disposes a data access on each call, so every caller gets a fresh read of the
        /// system management record.
        /// </summary>
        private システム管理Ｍ GetSystemManagement()
        {
            using (SaveBackupDataDataAccess da = new SaveBackupDataDataAccess(_mstDBConnectionString, _tranDBConnectionString, _tranOutDBConnectionString, _tableOwnerName, _databaseNameTranOutDB1, _databaseNameTranOutDB2, _databaseNameTranOutDB3))
            {
                return da.GetSystemManagement();
            }
        }

        public bool FillReferencedBackupFilePath()
        {
            Logger.TraceBeginMethod(GetType());

            try
            {
                // Any exception, including one from the lookup, is logged and yields false with
                // the property unchanged.
                ReferencedBackupFilePath = GetSystemManagement().参照ファイル名;
            }
            catch (Exception e)
            {
                Logger.Error(e.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }

            return true;
        }

        public bool FillIsBackupDataUpdated()
        {
            Logger.TraceBeginMethod(GetType());

            try
            {
                // GetSystemManagement runs twice here, so the two fields come from two separate
                // reads.
                this.IsBackupDataUpdated = GetSystemManagement().接続先DB == SystemManagement.ConnectionDB.Backup && GetSystemManagement().データ更新フラグ == SystemManagement.DateUpdatedFlg.On;
            }
            catch (Exception e)
            {
                Logger.Error(e.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }

            return true;
        }

        public bool InitializeSystemManagement(string screenId, bool isStartup = true)
        {
            Logger.TraceBeginMethod(GetType(), screenId, isStartup);

            try
            {
                using (SaveBackupDataDataAccess da = new SaveBackupDataDataAccess(_mstDBConnectionString, _tranDBConnectionString, _tranOutDBConnectionString, _tableOwnerName, _databaseNameTranOutDB1, _databaseNameTranOutDB2, _databaseNameTranOutDB3))
                {
                    // isStartup goes straight through to the data access; this method adds only
                    // tracing and the false-on-exception result.
                    da.InitializeSystemManagement(screenId, isStartup);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }

            return true;
        }

        public bool Backup(string filePath, DateTime termStartYearMonth, DateTime termEndYearMonth)
        {
            Logger.TraceBeginMethod(GetType(), filePath, termStartYearMonth, termEndYearMonth);

            // The months are converted to strings inside the private overload.
            bool result = Backup(filePath, BackupMode.Range, termStartYearMonth, termEndYearMonth);

            Logger.TraceEndMethod(GetType());

            return result;
        }

        public bool UpdateBackup()
        {
            Logger.TraceBeginMethod(GetType());

            // If the destination cannot be read, nothing is backed up and false is returned.
            if (!FillReferencedBackupFilePath())
            {
                Logger.TraceEndMethod(GetType());
                return false;
            }

            // All mode dumps every period to the referenced path, with no month filter.
            bool result = Backup(ReferencedBackupFilePath, BackupMode.All);

            Logger.TraceEndMethod(GetType());

            return result;
        }

        public bool ShrinkDatabase()
        {
            Logger.TraceBeginMethod(GetType());
            try
            {
                // The six shrinks run in order; the first exception stops the rest and returns
                // false.
                var dbOptimizer = DatabaseOptimizer.GetInstance();
                dbOptimizer.ShrinkDatabase(_shrinkTargetDatabaseNameTranDB1);
                dbOptimizer.ShrinkDatabase(_shrinkTargetDatabaseNameTranDB2);
                dbOptimizer.ShrinkDatabase(_shrinkTargetDatabaseNameTranDB3);
                dbOptimizer.ShrinkDatabase(_databaseNameTranOutDB1);
                dbOptimizer.ShrinkDatabase(_databaseNameTranOutDB2);
                dbOptimizer.ShrinkDatabase(_databaseNameTranOutDB3);
            }
            catch (Exception e)
            {
                Logger.Error(e.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }

            return true;
        }

        /// <summary>
        /// Each database step runs in its own RequiresNew scope, so a later failure does not roll
        /// back an earlier committed step. The working data is deleted last, after the dumps exist
        /// at the destination; any exception before that leaves it in place and returns false.
        /// </summary>
        private bool Backup(string filePath, BackupMode mode, DateTime? termStartDateTime = null, DateTime? termEndDateTime = null)
        {
            try
            {
                _filePath = filePath;
                // Work folder named from local time to the second, fourteen digits, under the base
                // folder.
                _tmpFolderPath = Path.Combine(_tmpBaseFolderPath, DateTime.Now.ToString("yyyyMMddHHmmss"));
                // The dump base keeps the destination's file name: destination D:\out\a.bak gives
                // a.bak inside the work folder, and the dumps become a.bak_ plus each suffix.
                _tmpFilePath = Path.Combine(_tmpFolderPath, Path.GetFileName(filePath));

                String termStartYearMonth = null;
                String termEndYearMonth = null;
                // In All mode both strings stay null.
                if (mode == BackupMode.Range)
                {
                    termStartYearMonth = termStartDateTime.ToYearMonthString();
                    termEndYearMonth = termEndDateTime.ToYearMonthString();
                }

                CreateWorkFolder();

                using (SaveBackupDataDataAccess da = new SaveBackupDataDataAccess(_mstDBConnectionString, _tranDBConnectionString, _tranOutDBConnectionString, _tableOwnerName, _databaseNameTranOutDB1, _databaseNameTranOutDB2, _databaseNameTranOutDB3))
                {
                    // 明細出力DBのデータを全件削除します。
                    using (var scope1 = new TransactionScope(TransactionScopeOption.RequiresNew, new TimeSpan(1, 0, 0, 0)))
                    {
                        // DeleteTransactions does not choose a context itself, so the output
                        // context is selected first, and no term arguments are passed here.
                        da.TargetDataContextType = SaveBackupDataDataAccess.DataContextType.TranOutDB1;

                        DeleteTransactions(da);

                        // Completing the scope commits this step on its own; the timeout is one
                        // day (days, hours, minutes, seconds).
                        scope1.Complete();
                    }

                    // 対象期間のデータを明細出力DBへ保存します。
                    using (var scope2 = new TransactionScope(TransactionScopeOption.RequiresNew, new TimeSpan(1, 0, 0, 0)))
                    {
                        // SaveDataToOutDB selects its own context and resets it to None when
                        // finished.
                        SaveDataToOutDB(da, termStartYearMonth, termEndYearMonth);

                        scope2.Complete();
                    }

                    // 既存のダンプファイルを退避します。
                    _isDumpBackupCreate = false;
                    try
                    {
                        // Existing dumps are renamed aside only when the work path and destination
                        // coincide; otherwise new dumps are written in the work folder and copied
                        // over.
                        if (_tmpFilePath == _filePath)
                        {
                            SaveBackupFile();
                        }
                    }
                    catch (Exception)
                    {
                        if (_tmpFilePath == _filePath)
                        {
                            // Puts any renamed dumps back under their original names before
                            // rethrowing.
                            RestoreBackupFile();
                        }
                        throw;
                    }

                    // ダンプファイル作成
                    //   一時フォルダに一時ファイルを作成し、
                    //   それをコピーして、出力先にバックアップファイルを作成します。
                    try
                    {
                        ExecuteBackup();
                    }
                    catch (Exception)
                    {
                        if (_tmpFilePath == _filePath)
                        {
                            // Deletes partly written dumps, then restores the renamed ones; the
                            // outer catch then logs and returns false, so the working data stays.
                            RestoreBackupFile();
                        }
                        throw;
                    }

                    // 作成した一時ファイルを、出力先にコピー
                    if (_tmpFilePath != _filePath)
                    {
                        // Dumps go to the destination before the working data is deleted.
                        CopyDumpFile();
                    }

                    // 退避したファイルがある場合のみ、退避ファイルを削除
                    if (_isDumpBackupCreate)
                    {
                        // Removes the _BK copies once new dumps are in place.
                        DeleteSavedBackupFile();
                    }

                    // バックアップ対象としていた期間のデータを明細DBから削除します。
                    using (var scope1 = new TransactionScope(TransactionScopeOption.RequiresNew, new TimeSpan(1, 0, 0, 0)))
                    {
                        // Switches to the working database for the final range delete.
                        da.TargetDataContextType = SaveBackupDataDataAccess.DataContextType.TranDB1;

                        // Uses the same term strings as the save, so the range that was dumped is
                        // what gets removed; in All mode they are null.
                        DeleteTransactions(da, termStartYearMonth, termEndYearMonth);

                        scope1.Complete();
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure is logged and reported as false; no exception leaves this method.
                Logger.Error(e.ToFormattedMessage());
                return false;
            }
            finally
            {
                try
                {
                    // Runs on success and failure; its own errors are only logged, so they cannot
                    // change the result.
                    DeleteWorkFolder();
                }
                catch (Exception e)
                {
                    Logger.Error(e.ToFormattedMessage());
                }
            }

            return true;
        }

        private void CreateWorkFolder()
        {
            // Reuses the folder if it already exists.
            if (!Directory.Exists(_tmpFolderPath))
            {
                Directory.CreateDirectory(_tmpFolderPath);
            }

            // Windows ACLs do not exist under Mono (GetAccessControl throws PlatformNotSupportedException).
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // On other platforms the folder keeps its default permissions.
                return;
            }

            // Grants Modify to the Everyone group, inherited by subfolders and files, so accounts
            // other than the current process user can write the dumps here.
            FileSystemAccessRule accessRule = new FileSystemAccessRule(
                new NTAccount("Everyone"),
                FileSystemRights.Modify,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None,
                AccessControlType.Allow);
            // Reads the current ACL, adds the rule and writes it back, keeping the existing
            // entries.
            DirectorySecurity security = Directory.GetAccessControl(_tmpFolderPath);
            security.AddAccessRule(accessRule);
            Directory.SetAccessControl(_tmpFolderPath, security);
        }

        private void DeleteWorkFolder()
        {
            if (Directory.Exists(_tmpFolderPath))
            {
                // Recursive delete also removes any dump files left in the work folder.
                Directory.Delete(_tmpFolderPath, true);
            }
        }

        private void ExecuteBackup()
        {
            // 明細出力DB1～3 をそれぞれファイル出力する
            using (SystemDataAccess da = new SystemDataAccess(_saConnectionString))
            {
                // Each output database is backed up over the sa connection to the work path plus
                // an underscore and its suffix.
                da.BackupDB(_databaseNameTranOutDB1, _tmpFilePath + "_" + _tranDB1DumpFileSuffix);
                da.BackupDB(_databaseNameTranOutDB2, _tmpFilePath + "_" + _tranDB2DumpFileSuffix);
                da.BackupDB(_databaseNameTranOutDB3, _tmpFilePath + "_" + _tranDB3DumpFileSuffix);
            }
        }

        /// <summary> システム管理Ｍのデータ更新フラグを更新し、退避業務を実行したことを記録する </summary>
        public bool UpdateSystemManagementsDataUpdateFlg()
        {
            Logger.TraceBeginMethod(GetType());

            try
            {
                using (SaveBackupDataDataAccess da = new SaveBackupDataDataAccess(_mstDBConnectionString, _tranDBConnectionString, _tranOutDBConnectionString, _tableOwnerName, _databaseNameTranOutDB1, _databaseNameTranOutDB2, _databaseNameTranOutDB3))
                {
                    // A default TransactionScope, unlike the one-day scopes in Backup.
                    using (var scope = new TransactionScope())
                    {
                        da.UpdateSystemManagementsDataUpdateFlg();

                        scope.Complete();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(GetType());
            }

            return true;
        }

        /// <summary>
        /// Works on whichever context the caller set in TargetDataContextType and resets it to None
        /// afterwards, so the caller must set it before every call. Null term strings come from All
        /// mode or from the initial output clear.
        /// </summary>
        private void DeleteTransactions(SaveBackupDataDataAccess da, string termStartYearMonth = null, string termEndYearMonth = null)
        {
            // Zero is set on the shared data access before the deletes and stays set for later
            // calls on it.
            da.CommandTimeout = 0;

            // 詳細利用データ情報
            da.DeleteDetailedUsageBill(termStartYearMonth, termEndYearMonth);

            // 詳細明細データ情報
            da.DeleteDetailedPhoneBill(termStartYearMonth, termEndYearMonth);

            // 会社別利用料明細情報
            da.DeleteCompanyUsageBill(termStartYearMonth, termEndYearMonth);

            // 割引表示情報管理
            da.DeleteDiscountDisplay(termStartYearMonth, termEndYearMonth);

            // 部課室情報管理
            da.DeleteDepartmentInfo(termStartYearMonth, termEndYearMonth);

            // 部課室リンク管理
            da.DeleteDepartmentLink(termStartYearMonth, termEndYearMonth);

            // 回線所属情報管理
            da.DeleteDepartmentLineLink(termStartYearMonth, termEndYearMonth);

            // バッチ取込管理
            da.DeleteImportManagement(termStartYearMonth, termEndYearMonth);

            // 番号別明細（明細単位）
            da.DeleteNumberDetail(termStartYearMonth, termEndYearMonth);

            // 集約請求情報（電話帳単位）１レイアウト
            da.DeletePhoneBill(termStartYearMonth, termEndYearMonth);

            // 固定ホスト料金
            da.DeleteHostCharge(termStartYearMonth, termEndYearMonth);

            // 案分明細
            da.DeleteProportionalDivisionDetail(termStartYearMonth, termEndYearMonth);

            // Reset so a later call cannot reuse this context by accident.
            da.TargetDataContextType = SaveBackupDataDataAccess.DataContextType.None;
        }

        private void SaveDataToOutDB(SaveBackupDataDataAccess da, string termStartYearMonth = null, string termEndYearMonth = null)
        {
            // Reads start from the working database context.
            da.TargetDataContextType = SaveBackupDataDataAccess.DataContextType.TranDB1;
            da.CommandTimeout = 0;

            // 詳細利用データ情報
            da.SaveDetailedUsageBill(termStartYearMonth, termEndYearMonth);

            // 詳細明細データ情報
            da.SaveDetailedPhoneBill(termStartYearMonth, termEndYearMonth);

            // 会社別利用料明細情報
            da.SaveCompanyUsageBill(termStartYearMonth, termEndYearMonth);

            // 割引表示情報管理
            da.SaveDiscountDisplay(termStartYearMonth, termEndYearMonth);

            // 部課室情報管理
            da.SaveDepartmentInfo(termStartYearMonth, termEndYearMonth);

            // 部課室リンク管理
            da.SaveDepartmentLink(termStartYearMonth, termEndYearMonth);

            // 回線所属情報管理
            da.SaveDepartmentLineLink(termStartYearMonth, termEndYearMonth);

            // バッチ取込管理
            da.SaveImportManagement(termStartYearMonth, termEndYearMonth);

            // 番号別明細（明細単位）
            da.SaveNumberDetail(termStartYearMonth, termEndYearMonth);

            // 集約請求情報（電話帳単位）１レイアウト
            da.SavePhoneBill(termStartYearMonth, termEndYearMonth);

            // 固定ホスト料金
            da.SaveHostCharge(termStartYearMonth, termEndYearMonth);

            // 案分明細
            da.SaveProportionalDivisionDetail(termStartYearMonth, termEndYearMonth);

            // Reset for the same reason as in DeleteTransactions.
            da.TargetDataContextType = SaveBackupDataDataAccess.DataContextType.None;
        }

        private void CopyDumpFile()
        {
            // Each copy overwrites any dump already at the destination.
            File.Copy(_tmpFilePath + "_" + _tranDB1DumpFileSuffix, _filePath + "_" + _tranDB1DumpFileSuffix, true);
            File.Copy(_tmpFilePath + "_" + _tranDB2DumpFileSuffix, _filePath + "_" + _tranDB2DumpFileSuffix, true);
            File.Copy(_tmpFilePath + "_" + _tranDB3DumpFileSuffix, _filePath + "_" + _tranDB3DumpFileSuffix, true);

            // Creates an empty file at the work path and copies it to the destination itself, so
            // the destination path holds a zero-length file beside its suffixed dumps.
            using (FileStream file = File.Create(_tmpFilePath))
            {
                file.Close();
            }

            File.Copy(_tmpFilePath, _filePath, true);
        }

        /// <summary>
        /// Only called when the work path equals the destination, so these names are also the
        /// destination's dump names.
        /// </summary>
        private void SaveBackupFile()
        {
            // 3つのダンプファイルそれぞれの名前を変更する
            RenameBackupFileToSave(_tmpFilePath + "_" + _tranDB1DumpFileSuffix);
            RenameBackupFileToSave(_tmpFilePath + "_" + _tranDB2DumpFileSuffix);
            RenameBackupFileToSave(_tmpFilePath + "_" + _tranDB3DumpFileSuffix);
        }

        /// <summary>
        /// 1つのバックアップファイルを保存用の名前にする
        /// 今まで保存されていた「...DumpFile.bak」から
        /// 「...DumpFile.bak_BK」にする
        /// </summary>
        /// <param name="backupFilePath"></param>
        private void RenameBackupFileToSave(string backupFilePath)
        {
            String saveFilePath = backupFilePath + DumpFileBackupSuffix;
            if (File.Exists(saveFilePath))
            {
                // A leftover _BK from an earlier run is deleted first, since File.Move throws when
                // the target already exists.
                File.Delete(saveFilePath);
            }

            if (File.Exists(backupFilePath))
            {
                // The flag is set only when a file was actually moved, so a first backup with no
                // earlier dumps leaves it false.
                File.Move(backupFilePath, saveFilePath);
                _isDumpBackupCreate = true;
            }
        }

        /// <summary>
        /// Every call in this class uses the default of true.
        /// </summary>
        private void RestoreBackupFile(Boolean isDeleteBackupFile = true)
        {
            // 3つのダンプファイルそれぞれの名前を元に戻す
            RenameBackupFileToRestore(_tmpFilePath + "_" + _tranDB1DumpFileSuffix, isDeleteBackupFile);
            RenameBackupFileToRestore(_tmpFilePath + "_" + _tranDB2DumpFileSuffix, isDeleteBackupFile);
            RenameBackupFileToRestore(_tmpFilePath + "_" + _tranDB3DumpFileSuffix, isDeleteBackupFile);
        }

        /// <summary>
        /// 1つのバックアップファイルを、一時的な保存用の名前から戻す
        /// 「...DumpFile.bak_BK」から
        /// 「...DumpFile.bak」に戻す
        /// </summary>
        /// <param name="backupFilePath"></param>
        /// <param name="isDeleteBackupFile">元のファイル名のファイルを削除するか</param>
        private void RenameBackupFileToRestore(string backupFilePath, Boolean isDeleteBackupFile)
        {
            // 途中で作った中途ファイルは削除
            if (isDeleteBackupFile && File.Exists(backupFilePath))
            {
                // Removes a partly written dump so the restored file can take its name.
                File.Delete(backupFilePath);
            }

            String saveFilePath = backupFilePath + DumpFileBackupSuffix;
            if (File.Exists(saveFilePath))
            {
                // Missing _BK files are skipped, so dumps that were never set aside are not
                // restored.
                File.Move(saveFilePath, backupFilePath);
            }
        }

        private void DeleteSavedBackupFile()
        {
            // File.Delete does not throw for a missing file, so this succeeds when only some of
            // the three dumps were set aside.
            File.Delete(_tmpFilePath + "_" + _tranDB1DumpFileSuffix + DumpFileBackupSuffix);
            File.Delete(_tmpFilePath + "_" + _tranDB2DumpFileSuffix + DumpFileBackupSuffix);
            File.Delete(_tmpFilePath + "_" + _tranDB3DumpFileSuffix + DumpFileBackupSuffix);
        }
    }
}
