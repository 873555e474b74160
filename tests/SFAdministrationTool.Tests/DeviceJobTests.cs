using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.UI;
using SFAdministrationTool.Web;
using Xunit;
using Job = SFAdministrationTool.Process.ProcessInstructionCreator.Type;

namespace SFAdministrationTool.Tests
{
    /// <summary>
    /// Each device job run through the program's own code (ProcessForm, MainForm, SFDetailForm)
    /// against stand-in ScanFront 400 devices, each on its own loopback address.
    /// </summary>
    public class DeviceJobTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance, so no two tests share files even when they run side by side.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), "DeviceJobTests_" + Guid.NewGuid().ToString("N"));

        public DeviceJobTests()
        {
            Directory.CreateDirectory(_folder);
            // MainForm loads its saved list from the application data folder: keep it in the test's folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
        }

        public void Dispose()
        {
            // The environment variable is process-wide, so it is cleared before the folder goes.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void CheckConnection_EndsEachDeviceInTheStateOfWhatAnswers()
        {
            using (var device = new StandInDevice("127.0.0.31"))
            using (var older = new StandInDevice("127.0.0.32", "--older-model"))
            using (var remoteOff = new StandInDevice("127.0.0.33", "--remote-off"))
            {
                ScanFront ok = device.NewScanFront(), wrongPassword = device.NewScanFront();
                wrongPassword.Administrator.Password = "wrong";
                // The reserved .invalid top-level domain never resolves, which makes this the
                // NotFound case.
                ScanFront noHost = new ScanFront("nohost.invalid") { Active = true };
                ScanFront nothingListens = new ScanFront("127.0.0.39") { Active = true };
                ScanFront olderModel = older.NewScanFront(), denied = remoteOff.NewScanFront();

                // One batch runs all six devices; each must still end in its own state, so one
                // failure does not stop the others.
                RunBatch(ProcessInstructionCreator.Create(Job.CheckConnection, string.Empty),
                    ok, wrongPassword, noHost, nothingListens, olderModel, denied);

                AssertState(ok, CurrentStatus.Connect, 0);
                AssertState(wrongPassword, CurrentStatus.PasswordIncorrect, 18);
                AssertState(noHost, CurrentStatus.NotFound, 1);
                AssertState(nothingListens, CurrentStatus.InvalidHost, 8);
                AssertState(olderModel, CurrentStatus.InvalidHost, 22);
                AssertState(denied, CurrentStatus.DenyRemoteOperation, 20);
            }
        }

        [Fact]
        public void Details_ShowTheDevicesUsersAndWebApplicationVersion()
        {
            // The two --user options and --version set what the device reports, so the expected
            // rows below come straight from these arguments.
            using (var device = new StandInDevice("127.0.0.34",
                "--user", "alice=ldap.example", "--user", "bob=ad.example", "--version", "3.2.1"))
            using (var main = new MainForm())
            {
                string[] users = null, versions = null;
                // The details handler reads the user grid and then clicks Versions, which opens
                // VersionInfoForm; that form's handler reads the list and clicks OK before the
                // details form is closed.
                using (var answers = new DialogAnswers()
                    .On<SFDetailForm>(f =>
                    {
                        users = GridRows(f, "dataGridView1", "Column_UserName", "Column_AuthServer");
                        Priv.Get<Button>(f, "button_Versions").PerformClick();
                        Priv.Get<Button>(f, "button_Close").PerformClick();
                    })
                    .On<VersionInfoForm>(f =>
                    {
                        versions = Priv.Get<ListView>(f, "listView_Versions").Items.Cast<ListViewItem>()
                            .Select(i => i.Text + " " + i.SubItems[1].Text).ToArray();
                        Priv.Get<Button>(f, "button_OK").PerformClick();
                    }))
                {
                    ClickDetails(main, device.NewScanFront());
                    // No message box means no error dialog appeared along the way.
                    Assert.Equal(0, answers.MessageBoxes);
                }
                Assert.Equal(new[] { "alice|ldap.example", "bob|ad.example" }, users);
                Assert.Equal(new[] { "App 3.2.1" }, versions);
            }
        }

        [Fact]
        public void Details_OfADeviceHeldByAnotherAdministrator_EndInUseByAnotherUser()
        {
            using (var device = new StandInDevice("127.0.0.35", "--held"))
            using (var main = new MainForm())
            {
                bool detailsShown = false;
                ScanFront sf = device.NewScanFront();
                using (var answers = new DialogAnswers().On<SFDetailForm>(f => { detailsShown = true; f.Close(); }))
                {
                    ClickDetails(main, sf);
                    Assert.Equal(1, answers.MessageBoxes); // "Failed to connect." instead of the details
                }
                Assert.False(detailsShown);
                AssertState(sf, CurrentStatus.InUseByAnotherUser, 21);
            }
        }

        [Fact]
        public void OpenWebMenu_HandsTheDevicesAddressToXdgOpen_ButNothingWhereNoDeviceRuns()
        {
            // A stand-in xdg-open first on PATH notes each address that it is handed.
            string bin = Path.Combine(_folder, "bin"), opened = Path.Combine(_folder, "opened.txt");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), $"#!/bin/sh\necho \"$1\" >> '{opened}'\n");
            // File.WriteAllText creates the script without the execute bit; WaitForExit makes sure
            // chmod is done before anything runs the script.
            System.Diagnostics.Process.Start("chmod", $"+x \"{Path.Combine(bin, "xdg-open")}\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Putting the folder first makes this script win over any real xdg-open; PATH is
            // process-wide, so the finally block restores it.
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
            try
            {
                using (var device = new StandInDevice("127.0.0.43"))
                using (var main = new MainForm())
                {
                    using (var answers = new DialogAnswers())
                    {
                        // The first click goes to an address where nothing listens, so it must
                        // give one message box and hand nothing to xdg-open; the second click must
                        // add no box.
                        ClickCell(main, new ScanFront("127.0.0.39") { Active = true }, "Column_OpenWebMenu");
                        Assert.Equal(1, answers.MessageBoxes); // "Failed to connect."
                        ClickCell(main, device.NewScanFront(), "Column_OpenWebMenu");
                        Assert.Equal(1, answers.MessageBoxes);
                    }
                    // xdg-open runs as a separate process, so this polls every 50 ms for up to 10
                    // seconds for its file; if the file never appears, ReadAllLines throws.
                    for (var watch = Stopwatch.StartNew(); !File.Exists(opened) && watch.ElapsedMilliseconds < 10000;)
                        Thread.Sleep(50);
                    Assert.Equal(new[] { "https://127.0.0.43:50443/" }, File.ReadAllLines(opened));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void BackupAllSettings_RestoredOntoAnotherDevice_ChangesWhatItsDetailsShow()
        {
            using (var source = new StandInDevice("127.0.0.36", "--user", "alice=ldap.example", "--version", "2.0.0"))
            using (var target = new StandInDevice("127.0.0.37", "--user", "bob=ad.example", "--version", "1.0.0"))
            {
                ScanFront from = source.NewScanFront(), to = target.NewScanFront();

                // The folder given to the backup job is the test folder itself, so the two backup
                // files land next to nothing else.
                RunBatch(ProcessInstructionCreator.Create(Job.BatchBackUpAllSettings, _folder), from, to);
                AssertState(from, CurrentStatus.Connect, 0);
                AssertState(to, CurrentStatus.Connect, 0);
                string[] files = Directory.GetFiles(_folder).OrderBy(f => f).ToArray();
                Assert.Equal(2, files.Length);
                // The 14 digits are the yyyyMMddHHmmss stamp, and .dat is the extension the job
                // appends.
                Assert.Matches(@"^127\.0\.0\.36_\d{14}\.dat$", Path.GetFileName(files[0]));
                Assert.Matches(@"^127\.0\.0\.37_\d{14}\.dat$", Path.GetFileName(files[1]));

                // Restoring the source's file onto the target must replace the target's user bob
                // and version 1.0.0 with alice and 2.0.0.
                RunBatch(ProcessInstructionCreator.Create(Job.BatchRestoreAllSettings, files[0]), to);
                AssertState(to, CurrentStatus.Connect, 0);
                Assert.True(target.Printed("restored settings"));
                // Reads the users and versions back from the device, so the assertions below see
                // the device's state after the restore.
                GetUserInformations(to);
                Assert.Equal(new[] { "alice ldap.example" }, to.User.Select(u => u.Name + " " + u.AuthServer));
                Assert.Equal(new[] { "App 2.0.0" }, to.Versions.Select(v => v.Name + " " + v.Version));

                // A file that lacks the settings header is refused by the device, which the
                // program reports as ErrorFromScanFront with error 6.
                string notABackup = Path.Combine(_folder, "notes.dat");
                File.WriteAllText(notABackup, "not a backup\n");
                RunBatch(ProcessInstructionCreator.Create(Job.BatchRestoreAllSettings, notABackup), to);
                AssertState(to, CurrentStatus.ErrorFromScanFront, 6);
                Assert.True(target.Printed("restore refused"));
            }
        }

        [Fact]
        public void VersionUp_AppliesTheVersionTheBinDeclares_ButNotWithTheWrongDevicePassword()
        {
            using (var device = new StandInDevice("127.0.0.38", "--version", "1.0.0"))
            {
                string bin = Path.Combine(_folder, "sf400_update.bin");
                // The VERSION line declares the version the device is expected to report after the
                // upload.
                File.WriteAllText(bin, "SF400 SYSTEM IMAGE\nVERSION=2.1.0\n\u0001\u0002\u0003\n");
                ScanFront sf = device.NewScanFront(), wrongPassword = device.NewScanFront();
                // The device refuses the upload with the wrong device password, which the program
                // maps to PasswordIncorrect with error 17.
                wrongPassword.DevicePassword = "wrong";

                RunBatch(ProcessInstructionCreator.Create(Job.BatchVerUp, bin), sf, wrongPassword);

                AssertState(sf, CurrentStatus.Connect, 0);
                Assert.True(device.Printed("applied version 2.1.0"));
                AssertState(wrongPassword, CurrentStatus.PasswordIncorrect, 17);
                GetUserInformations(sf);
                Assert.Equal(new[] { "App 2.1.0" }, sf.Versions.Select(v => v.Name + " " + v.Version));
            }
        }

        [Fact]
        public void ImportServerCertificate_AppliesThePfx_RefusesAWrongPasswordOrAFileThatIsNoPfx()
        {
            using (var device = new StandInDevice("127.0.0.40"))
            {
                // A file name and a password with a space and a quote: the device's shell reads them as they are.
                string pfx = Path.Combine(_folder, "scan cert's.pfx");
                // MakeCertificate writes name.pfx, which is then moved to the awkward file name.
                File.Move(MakeCertificate(_folder, "scan.example", "pfx pw's") + ".pfx", pfx);
                string notPfx = Path.Combine(_folder, "other.pfx");
                File.WriteAllText(notPfx, "not a certificate");
                ScanFront sf = device.NewScanFront();

                RunBatch(ServerCertificate(pfx, "pfx pw's"), sf);
                AssertState(sf, CurrentStatus.Connect, 0);
                Assert.True(device.Printed("applied server certificate CN=scan.example"));

                RunBatch(ServerCertificate(pfx, "wrong"), sf);
                // A wrong PFX password leaves the device disconnected with error 19, and a file
                // that is not a PFX leaves it disconnected with error 23.
                AssertState(sf, CurrentStatus.DisConnect, 19);

                RunBatch(ServerCertificate(notPfx, "pfx-pw"), sf);
                AssertState(sf, CurrentStatus.DisConnect, 23);
            }
        }

        [Fact]
        public void ImportWebApplicationCertificate_AppliesTheCertificate()
        {
            using (var device = new StandInDevice("127.0.0.41"))
            {
                string pem = MakeCertificate(_folder, "webapp.example", "pw") + ".pem";
                ScanFront sf = device.NewScanFront();

                RunBatch(ProcessInstructionCreator.Create(Job.BatchWebAppCertificateUpload, pem), sf);

                AssertState(sf, CurrentStatus.Connect, 0);
                Assert.True(device.Printed("applied web application certificate CN=webapp.example"));
            }
        }

        [Fact]
        public void ResultDetailForm_Save_WritesTheRowsItShows()
        {
            using (var device = new StandInDevice("127.0.0.42"))
            using (var main = new MainForm())
            {
                string saved = Path.Combine(_folder, "results.xml");
                ScanFront ok = device.NewScanFront(), wrongPassword = device.NewScanFront();
                wrongPassword.Administrator.Password = "wrong";
                // The devices go into MainForm's own manager because the batch menu handler runs
                // over that list.
                var manager = Priv.Get<SFDataManager>(main, "_DataManager");
                manager.AddScanFront(ok);
                manager.AddScanFront(wrongPassword);
                string[] shown = null;
                System.Drawing.Color[] statusColours = null;
                // Confirm the job; in the result form, open the details and then close with OK.
                // The details handler reads the rows and status colours, saves the XML and closes.
                // Any other form goes to AnswerFileDialog, which handles the save dialog and
                // closes message boxes.
                using (new DialogAnswers()
                    .On<ConfirmationForm>(f => Priv.Get<Button>(f, "button_OK").PerformClick())
                    .On<ProcessResultForm>(f =>
                    {
                        Priv.Get<Button>(f, "button_Detail").PerformClick();
                        Priv.Get<Button>(f, "button_OK").PerformClick();
                    })
                    .On<ResultDetailForm>(f =>
                    {
                        shown = GridRows(f, "dataGridView", "Column_IPAddress", "Column_Result", "Column_Status", "Column_ErrorNo", "Column_ErrorDetail");
                        int status = Priv.Get<DataGridViewColumn>(f, "Column_Status").Index;
                        statusColours = Priv.Get<DataGridView>(f, "dataGridView").Rows.Cast<DataGridViewRow>()
                            .Select(r => r.Cells[status].Style.BackColor).ToArray();
                        Priv.Get<Button>(f, "button_SaveXML").PerformClick();
                        f.Close();
                    })
                    .On<Form>(f => AnswerFileDialog(f, saved)))
                {
                    // Calls the menu handler directly with the instruction the menu item would
                    // pass.
                    Priv.Call(main, "BatchProcessMenu_Click",
                        ProcessInstructionCreator.Create(Job.BatchBackUpAllSettings, _folder));
                }

                Assert.Equal(2, shown?.Length);
                // The fourth field is the error number column: 0 for the device that answered and
                // 18 for the wrong administrator password.
                Assert.Equal(new[] { "0", "18" }, shown.Select(r => r.Split('|')[3]));
                // A device that answered is aqua, as in the main list; a failed one is yellow.
                Assert.Equal(new[] { System.Drawing.Color.Aqua, System.Drawing.Color.Yellow }, statusColours);
                // Each saved Item's attributes, joined with "|" in column order, must match the
                // grid rows exactly; a missing attribute gives null, which Join writes as empty,
                // just as an empty cell does.
                Assert.Equal(shown, XDocument.Load(saved).Root.Elements("Item").Select(i => string.Join("|",
                    new[] { "name", "result", "status", "error_no", "error_detail" }.Select(a => (string)i.Attribute(a)))));
            }
        }

        // ---- helpers: run a job as MainForm does ----

        static void RunBatch(ProcessInstruction instruction, params ScanFront[] devices)
        {
            // A fresh manager holds only the given devices, so the dialog runs the job on exactly
            // these.
            var manager = new SFDataManager();
            foreach (ScanFront sf in devices)
                manager.AddScanFront(sf);
            using (var form = new ProcessForm(manager, instruction))
            {
                // The spinner's frames, like every change to the dialog, are made on its own thread.
                int uiThread = Thread.CurrentThread.ManagedThreadId, framesElsewhere = 0;
                // Counts every Invalidated event raised off the test's thread; the assertion after
                // ShowDialog requires none.
                Priv.Get<PictureBox>(form, "pictureBox_Progress").Invalidated += (s, e) =>
                {
                    if (Thread.CurrentThread.ManagedThreadId != uiThread) framesElsewhere++;
                };
                form.ShowDialog(); // runs the job on every checked device, then closes itself
                Assert.Equal(0, framesElsewhere);
            }
        }

        /// <summary>
        /// The cast requires Create to return a BatchServerCertificateUpload for this job type;
        /// otherwise it throws InvalidCastException.
        /// </summary>
        static ProcessInstruction ServerCertificate(string pfx, string password)
        {
            var instruction = (BatchServerCertificateUpload)ProcessInstructionCreator.Create(Job.BatchServerCertificateUpload, pfx);
            instruction.Password = password;
            return instruction;
        }

        static void GetUserInformations(ScanFront sf)
        {
            ProcessInstruction instruction = ProcessInstructionCreator.Create(Job.GetUserInformations, string.Empty);
            // Runs the job on one device directly, with no form, and then requires the device to
            // end in the Connect state.
            new SFWebProcess4Stella().CreateProcessClass(instruction).SingleProc(sf, instruction);
            AssertState(sf, CurrentStatus.Connect, 0);
        }

        static void ClickDetails(MainForm main, ScanFront sf) => ClickCell(main, sf, "Column_Details");

        /// <summary>Lists the device in MainForm's grid and clicks its cell in the given button column.</summary>
        static void ClickCell(MainForm main, ScanFront sf, string column)
        {
            // Adds the device and refreshes the grid so that it has a row, then finds that row by
            // the ID column and raises the cell-click handler with the button column's index.
            Priv.Get<SFDataManager>(main, "_DataManager").AddScanFront(sf);
            Priv.Call(main, "UpdateGridView");
            var grid = Priv.Get<DataGridView>(main, "dataGridView1");
            int idColumn = Priv.Get<DataGridViewColumn>(main, "Column_ID").Index;
            // Single throws unless exactly one row holds this device's ID.
            int row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[idColumn].Value == sf.ID).Index;
            Priv.Call(main, "dataGridView1_CellContentClick", grid,
                new DataGridViewCellEventArgs(Priv.Get<DataGridViewColumn>(main, column).Index, row));
        }

        static void AssertState(ScanFront sf, CurrentStatus status, int error)
        {
            // HostName is part of both tuples, so a failure message names the device.
            Assert.Equal((sf.HostName, status, error), (sf.HostName, sf.Status, sf.LastError));
        }

        static string[] GridRows(Form form, string grid, params string[] columns)
        {
            int[] indexes = columns.Select(c => Priv.Get<DataGridViewColumn>(form, c).Index).ToArray();
            // Skips the grid's new-row placeholder; a cell whose value is not a string becomes
            // null, which Join writes as empty.
            return Priv.Get<DataGridView>(form, grid).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => string.Join("|", indexes.Select(i => r.Cells[i].Value as string))).ToArray();
        }

        /// <summary>Mono's SaveFileDialog runs in a CommonDialog.DialogForm: type the path, press Save.</summary>
        static void AnswerFileDialog(Form form, string path)
        {
            // A message box is closed and then ignored, because its type name is not DialogForm;
            // every other form is left alone.
            if (form.GetType().Name == "MessageBoxForm")
                form.Close();
            if (form.GetType().Name != "DialogForm")
                return;
            // The dialog form's owner field holds the SaveFileDialog, whose file name box and Save
            // button complete the save.
            var dialog = Priv.Get<CommonDialog>(form, "owner");
            Priv.Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
            Priv.Get<Button>(dialog, "openSaveButton").PerformClick();
        }

        /// <summary>
        /// A self-signed certificate as NAME.pem and, with its key, NAME.pfx (legacy 3DES/SHA1 so
        /// Mono opens it). openssl, since Mono's CertificateRequest throws PlatformNotSupportedException.
        /// </summary>
        static string MakeCertificate(string folder, string name, string password)
        {
            string path = Path.Combine(folder, name);
            // -nodes leaves the key unencrypted, so the pkcs12 step needs no key password; the
            // quotes keep a path with spaces as one argument.
            Openssl($"req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN={name} -keyout \"{path}.key\" -out \"{path}.pem\"");
            // No shell runs, so the apostrophe in a password passes unchanged, and the double
            // quotes keep a space within one argument.
            Openssl($"pkcs12 -export -in \"{path}.pem\" -inkey \"{path}.key\" -out \"{path}.pfx\" -passout \"pass:{password}\""
                + " -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1");
            return path;
        }

        static void Openssl(string args)
        {
            // Standard error is captured so that a failing call can show openssl's own message in
            // the assertion.
            var start = new ProcessStartInfo("openssl", args) { UseShellExecute = false, RedirectStandardError = true };
            using (var process = System.Diagnostics.Process.Start(start))
            {
                // Reading standard error to the end before WaitForExit keeps a full pipe from
                // stalling openssl while the test waits for it.
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, "openssl " + args + "\n" + errors);
            }
        }
    }
}
