/*
 * Holds a single shared help command and a single shared go-home command in static read-only
 * fields, so every menu binding gets the same instance through the getters.
 */
namespace Caltevex.Bmt.BMTool.Commands.Navigation
{
    /// <summary>
    /// メニューバー階層のコマンドを登録する静的クラス
    /// </summary>
    public static class BMTCommands
    {
        private static readonly HelpCommand _helpCommand = new HelpCommand();

        public static HelpCommand Help { get { return _helpCommand; } }


        /// <summary>
        /// ホーム画面に移動する
        /// </summary>
        private static readonly GoHomeCommand _GoHomeCommand = new GoHomeCommand();

        public static GoHomeCommand GoHome { get { return _GoHomeCommand; } }
        


    }
}
