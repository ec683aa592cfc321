/*
 * One success value and two distinct failure values for a backup reference.
 */
namespace Caltevex.Bmt.BMTool.ViewModels.Backup
{
    public enum ReferenceResult
    {
        Success,
        BackupFailed,
        ReferenceFailed,
    }
}
