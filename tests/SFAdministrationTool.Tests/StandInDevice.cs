/*
 * Runs the ScanFrontDevice build under dotnet on one address with known passwords, and gathers its
 * standard output on a background thread. The constructor waits for a "listening" line before
 * returning. Tests then call NewScanFront to get a matching list entry and Printed to check what
 * the process logged. Dispose kills the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.Tests
{
    using Process = System.Diagnostics.Process;
    /// <summary>One stand-in ScanFront 400 on its own loopback address, killed on Dispose.</summary>
    sealed class StandInDevice : IDisposable
    {
        public const string AdminPassword = "admin-pw", DevicePassword = "device-pw";

        /// <summary>
        /// Found once, on the first construction, and shared by every instance.
        /// </summary>
        static readonly Lazy<string> Dll = new Lazy<string>(Locate);
        readonly Process _process;
        readonly List<string> _lines = new List<string>();

        public string Address { get; }

        public StandInDevice(string address, params string[] options)
        {
            Address = address;
            // Each extra option is quoted, so an argument with spaces stays one argument.
            _process = Run("dotnet", $"\"{Dll.Value}\" --address {address} --admin-password {AdminPassword} "
                + $"--device-password {DevicePassword} " + string.Join(" ", options.Select(o => $"\"{o}\"")));
            // Reads until ReadLine returns null at the end of output. The lock pairs with the one
            // in Printed, which scans the list from the test thread. IsBackground keeps this
            // thread from holding the test host open.
            new Thread(() => { for (string l; (l = _process.StandardOutput.ReadLine()) != null;) lock (_lines) _lines.Add(l); })
                { IsBackground = true }.Start();
            if (Printed("listening", 30000)) return;
            Dispose();
            throw new InvalidOperationException($"the stand-in on {address} did not start");
        }

        /// <summary>A checked list entry for this device, with its passwords.</summary>
        public ScanFront NewScanFront()
        {
            var sf = new ScanFront(Address) { Active = true, DevicePassword = DevicePassword };
            sf.Administrator.Password = AdminPassword;
            return sf;
        }

        /// <summary>Whether the stand-in printed this line, waiting a little for its output.</summary>
        public bool Printed(string line, int timeoutMs = 5000)
        {
            // Polls every 50 ms. The match is on a whole line, so Printed("listening") is false
            // for a line like "listening on ...".
            for (var watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < timeoutMs; Thread.Sleep(50))
                lock (_lines) if (_lines.Contains(line)) return true;
            return false;
        }

        public void Dispose()
        {
            if (!_process.HasExited) _process.Kill();
            _process.WaitForExit(5000);
            _process.Dispose();
        }

        static Process Run(string file, string args) =>
            Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true });

        static string Locate()
        {
            // The test project builds the stand-in (a project reference that it does not load).
            string dir = Path.GetDirectoryName(new Uri(typeof(StandInDevice).Assembly.CodeBase).LocalPath);
            // Walks up from the test assembly's folder until a folder holds the solution file. At
            // the root, GetDirectoryName gives null and the search throws.
            while (!File.Exists(Path.Combine(dir, "SFAdministrationTool.sln")))
                dir = Path.GetDirectoryName(dir) ?? throw new DirectoryNotFoundException("no SFAdministrationTool.sln above the tests");
            return Path.Combine(dir, "stubs", "ScanFrontDevice", "bin", "Debug", "net10.0", "ScanFrontDevice.dll");
        }
    }
}
