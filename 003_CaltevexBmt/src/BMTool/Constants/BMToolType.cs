/*
 * Enumerates the BMT component kinds. UndefinedType is 0, so a default-initialised value means no
 * component was chosen.
 */
namespace Caltevex.Bmt.BMTool.Constants
{
    /// <summary>
    /// BMT関連を自動ダウンロード機能で指定する際に使用（拡張子削除も）
    /// </summary>
    public enum BMToolType
    {
        UndefinedType = 0
        ,
        BMTool
        ,
        BMTHelp
        ,
        BMTRestore

    }
}
