/*
 * Loads the shipped Localize.txt from the test's base directory into the localizer, then builds
 * MainForm once with locale 1041 and once with 1033, and checks that menu and button texts switch
 * between the Japanese and English strings.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SFAdministrationTool.UI;
using Xunit;

namespace SFAdministrationTool.Tests
{
    public class LocalizeTests
    {
        [Fact]
        public void MainFormFollowsTheShippedJapaneseFile()
        {
            string config = Path.Combine(Path.GetTempPath(), "sfloc" + Guid.NewGuid().ToString("N"));
            // Points the config home at a fresh temp directory, so anything written there stays
            // out of the user's settings and is deleted in finally.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            try
            {
                // As the start does with -l 1041 (the test host has no entry assembly for Dir.ProgramDir)
                string programDir = AppDomain.CurrentDomain.BaseDirectory;
                BelreLio.GetLoc().AddLocalizeSrc(Path.Combine(programDir, "Localize.txt"));
                BelreLio.GetLoc().Locale = 1041;
                using (MainForm form = new MainForm())
                {
                    Assert.Equal("ファイル(&F)", Priv.Get<ToolStripMenuItem>(form, "toolStripMenuItem_File").Text);
                    Assert.Equal("処理(&P)", Priv.Get<ToolStripMenuItem>(form, "toolStripMenuItem_Process").Text);
                    Assert.Equal("接続確認(&C)", Priv.Get<Button>(form, "button_CheckScanFrontConnect").Text);
                }

                BelreLio.GetLoc().Locale = 1033;
                using (MainForm form = new MainForm())
                {
                    Assert.Equal("&File", Priv.Get<ToolStripMenuItem>(form, "toolStripMenuItem_File").Text);
                    Assert.Equal("&Check the connection", Priv.Get<Button>(form, "button_CheckScanFrontConnect").Text);
                }
            }
            finally
            {
                // Puts the locale back to 1033 even when an assertion fails, so the Japanese
                // setting does not carry into other tests.
                BelreLio.GetLoc().Locale = 1033;
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
                if (Directory.Exists(config))
                {
                    Directory.Delete(config, true);
                }
            }
        }
    }
}
