/*
 * Runs the main window's device list through its real paths: saving on close and reloading at the
 * next start, Export then Import, Delete, and ticking or renaming a device in the grid. Each test
 * gets its own temp folder through XDG_CONFIG_HOME and its own tool mode; the constructor sets
 * both and Dispose puts them back. Private fields and handlers are reached with Priv, and
 * DialogAnswers answers the modal dialogs. Two tests share the saved list within the same test:
 * the first MainForm saves it and a later MainForm loads it back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.UI;
using SFAdministrationTool.Web;
using Xunit;

namespace SFAdministrationTool.Tests
{
    /// <summary>
    /// The saved device list, Export/Import (XML and CSV) and Delete, driven through MainForm as the
    /// program joins them. The application data folder is redirected to a temp folder per test.
    /// </summary>
    public class DeviceListTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so each test class instance gets its
        /// own folder name that is valid on any file system.
        /// </summary>
        readonly string _tmp = Path.Combine(Path.GetTempPath(), "sf_devlist_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The environment value and the tool mode are captured when the instance is built, before
        /// the constructor changes them, so Dispose can restore them for the next test.
        /// </summary>
        readonly string _oldXdg = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        readonly AdminToolMode _oldMode = AdminToolModeInstance.GetInstance()._ToolMode;

        /// <summary>
        /// xUnit builds a new instance for every test, so this setup and Dispose wrap each test on
        /// its own.
        /// </summary>
        public DeviceListTests()
        {
            Directory.CreateDirectory(_tmp);
            // This must be set before Dir.SaveDataFileDir is read. The assertion then stops the
            // test if saves would still go outside the temp folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _tmp);
            Assert.StartsWith(_tmp, Dir.SaveDataFileDir);
            SetMode(AdminToolMode.Normal);
        }

        public void Dispose()
        {
            // The mode lives in a shared singleton, so it is restored here; otherwise a test that
            // switched to DomainAdmin would leak that mode into later tests.
            SetMode(_oldMode);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldXdg);
            Directory.Delete(_tmp, true);
        }

        static void SetMode(AdminToolMode mode) => AdminToolModeInstance.GetInstance()._ToolMode = mode;

        /// <summary>
        /// Reads the form's private list, so tests change exactly the data the form saves and
        /// shows.
        /// </summary>
        static SFDataManager List(MainForm form) => Priv.Get<SFDataManager>(form, "_DataManager");

        /// <summary>Fills the list with one fully set device and one left at the defaults.</summary>
        static void Fill(SFDataManager list)
        {
            // Every setting differs from the defaults, so a field that is lost on the way out or
            // back shows up as a mismatch.
            var a = new ScanFront("sf-a.localhost")
            {
                DevicePassword = "dev-42", WebAppPort = "8080", WebAppPortSSL = "8443",
                WebAppBase = "webapp-a", AccessMode = WebMenuAccessMode.HTTP, Active = true,
            };
            a.Administrator.Name = "admin-a";
            // The comma, quote, equals sign and non-ASCII letter all need quoting or encoding in
            // CSV and XML, so a round trip must keep them intact.
            a.Administrator.Password = "Pa,ss\"wörd=";
            list.AddScanFront(a);
            list.AddScanFront(new ScanFront("sf-b.localhost"));
        }

        /// <summary>
        /// Gives one line per device in list order, for example "sf-b.localhost|...|False" for the
        /// default device. With credentials false, name and password become "-" so lists from a
        /// mode that drops them can still be compared.
        /// </summary>
        static string[] Describe(SFDataManager list, bool credentials = true) =>
            Enumerable.Range(0, list.ScanFrontCount).Select(list.GetScanFront).Select(sf => string.Join("|",
                sf.HostName, credentials ? sf.Administrator.Password : "-", credentials ? sf.Administrator.Name : "-",
                sf.DevicePassword, sf.WebAppPort, sf.WebAppPortSSL, sf.WebAppBase, sf.AccessMode, sf.Active)).ToArray();

        /// <summary>Shows the main window and closes it, so FormClosing saves the list.</summary>
        static void ShowAndClose(MainForm form)
        {
            form.Show();
            // DoEvents pumps the queued messages, so the window's load handling finishes before
            // Close raises FormClosing.
            Application.DoEvents();
            form.Close();
            form.Dispose();
        }

        [Fact]
        public void ListSavedOnClosingLoadsAtNextStart_EachModeInItsOwnFile()
        {
            using (var answers = new DialogAnswers())
            {
                var normal = new MainForm();
                Fill(List(normal));
                string[] saved = Describe(List(normal));
                ShowAndClose(normal);
                // A new MainForm loads the file that the closed one just saved.
                Assert.Equal(saved, Describe(List(new MainForm())));

                // Domain administrator mode starts from its own file, which keeps no password.
                SetMode(AdminToolMode.DomainAdmin);
                var domain = new MainForm();
                // Starting empty while the Normal file already holds two devices shows that this
                // mode reads a separate file.
                Assert.Equal(0, List(domain).ScanFrontCount);
                Fill(List(domain));
                string[] savedDomain = Describe(List(domain), credentials: false);
                ShowAndClose(domain);
                // The check looks for an attribute named exactly " Password=" in the raw XML.
                Assert.DoesNotContain(" Password=", File.ReadAllText(Path.Combine(Dir.SaveDataFileDir, "SFAdminDataRestore_DomainAdminMode.xml")));
                var reloaded = List(new MainForm());
                Assert.Equal(savedDomain, Describe(reloaded, credentials: false));
                Assert.All(Enumerable.Range(0, reloaded.ScanFrontCount), i => Assert.Empty(reloaded.GetScanFront(i).Administrator.Password ?? ""));

                SetMode(AdminToolMode.Normal);
                // Switching back must load the Normal file unchanged, which shows the DomainAdmin
                // save did not overwrite it.
                Assert.Equal(saved, Describe(List(new MainForm())));
                // A count of zero means no save or load step showed a message box.
                Assert.Equal(0, answers.MessageBoxes);
            }
        }

        /// <summary>
        /// Exports the main window's list as the Export menu does below its file dialog, then imports
        /// the file into a fresh main window as the Import menu does (FromXML/FromCSV, then
        /// ItemIportMenu_Click: confirmation, ProcessForm's import, result).
        /// </summary>
        SFDataManager ExportThenImport(string ext)
        {
            var source = new MainForm();
            Fill(List(source));
            string file = Path.Combine(_tmp, "devices" + ext);
            // The Export menu picks CSV or XML by the extension; this helper does the same,
            // because both forms share one set of steps.
            if (ext == ".csv") List(source).ToCSV(file); else List(source).ToXML(file);

            var target = new MainForm();
            // The Import menu loads the file into this separate _ImportData list before
            // ItemIportMenu_Click merges it into _DataManager.
            var importData = Priv.Get<SFDataManager>(target, "_ImportData");
            if (ext == ".csv") importData.FromCSV(file); else importData.FromXML(file);
            // OK is clicked on the confirmation and then on the result dialog, so the import runs
            // to the end without stopping.
            using (var answers = new DialogAnswers()
                .On<ConfirmationForm>(f => Priv.Get<Button>(f, "button_OK").PerformClick())
                .On<ProcessResultForm>(f => Priv.Get<Button>(f, "button_OK").PerformClick()))
            {
                Priv.Call(target, "ItemIportMenu_Click", ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.ItemImport, file));
                Assert.Equal(0, answers.MessageBoxes);
            }
            return List(target);
        }

        [Fact]
        public void ExportToXmlThenImport_BringsBackDevicesAndSettings()
        {
            var expected = new SFDataManager();
            Fill(expected);
            // Both sides come from Fill, so the XML round trip must reproduce every field,
            // credentials included.
            Assert.Equal(Describe(expected), Describe(ExportThenImport(".xml")));
        }

        [Fact]
        public void ExportToCsvThenImport_BringsBackItsColumns_PasswordEncryptedInTheFile()
        {
            // The CSV carries host, administrator password (encrypted), device password, base and port;
            // the rest comes back at the defaults. The device password is written as plain text.
            var expected = new SFDataManager();
            Fill(expected);
            // This loop builds the expected result: every field the CSV does not carry is reset to
            // the value an import gives it.
            for (int i = 0; i < expected.ScanFrontCount; i++)
            {
                var sf = expected.GetScanFront(i);
                sf.Administrator.Name = string.Empty;
                sf.WebAppPortSSL = "50443";
                sf.AccessMode = WebMenuAccessMode.HTTPS;
                sf.Active = false;
            }
            Assert.Equal(Describe(expected), Describe(ExportThenImport(".csv")));
            // The administrator password from Fill must not appear as plain text anywhere in the
            // exported file.
            Assert.DoesNotContain("wörd", File.ReadAllText(Path.Combine(_tmp, "devices.csv")));
        }

        [Fact]
        public void Delete_AfterYes_RemovesOnlyCheckedDevices_AfterNo_Nothing()
        {
            var main = new MainForm();
            var list = List(main);
            // Devices 1, 2 and 4 are checked and device 3 is not, so the expected result is a
            // single survivor in the middle.
            foreach (var (host, check) in new[] { ("sf-1.localhost", true), ("sf-2.localhost", true), ("sf-3.localhost", false), ("sf-4.localhost", true) })
            {
                list.AddScanFront(new ScanFront(host) { Active = check });
            }

            using (var answers = new DialogAnswers())
            {
                // Without a Yes answer, the one confirmation box appears and the list stays at
                // four.
                Priv.Call(main, "toolStripMenuItem_DeleteData_Click", null, EventArgs.Empty);
                Assert.Equal(1, answers.MessageBoxes);
            }
            Assert.Equal(4, list.ScanFrontCount);

            // AnswerYes answers only the message box; any other form opened here is left alone.
            using (new DialogAnswers().On<Form>(AnswerYes))
            {
                Priv.Call(main, "toolStripMenuItem_DeleteData_Click", null, EventArgs.Empty);
            }
            Assert.Equal(1, _yesAnswers);
            Assert.Equal(new[] { "sf-3.localhost" }, Enumerable.Range(0, list.ScanFrontCount).Select(i => list.GetScanFront(i).HostName));
            // The grid must be rebuilt after the delete, leaving one row for the one device left.
            Assert.Equal(1, Priv.Get<DataGridView>(main, "dataGridView1").Rows.Count);
        }

        /// <summary>Shows a main window listing three unchecked devices.</summary>
        static MainForm ShowUnchecked(out DataGridView grid)
        {
            var main = new MainForm();
            foreach (string host in new[] { "sf-1.localhost", "sf-2.localhost", "sf-3.localhost" })
                List(main).AddScanFront(new ScanFront(host));
            // The grid is filled before Show so its rows exist when the window first lays out.
            Priv.Call(main, "UpdateGridView");
            main.Show();
            // Cell display rectangles are only valid once the shown grid has laid out.
            Application.DoEvents();
            grid = Priv.Get<DataGridView>(main, "dataGridView1");
            return main;
        }

        /// <summary>
        /// Returns the Active flag of each device in list order, which the checkbox column shows.
        /// </summary>
        static bool[] Ticked(MainForm main) => Enumerable.Range(0, List(main).ScanFrontCount).Select(i => List(main).GetScanFront(i).Active).ToArray();

        [Fact]
        public void ClickingACheckBox_ChecksTheDeviceAtOnce()
        {
            using (var main = ShowUnchecked(out var grid))
            {
                int column = Priv.Get<DataGridViewColumn>(main, "Column_Active").Index;
                foreach (int row in new[] { 0, 2 })
                {
                    // A mouse click in the middle of the box, as Mono's grid receives it.
                    var cell = grid.GetCellDisplayRectangle(column, row, false);
                    var box = grid[column, row].ContentBounds;
                    // The click point is the cell's screen origin plus the checkbox content offset
                    // plus half its size. For example, a cell at x=100 with a box at X=20 and
                    // width 13 gives x=126.
                    var click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + box.X + box.Width / 2, cell.Y + box.Y + box.Height / 2, 0);
                    // The protected handlers are called in the order a real click arrives, so the
                    // grid commits the tick as it would for the mouse.
                    foreach (string raise in new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" })
                        Priv.Call(grid, raise, click);
                }
                Assert.Equal(new[] { true, false, true }, Ticked(main));
                // The connection check button turns on once at least one device is checked.
                Assert.True(Priv.Get<Button>(main, "button_CheckScanFrontConnect").Enabled);
            }
        }

        [Fact]
        public void SpaceOnAHostName_RenamesTheDevice_AndTicksNoBox()
        {
            using (var main = ShowUnchecked(out var grid))
            using (new DialogAnswers().On<ChangeHostNameForm>(f =>
            {
                Priv.Get<TextBox>(f, "textBox_Name").Text = "sf-renamed.localhost";
                Priv.Get<Button>(f, "button_OK").PerformClick();
            }))
            {
                // The current cell is on row 1's host name, so Space goes to that cell and not to
                // a checkbox.
                grid.CurrentCell = grid[Priv.Get<DataGridViewColumn>(main, "Column_Hostname").Index, 1];
                Priv.Call(grid, "OnKeyDown", new KeyEventArgs(Keys.Space));
                Assert.Equal("sf-renamed.localhost", List(main).GetScanFront(1).HostName);
                // Space on a host name opens the rename dialog and must not toggle Active on any
                // row.
                Assert.Equal(new[] { false, false, false }, Ticked(main));
            }
        }

        /// <summary>
        /// Counts message boxes that AnswerYes answered, so a test can tell that exactly one
        /// question was asked.
        /// </summary>
        int _yesAnswers;

        /// <summary>Answers Mono's message box (an internal MessageBoxForm) with Yes; other forms untouched.</summary>
        void AnswerYes(Form f)
        {
            // The message box class is internal to Mono, so it can only be matched by its type
            // name.
            if (f.GetType().Name != "MessageBoxForm")
            {
                return;
            }
            _yesAnswers++;
            // The Yes button is found by its DialogResult or by its caption with any "&" mnemonic
            // removed.
            Button yes = f.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.Yes || b.Text.Replace("&", "") == "Yes");
            // If no Yes button is found, setting DialogResult still closes the modal box with Yes.
            if (yes != null) yes.PerformClick(); else f.DialogResult = DialogResult.Yes;
        }
    }
}
