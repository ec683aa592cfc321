/*
 * Takes the system out of backup reference mode by having QuitBackupReferenceModeDataAccess update
 * system management through the master connection string. QuitBackupReference reports the outcome
 * as a bool and does not throw: any exception from creating, using or disposing the data access is
 * logged and becomes false. Every call is bracketed by begin and end trace lines.
 */
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess;

namespace Caltevex.Bmt.Model.Model.Backup
{
    public class QuitBackupReferenceModeModel
    {
        private string _mstDBConnectionString;

        public QuitBackupReferenceModeModel(string mstDBConnectionString)
        {
            this._mstDBConnectionString = mstDBConnectionString;
        }

        public bool QuitBackupReference()
        {
            Logger.TraceBeginMethod(this.GetType());

            try
            {
                using (QuitBackupReferenceModeDataAccess sysmgtService = new QuitBackupReferenceModeDataAccess(_mstDBConnectionString))
                {
                    sysmgtService.UpdateSystemManagementToQuitBackupReferenceMode();
                }
            }
            catch (System.Exception ex)
            {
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
