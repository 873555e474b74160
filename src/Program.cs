/*
 * Starts the Windows Forms application. It takes an optional culture from the command line and
 * loads translations for the UI culture. It then initializes the mode singleton and runs the main
 * window until that window closes.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using SFAdministrationTool.UI;

namespace SFAdministrationTool
{
    static class Program
    {
        /// <summary>
        /// プログラムと同じフォルダに置く翻訳ファイル
        /// </summary>
        private const string LOCALIZE_FILENAME = "Localize.txt";

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // -l LCID で表示言語を指定する
            CultureInfo culture = Utility.GetCultureInfoFromArgs();
            // Without a culture argument the thread keeps the system cultures, and translation
            // follows the current UI culture.
            if (culture != null)
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            // Comes after the culture is set, so the chosen language is the one loaded.
            InitializeLocalize(Thread.CurrentThread.CurrentUICulture);

            // 保存ファイル名とメッセージはモードで変わるため、フォームより先に初期化する
            AdminToolModeInstance.GetInstance().Init();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// 翻訳ファイルを読み込み、表示言語を設定する（最初のフォームより前に呼ぶ）
        /// </summary>
        internal static void InitializeLocalize(CultureInfo culture)
        {
            // The translation file is read from the program folder, and the locale is set only
            // after the source is added.
            BelreLio.GetLoc().AddLocalizeSrc(Dir.ProgramDir + LOCALIZE_FILENAME);
            BelreLio.GetLoc().Locale = culture.LCID;
        }
    }
}
