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
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // -l LCID で表示言語を指定する
            CultureInfo culture = Utility.GetCultureInfoFromArgs();
            if (culture != null)
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
            }

            // 保存ファイル名とメッセージはモードで変わるため、フォームより先に初期化する
            AdminToolModeInstance.GetInstance().Init();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
