/*
 * Runs two helper programs from the test output folder under mono and checks their exit codes.
 * CheckProcess takes a process name with an optional /d: folder and /f: file list and exits 1 when
 * a match is running. ConsoleLauncher is copied beside other programs under .com names. Run starts
 * a program, reads its standard output to the end, waits, and returns the exit code; CheckProcess
 * throws the output away.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

public class ToolTests
{
    /// <summary>
    /// The helper programs are expected next to the test assembly.
    /// </summary>
    private static readonly string Folder = Path.GetDirectoryName(typeof(ToolTests).Assembly.Location);

    private static int Run(string program, string arguments, out string output)
    {
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + program + "\" " + arguments)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true
        };
        using (Process process = Process.Start(start))
        {
            // Output is read before WaitForExit so that a child filling the pipe cannot block both
            // processes.
            output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return process.ExitCode;
        }
    }

    private static int CheckProcess(string arguments)
    {
        string output;
        return Run(Path.Combine(Folder, "CheckProcess.exe"), arguments, out output);
    }

    [Fact]
    public void CheckProcessFindsARunningProcessWithItsFilesLoaded()
    {
        // Two processes named "sleep" from different folders: whichever comes first fails the
        // check for the other's folder, and the search must go on to the next one.
        string copyFolder = Path.Combine(Path.GetTempPath(), "sleep-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(copyFolder);
        string copy = Path.Combine(copyFolder, "sleep");
        File.Copy("/bin/sleep", copy);
        Process.Start("chmod", "+x " + copy).WaitForExit();
        using (Process first = Process.Start(new ProcessStartInfo(copy, "60") { UseShellExecute = false }))
        using (Process second = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false }))
        {
            try
            {
                // The pause gives both processes time to start before their modules are inspected.
                System.Threading.Thread.Sleep(300);
                // The system sleep's folder is learnt from its main module.
                string program = Process.GetProcessById(second.Id).MainModule.FileName;
                string folder = Path.GetDirectoryName(program);
                // A bare name that matches a running process yields 1.
                Assert.Equal(1, CheckProcess("sleep"));
                // A trailing .exe is accepted, and the file list may be comma-separated with
                // spaces. The expectation is a match because sleep is among the listed files, even
                // though missing.so is not loaded.
                Assert.Equal(1, CheckProcess("sleep.exe /d:" + folder + " /f:\"missing.so, sleep\""));
                Assert.Equal(1, CheckProcess("sleep /d:" + copyFolder + " /f:sleep"));
                // With only an unloaded file listed there is no match, and the same holds for an
                // unknown name or an empty argument.
                Assert.Equal(0, CheckProcess("sleep /d:" + folder + " /f:missing.so"));
                Assert.Equal(0, CheckProcess("no-such-process-name"));
                Assert.Equal(0, CheckProcess(""));

                // With the working directory set to sleep's folder, a /d: value naming no existing
                // folder still yields a match. The directory is restored in finally for the other
                // tests.
                string current = Environment.CurrentDirectory;
                Environment.CurrentDirectory = folder;
                try
                {
                    Assert.Equal(1, CheckProcess("sleep /d:no-such-folder /f:sleep"));
                }
                finally
                {
                    Environment.CurrentDirectory = current;
                }
            }
            finally
            {
                // Both processes are killed and the copy removed even when an assert fails.
                first.Kill();
                second.Kill();
                Directory.Delete(copyFolder, true);
            }
        }
    }

    [Fact]
    public void LauncherRunsTheExeBesideItWithItsArguments()
    {
        string folder = Path.Combine(Path.GetTempPath(), "launcher-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        try
        {
            string launcher = Path.Combine(Folder, "ConsoleLauncher.exe");
            foreach (string file in new[] { "CheckProcess.exe", "Devart.Shell.dll" })
                File.Copy(Path.Combine(Folder, file), Path.Combine(folder, file));
            // The launcher is copied under three .com names. Each copy runs the .exe with its own
            // base name in the same folder, passes its arguments, and returns that program's exit
            // code.
            File.Copy(launcher, Path.Combine(folder, "CheckProcess.com"));
            File.Copy(launcher, Path.Combine(folder, "Missing.com"));
            File.Copy(launcher, Path.Combine(folder, "Devart.Shell.com"));
            // A library copied under an .exe name gives the launcher a target with no entry point.
            File.Copy(Path.Combine(Folder, "Devart.Shell.dll"), Path.Combine(folder, "Devart.Shell.exe"));

            string output;
            using (Process sleep = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false }))
            {
                // With a sleep running, the 1 from CheckProcess must come back through the
                // launcher unchanged.
                Assert.Equal(1, Run(Path.Combine(folder, "CheckProcess.com"), "sleep", out output));
                sleep.Kill();
            }
            Assert.Equal(0, Run(Path.Combine(folder, "CheckProcess.com"), "no-such-process-name", out output));
            // When the matching .exe is absent, the launcher exits 100 and names the file it
            // looked for.
            Assert.Equal(100, Run(Path.Combine(folder, "Missing.com"), "", out output));
            Assert.Contains("Missing.exe", output);
            // A target without an entry point makes the launcher exit 101 and say so.
            Assert.Equal(101, Run(Path.Combine(folder, "Devart.Shell.com"), "", out output));
            Assert.Contains("has no entry point", output);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
