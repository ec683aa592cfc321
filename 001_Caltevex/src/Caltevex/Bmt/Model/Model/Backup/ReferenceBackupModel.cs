/*
 * Restores a set of three dump files into the OUT databases and then rebuilds the IN tables while
 * switching system management into backup reference mode. Reference first kills runnable or
 * sleeping sessions on the three OUT databases. It then copies the dumps named after filePath into
 * a timestamped work folder and restores each one. Finally, inside one transaction, it clears and
 * refills the IN tables and records filePath. The private helpers read path fields that Reference
 * sets, so they only make sense during that call. FillDumpFileList is separate and lists the dump
 * files a caller can choose from.
 */
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess;
using Caltevex.Bmt.Model.DataAccess.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Transactions;
using IOPath = System.IO.Path;

namespace Caltevex.Bmt.Model.Model.Backup
{
    public class ReferenceBackupModel
    {
        /// <summary>
        /// The sa connection is used for server-level work (sp_who, kill, restore), while the
        /// master connection goes to ReferenceBackupDataAccess for the IN tables and the mode flag.
        /// </summary>
        private string _saConnectionString;
        private string _mstDBConnectionString;
        private string _tableOwnerName;

        /// <summary>
        /// Each suffix is appended to filePath after an underscore to name one dump file, with one
        /// file per OUT database.
        /// </summary>
        private string _tranDB1DumpFileSuffix;
        private string _tranDB2DumpFileSuffix;
        private string _tranDB3DumpFileSuffix;

        private string _databaseNameTranOutDB1;
        private string _databaseNameTranOutDB2;
        private string _databaseNameTranOutDB3;
        private string _databaseNameTranInDB1;

        /// <summary>
        /// _tmpBaseFolderPath is fixed by the constructor, but the three fields after it are
        /// overwritten on every Reference call, so two concurrent calls on one instance would share
        /// them.
        /// </summary>
        private string _tmpBaseFolderPath;
        private string _tmpFolderPath;
        private string _tmpFilePath;
        private string _filePath;

        /// <summary>
        /// This holds bare file names, not full paths, and stays null until FillDumpFileList has
        /// run.
        /// </summary>
        public List<string> DumpFileList { get; private set; }

        public ReferenceBackupModel(string saConnectionString, string mstDBConnectionString, string tableOwnerName, string tranDB1DumpFileSuffix,
            string tranDB2DumpFileSuffix, string tranDB3DumpFileSuffix, string databaseNameTranOutDB1, string databaseNameTranOutDB2,
            string databaseNameTranOutDB3, string databaseNameTranInDB1, string tmpFolderPath)
        {
            this._saConnectionString = saConnectionString;
            this._mstDBConnectionString = mstDBConnectionString;
            this._tableOwnerName = tableOwnerName;

            this._tranDB1DumpFileSuffix = tranDB1DumpFileSuffix;
            this._tranDB2DumpFileSuffix = tranDB2DumpFileSuffix;
            this._tranDB3DumpFileSuffix = tranDB3DumpFileSuffix;

            this._databaseNameTranOutDB1 = databaseNameTranOutDB1;
            this._databaseNameTranOutDB2 = databaseNameTranOutDB2;
            this._databaseNameTranOutDB3 = databaseNameTranOutDB3;
            this._databaseNameTranInDB1 = databaseNameTranInDB1;

            this._tmpBaseFolderPath = tmpFolderPath;

        }

        /// <summary>
        /// Returns true only when the copy, the restores and the transaction commit all succeed.
        /// Any exception is logged and gives false, and the work folder is removed in both cases.
        /// </summary>
        public bool Reference(string filePath)
        {
            Logger.TraceBeginMethod(this.GetType(), filePath);

            try
            {
                this._filePath = filePath;

                //Create working/tmp directory
                _tmpFolderPath = IOPath.Combine(_tmpBaseFolderPath, DateTime.Now.ToString("yyyyMMddHHmmss"));
                // Only the file name of filePath is kept here. For example, filePath D:\bk\set01
                // with suffix A reads D:\bk\set01_A and writes <work folder>\set01_A.
                _tmpFilePath = IOPath.Combine(_tmpFolderPath, IOPath.GetFileName(filePath));

                //Check BMTDB_OUTDB1/2/3 connection, if has connection then KILL it
                using (SystemDataAccess sysService = new SystemDataAccess(_saConnectionString))
                {
                    List<string> databaseInUse = new List<string> { _databaseNameTranOutDB1, _databaseNameTranOutDB2, _databaseNameTranOutDB3 };
                    // Rows with a null status are dropped before Trim is called, and status is
                    // compared after trimming because sp_who pads it.
                    List<SpWho> spWhos = sysService.GetSpWhoList().Where(s => databaseInUse.Contains(s.dbname)).Where(s => s.status != null).Where(s => s.status.Trim() == "runnable" || s.status.Trim() == "sleeping").ToList();
                    spWhos.ForEach(s =>
                    {
                        // A failed kill, such as for a session that has already ended, is ignored
                        // so the remaining sessions are still killed.
                        try { sysService.KillProcess(s.spid); } catch (Exception) { }
                    });
                }

                //Copy dump file to working directory & Parse dump file to database
                CreateWorkFolder();
                // The order matters: the folder must exist before the copy, and each restore reads
                // the work copy rather than the file at filePath.
                CopyDumpFile();
                // The restores run before and outside the transaction, so if a later step fails,
                // the OUT databases stay restored while the IN tables and the mode flag remain
                // unchanged.
                RestoreDB();
                // Deletes, inserts and the mode flag commit together or not at all. The timeout is
                // one day, and System.Transactions caps it at the machine's maximum timeout. The
                // scope ends before the data access closes its connection, as in SaveBackupDataModel
                // (Mono fails a commit whose enlisted connection was closed first).
                using (ReferenceBackupDataAccess refBkupService = new ReferenceBackupDataAccess(_mstDBConnectionString, _tableOwnerName, _databaseNameTranOutDB1, _databaseNameTranInDB1))
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew, new TimeSpan(1, 0, 0, 0)))
                    {
                        //Delete data in BMTDB_IN
                        DeleteInDB(refBkupService);

                        //Import data to BMTDB_IN tables
                        InsertDataToInDB(refBkupService);

                        //Update SystemManagement
                        refBkupService.UpdateSystemManagementToBackupReferenceMode(_filePath);

                        // If any delete, insert or update throws, Complete is skipped and
                        // disposing the scope rolls everything back.
                        transactionScope.Complete();
                    }
                }
                
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToFormattedMessage());
                return false;
            }
            finally
            {
                // A cleanup failure is only logged; it does not change the value Reference
                // returns.
                try
                {
                    DeleteWorkFolder();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToFormattedMessage());
                }

                Logger.TraceEndMethod(this.GetType());
            }

            return true;
        }

        private void CreateWorkFolder()
        {
            if (!System.IO.Directory.Exists(_tmpFolderPath))
            {
                System.IO.Directory.CreateDirectory(_tmpFolderPath);
            }

            // Windows ACLs do not exist under Mono (GetAccessControl throws PlatformNotSupportedException).
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }

            // The rule grants Everyone read and execute on the folder, and the inheritance flags
            // extend it to the copied dump files and any subfolders.
            System.Security.AccessControl.FileSystemAccessRule readPermission
                = new System.Security.AccessControl.FileSystemAccessRule(
                    new System.Security.Principal.NTAccount("Everyone"),
                    System.Security.AccessControl.FileSystemRights.ReadAndExecute,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None,
                    System.Security.AccessControl.AccessControlType.Allow);

            // The existing ACL is read, extended and written back, so the rules already on the
            // folder are kept.
            DirectorySecurity dSecurity = System.IO.Directory.GetAccessControl(_tmpFolderPath);
            dSecurity.AddAccessRule(readPermission);
            System.IO.Directory.SetAccessControl(_tmpFolderPath, dSecurity);
        }

        private void DeleteWorkFolder()
        {
            if (System.IO.Directory.Exists(_tmpFolderPath))
            {
                // The recursive delete also removes the copied dump files.
                System.IO.Directory.Delete(_tmpFolderPath, true);
            }
        }

        private void CopyDumpFile()
        {
            // Overwrite is on, so a file left in the work folder does not make the copy fail.
            System.IO.File.Copy(_filePath + "_" + _tranDB1DumpFileSuffix, _tmpFilePath + "_" + _tranDB1DumpFileSuffix, true);
            System.IO.File.Copy(_filePath + "_" + _tranDB2DumpFileSuffix, _tmpFilePath + "_" + _tranDB2DumpFileSuffix, true);
            System.IO.File.Copy(_filePath + "_" + _tranDB3DumpFileSuffix, _tmpFilePath + "_" + _tranDB3DumpFileSuffix, true);
        }

        private void RestoreDB()
        {
            using (SystemDataAccess sysDataAccess = new SystemDataAccess(_saConnectionString))
            {
                // The restores run in order 1, 2, 3, and the first failure throws, leaving any
                // later OUT databases unrestored.
                sysDataAccess.RestoreDB(_databaseNameTranOutDB1, _tableOwnerName, _tmpFilePath + "_" + _tranDB1DumpFileSuffix);
                sysDataAccess.RestoreDB(_databaseNameTranOutDB2, _tableOwnerName, _tmpFilePath + "_" + _tranDB2DumpFileSuffix);
                sysDataAccess.RestoreDB(_databaseNameTranOutDB3, _tableOwnerName, _tmpFilePath + "_" + _tranDB3DumpFileSuffix);
            }
        }

        /// <summary>
        /// These deletes run inside the caller's transaction and follow the same table order as
        /// InsertDataToInDB.
        /// </summary>
        private void DeleteInDB(ReferenceBackupDataAccess da)
        {
            da.DeleteDetailedUsageBill();
            da.DeleteDetailedPhoneBill();
            da.DeleteCompanyUsageBill();
            da.DeleteDiscountDisplay();
            da.DeleteDepartmentInfo();
            da.DeleteDepartmentLink();
            da.DeleteDepartmentLineLink();
            da.DeleteImportManagement();
            da.DeleteNumberDetail();
            da.DeletePhoneBill();
            da.DeleteHostCharge();
            da.DeleteProportionalDivisionDetail();
        }

        private void InsertDataToInDB(ReferenceBackupDataAccess da)
        {
            da.InsertDetailedUsageBill();
            da.InsertDetailedPhoneBill();
            da.InsertCompanyUsageBill();
            da.InsertDiscountDisplay();
            da.InsertDepartmentInfo();
            da.InsertDepartmentLink();
            da.InsertDepartmentLineLink();
            da.InsertImportManagement();
            da.InsertNumberDetail();
            da.InsertPhoneBill();
            da.InsertHostCharge();
            da.InsertProportionalDivisionDetail();
        }

        /// <summary>
        /// An extension matches only if it is exactly equal to Path.GetExtension, including the
        /// leading dot and the case. For example, ".dmp" matches a.dmp but not a.DMP or a.dmp.bak.
        /// Names are returned sorted.
        /// </summary>
        public bool FillDumpFileList(string folderPath, string extension)
        {
            Logger.TraceBeginMethod(this.GetType(), folderPath, extension);

            try
            {
                // A missing folder is not treated as an error: the list is empty and the method
                // returns true.
                if (!System.IO.Directory.Exists(folderPath))
                {
                    this.DumpFileList = new List<string>();
                    return true;
                }

                //Fill DumpFileList
                this.DumpFileList = System.IO.Directory.GetFiles(folderPath).Where(p => System.IO.Path.GetExtension(p) == extension).Select(p => System.IO.Path.GetFileName(p)).OrderBy(p => p).ToList();
            }
            catch (System.Exception ex)
            {
                // On failure, the list is reset to empty so that callers never see an earlier
                // result.
                this.DumpFileList = new List<string>();
                Logger.Error(ex.ToFormattedMessage());
                return false;
            }
            finally
            {
                Logger.TraceEndMethod(this.GetType());
            }

            return true;
        }
    }
}
