/*
 * Drives each dialog of the program through its buttons, mostly by calling the method that opens
 * it the way the program does, with DialogAnswers clicking on the test's behalf. Small helpers
 * type into boxes, tick boxes and click buttons by private field name. Each test then checks both
 * what the dialog showed and what changed in the SFDataManager or ScanFront objects. Import runs
 * ProcessForm's import over a fixed pair of lists so three tests can compare the overwrite,
 * skip-for-all and cancel answers to a conflict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.UI;
using Xunit;

namespace SFAdministrationTool.Tests
{
    /// <summary>
    /// Each dialog driven through its own buttons under Xvfb, mostly opened by its caller as the
    /// program does. No device is contacted.
    /// </summary>
    public class DialogTests
    {
        static void Click(Form f, string button) => Priv.Get<Button>(f, button).PerformClick();
        static void Enter(Form f, string box, string text) => Priv.Get<TextBox>(f, box).Text = text;
        static void Tick(Form f, string box) => Priv.Get<CheckBox>(f, box).Checked = true;
        /// <summary>
        /// Returns only each ListView item's first-column text, in display order.
        /// </summary>
        static string[] Items(Form f, string list) => Priv.Get<ListView>(f, list).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

        /// <summary>
        /// Turns the manager's devices into an array in index order, so Assert.Equal compares both
        /// which devices are listed and their order.
        /// </summary>
        static ScanFront[] List(SFDataManager manager) => Enumerable.Range(0, manager.ScanFrontCount).Select(manager.GetScanFront).ToArray();

        /// <summary>
        /// Devices are checked by default, because most operations only act on checked devices.
        /// </summary>
        static ScanFront Device(SFDataManager manager, string host, bool active = true)
        {
            var sf = new ScanFront(host) { Active = active };
            manager.AddScanFront(sf);
            return sf;
        }

        /// <summary>OK on an empty box (refused), then OK with the value; reports whether the dialog stayed open.</summary>
        static Action<Form> EmptyThenEnter(string box, string value, Action<bool> stayedOpen)
        {
            return f =>
            {
                Enter(f, box, string.Empty);
                Click(f, "button_OK");
                stayedOpen(f.Visible);
                Enter(f, box, value);
                Click(f, "button_OK");
            };
        }

        [Fact]
        public void Add_AddsTheHost_RefusesAnEmptyOne_AndDisposesTheDialog()
        {
            var main = new MainForm();
            var manager = Priv.Get<SFDataManager>(main, "_DataManager");
            // countAfterEmpty starts at -1, so if the callback never runs the later assertion
            // fails.
            int before = manager.ScanFrontCount, countAfterEmpty = -1;
            bool openAfterEmpty = false;
            Form dialog = null;
            using (var answers = new DialogAnswers().On<AddDataForm>(f => EmptyThenEnter("textBox_HostName", "127.0.0.50",
                o => { dialog = f; openAfterEmpty = o; countAfterEmpty = manager.ScanFrontCount; })(f)))
            {
                Priv.Call(main, "toolStripMenuItem_Add2List_Click", null, EventArgs.Empty);
                // The single message box is the refusal of the empty host.
                Assert.Equal(1, answers.MessageBoxes);
            }
            // Left to Mono's finalizer, a dialog that showed a message is laid out after its font is freed.
            Assert.True(dialog.IsDisposed);
            // Forcing a collection and waiting for finalizers runs the finalizers now, so a fault
            // in disposing the dialog surfaces inside this test.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.True(openAfterEmpty);
            Assert.Equal(before, countAfterEmpty);
            Assert.Equal(before + 1, manager.ScanFrontCount);
            // The new host is added at the end of the list.
            Assert.Equal("127.0.0.50", List(manager).Last().HostName);
        }

        [Fact]
        public void ChangeHostName_SetsTheNewHost_AndRefusesAnEmptyOne()
        {
            var manager = new SFDataManager();
            var sf = Device(manager, "sf-a");
            // The status starts as Connect, so the final check can show that a rename resets it.
            sf.Status = CurrentStatus.Connect;
            string shown = null, hostAfterEmpty = null;
            bool openAfterEmpty = false;
            using (var answers = new DialogAnswers().On<ChangeHostNameForm>(f =>
            {
                // The text box first shows the current host name.
                shown = Priv.Get<TextBox>(f, "textBox_Name").Text;
                EmptyThenEnter("textBox_Name", "127.0.0.51", o => { openAfterEmpty = o; hostAfterEmpty = sf.HostName; })(f);
            }))
            {
                manager.ChangeHostName(sf.ID);
                Assert.Equal(1, answers.MessageBoxes);
            }
            Assert.Equal("sf-a", shown);
            Assert.True(openAfterEmpty);
            // The name does not change while the empty value is refused.
            Assert.Equal("sf-a", hostAfterEmpty);
            Assert.Equal("127.0.0.51", sf.HostName);
            // A new host name resets the device to DisConnect.
            Assert.Equal(CurrentStatus.DisConnect, sf.Status);
        }

        [Fact]
        public void ChangeUserName_SetsTheNewUser_AndRefusesAnEmptyOne()
        {
            var manager = new SFDataManager();
            var sf = Device(manager, "sf-a");
            // A verbatim string keeps the backslash in the domain-style user name.
            sf.Administrator.Name = @"DOM\old";
            sf.Status = CurrentStatus.Connect;
            string userAfterEmpty = null;
            bool openAfterEmpty = false;
            using (var answers = new DialogAnswers().On<ChangeUserNameForm>(
                EmptyThenEnter("textBox_Name", @"DOM\new", o => { openAfterEmpty = o; userAfterEmpty = sf.Administrator.Name; })))
            {
                manager.ChangeUserName(sf.ID);
                Assert.Equal(1, answers.MessageBoxes);
            }
            Assert.True(openAfterEmpty);
            Assert.Equal(@"DOM\old", userAfterEmpty);
            Assert.Equal(@"DOM\new", sf.Administrator.Name);
            // A new user name also resets the device to DisConnect.
            Assert.Equal(CurrentStatus.DisConnect, sf.Status);
        }

        [Fact]
        public void SetPassword_CarriesTheForAllPasswordsToTheNextDevices()
        {
            var manager = new SFDataManager();
            var a = Device(manager, "sf-a");
            // The unchecked device sits between the checked ones. SetPassword must skip it without
            // asking and without breaking the carry-over to the next device.
            var skipped = Device(manager, "sf-x", active: false);
            var b = Device(manager, "sf-b");
            var c = Device(manager, "sf-c");
            b.DevicePassword = "dev-b";
            var seen = new List<string>();
            int dialogs = 0;
            using (new DialogAnswers().On<ChangePasswordForm>(f =>
            {
                // The first dialog is for sf-a and the second for sf-b. sf-c then needs none,
                // because both passwords are already set for all.
                if (++dialogs == 1)
                {
                    // sf-a: both passwords typed, the administrator one for all devices.
                    Enter(f, "textBox_AdministratorPassword", "adm1");
                    Enter(f, "textBox_DevicePassword", "dev1");
                    Tick(f, "checkBox_DoThisAllCheck");
                }
                else
                {
                    // sf-b: note how it came up, then keep its device password for all too.
                    seen.Add(Priv.Get<TextBox>(f, "textBox_AdministratorPassword").Text);
                    // On sf-b the administrator box comes up prefilled and its for-all box ticked,
                    // carried over from sf-a.
                    seen.Add(Priv.Get<CheckBox>(f, "checkBox_DoThisAllCheck").Checked.ToString());
                    // The device password box shows the device's own existing value.
                    seen.Add(Priv.Get<TextBox>(f, "textBox_DevicePassword").Text);
                    seen.Add(Priv.Get<CheckBox>(f, "checkBox_DoThisAllDevice").Checked.ToString());
                    Tick(f, "checkBox_DoThisAllDevice");
                }
                Click(f, "button_OK");
            }))
            {
                manager.SetPassword();
            }
            Assert.Equal(2, dialogs); // sf-c takes both passwords without asking
            // The expected order is: administrator text, its for-all box, device text, its for-all
            // box.
            Assert.Equal(new[] { "adm1", "True", "dev-b", "False" }, seen);
            Assert.Equal(new[] { "adm1", "dev1" }, new[] { a.Administrator.Password, a.DevicePassword });
            Assert.Equal(new[] { "adm1", "dev-b" }, new[] { b.Administrator.Password, b.DevicePassword });
            Assert.Equal(new[] { "adm1", "dev-b" }, new[] { c.Administrator.Password, c.DevicePassword });
            // The unchecked device keeps empty passwords.
            Assert.Equal(new[] { "", "" }, new[] { skipped.Administrator.Password, skipped.DevicePassword });
        }

        [Fact]
        public void Confirmation_ListsCheckedDevices_ButAllForExport()
        {
            var manager = new SFDataManager();
            Device(manager, "sf-a");
            Device(manager, "sf-b", active: false);
            // Both forms are built before DialogAnswers is set up, so the handler can tell them
            // apart by reference.
            var batch = new ConfirmationForm(ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.CheckConnection, string.Empty), manager);
            var export = new ConfirmationForm(ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.ItemExport, "/tmp/list.xml"), manager);
            using (new DialogAnswers()
                .On<ConfirmationForm>(f => Click(f, f == batch ? "button_OK" : "button_Cancel")))
            {
                Assert.Equal(DialogResult.OK, batch.ShowDialog());
                Assert.Equal(DialogResult.Cancel, export.ShowDialog());
            }
            Assert.Equal(new[] { "sf-a" }, Items(batch, "listView_Items"));
            // Export lists every device, checked or not; the connection check lists only checked
            // ones.
            Assert.Equal(new[] { "sf-a", "sf-b" }, Items(export, "listView_Items"));
        }

        [Fact]
        public void ConfirmOverwrite_PassesTheBoxToCheckedDevicesOnlyOnOK()
        {
            var manager = new SFDataManager();
            var a = Device(manager, "sf-a");
            var b = Device(manager, "sf-b", active: false);
            // ConfirmOverwriteForm takes the batch restore instruction directly here and does not
            // go through ProcessInstructionCreator.
            var instruction = new BatchRestoreUserDataInstruction("/tmp/users.dat");
            var cancelled = new ConfirmOverwriteForm(instruction, manager);
            using (new DialogAnswers().On<ConfirmOverwriteForm>(f =>
            {
                Tick(f, "checkBox_OverWrite");
                Click(f, f == cancelled ? "button_Cancel" : "button_OK");
            }))
            {
                Assert.Equal(DialogResult.Cancel, cancelled.ShowDialog());
                // Cancel must not pass the ticked box on to any device.
                Assert.False(a.OverWrite);
                Assert.Equal(DialogResult.OK, new ConfirmOverwriteForm(instruction, manager).ShowDialog());
            }
            Assert.True(a.OverWrite);
            // OK passes the box only to checked devices, so unchecked sf-b stays false.
            Assert.False(b.OverWrite);
        }

        /// <summary>
        /// Imports sf-a, sf-new, sf-b into a list holding sf-a and sf-b, answering each conflict.
        /// </summary>
        static int Import(Action<ConfirmConflictForm> answer, out SFDataManager manager, out ScanFront[] listed, out ScanFront[] imported)
        {
            // sf-a and sf-b conflict with hosts already in the list; sf-new does not, so it is
            // never asked about.
            manager = new SFDataManager();
            listed = new[] { Device(manager, "sf-a"), Device(manager, "sf-b") };
            var importData = new SFDataManager();
            imported = new[] { Device(importData, "sf-a"), Device(importData, "sf-new"), Device(importData, "sf-b") };
            int dialogs = 0;
            using (new DialogAnswers().On<ConfirmConflictForm>(f => { dialogs++; answer(f); }))
            {
                // The modal ProcessForm runs the import, and each conflict opens a
                // ConfirmConflictForm that DialogAnswers answers.
                new ProcessForm(manager, importData, ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.ItemImport, "/tmp/list.xml")).ShowDialog();
            }
            return dialogs;
        }

        [Fact]
        public void ImportConflict_Overwrite_ReplacesEachListedHost()
        {
            int dialogs = Import(f => Click(f, "button_Overwrite"), out var manager, out _, out var imported);
            Assert.Equal(2, dialogs);
            // Each replacement is removed and added at the end. [sf-a, sf-b] becomes [sf-b,
            // sf-a'], then [sf-b, sf-a', sf-new], then [sf-a', sf-new, sf-b'], which is exactly
            // the imported order.
            Assert.Equal(imported, List(manager)); // each replaced one moves to the end
            Assert.All(imported, sf => Assert.Equal(0, sf.LastError));
        }

        [Fact]
        public void ImportConflict_SkipForAll_KeepsEveryListedHostAfterOneQuestion()
        {
            // With the for-all box ticked on the first conflict, the second one is skipped without
            // a dialog.
            int dialogs = Import(f => { Tick(f, "checkBox_DoThisAll"); Click(f, "button_Skip"); }, out var manager, out var listed, out var imported);
            Assert.Equal(1, dialogs);
            // The listed devices keep their objects and places, and only sf-new is appended.
            Assert.Equal(new[] { listed[0], listed[1], imported[1] }, List(manager));
            // Both skipped imports get LastError 16, while sf-new, imported normally, gets 0.
            Assert.Equal(new[] { 16, 0, 16 }, imported.Select(sf => sf.LastError));
            // The skipped device's status becomes RegistFailed.
            Assert.Equal(CurrentStatus.RegistFailed, imported[2].Status);
        }

        [Fact]
        public void ImportConflict_Cancel_StopsTheImport()
        {
            int dialogs = Import(f => Click(f, "button_Cancel"), out var manager, out var listed, out var imported);
            Assert.Equal(1, dialogs);
            // After Cancel the list is unchanged, even though sf-a was answered before any device
            // was added.
            Assert.Equal(listed, List(manager));
            // Cancel sets LastError 13 on every imported device, including sf-new and sf-b, which
            // come after the answered conflict.
            Assert.All(imported, sf => Assert.Equal(13, sf.LastError));
        }

        [Fact]
        public void VersionInfo_ListsTheDeviceVersions()
        {
            var sf = new ScanFront("sf-a");
            sf.Versions.Add(new SFVersion("Firmware", "1.2"));
            sf.Versions.Add(new SFVersion("Web", "3.4"));
            var form = new VersionInfoForm(sf);
            using (new DialogAnswers().On<VersionInfoForm>(f => Click(f, "button_OK")))
            {
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            }
            // Each row is read as its name column joined to SubItems[1] with "=", so the pairs can
            // be compared in order.
            var rows = Priv.Get<ListView>(form, "listView_Versions").Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text);
            Assert.Equal(new[] { "Firmware=1.2", "Web=3.4" }, rows);
        }

        [Fact]
        public void About_OpensTheLicences_AndOKCloses()
        {
            int licences = 0;
            using (new DialogAnswers()
                .On<AboutForm>(f => { Click(f, "button_Lisences"); Click(f, "button_OK"); })
                .On<LisencesForm>(f => { licences++; f.Close(); }))
            {
                Assert.Equal(DialogResult.OK, new AboutForm().ShowDialog());
            }
            // A count of 1 shows the licences dialog opened exactly once.
            Assert.Equal(1, licences);
        }
    }
}
