/*
 * Sets the exit code to 1 when a running process has the name given as the first bare argument
 * and, when /f: lists library files, also has one of them loaded; otherwise the exit code stays 0.
 * The /d: value is the base directory against which CheckAssemblies resolves those files before
 * comparing them with each process's module paths.
 */
using System;
using System.Diagnostics;
using System.IO;
using Devart.Shell;

namespace CheckProcess
{
    internal class Program
    {
        /// <summary>
        /// Only the raw Environment.CommandLine is parsed; args serves just to end the run with
        /// code 0 when nothing follows the executable.
        /// </summary>
        private static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                return;
            }

            string processName = null;
            string workingDirectory = null;
            string assemblies = null;

            CommandLine commandLine = new CommandLine('/', ':');
            commandLine.Parse(Environment.CommandLine);

            foreach (CommandLineOption option in commandLine.Options)
            {
                if (string.IsNullOrEmpty(option.Name))
                {
                    // Parse keeps the unnamed option only when bare tokens came before the first
                    // option, so index 0 exists here.
                    processName = option.Parameters[0];
                }
                else
                {
                    // Names match case-sensitively, so /D is ignored.
                    switch (option.Name)
                    {
                    case "d":
                        workingDirectory = option.Attribute;
                        break;
                    case "f":
                        // An unquoted space ends a token, so a list with spaces needs quotes, as
                        // in /f:"a.dll, b.dll".
                        assemblies = option.Attribute;
                        break;
                    }
                }
            }

            if (string.IsNullOrEmpty(processName))
            {
                return;
            }

            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                if (IsSameProcess(process, processName))
                {
                    // A failed library check moves on to the next process with the same name.
                    if (!CheckAssemblies(process, workingDirectory, assemblies))
                    {
                        continue;
                    }

                    Environment.ExitCode = 1;
                    return;
                }
            }
        }

        private static bool IsSameProcess(Process process, string processName)
        {
            StringComparison comparison = StringComparison.OrdinalIgnoreCase;
            // Example: a process named notepad matches both notepad.exe and NOTEPAD.
            return string.Equals(process.ProcessName, processName, comparison) ||
                string.Equals(process.ProcessName + ".exe", processName, comparison);
        }

        /// <summary>
        /// Returns true when no list is given, when an existing listed file is loaded in the
        /// process, or when any step throws, such as reading the modules of a process that cannot
        /// be inspected. A missing or absent directory makes entries resolve against the current
        /// directory.
        /// </summary>
        private static bool CheckAssemblies(Process process, string workingDirectory, string assemblies)
        {
            if (string.IsNullOrEmpty(assemblies))
            {
                return true;
            }

            try
            {
                if (workingDirectory == null || !Directory.Exists(workingDirectory))
                {
                    workingDirectory = string.Empty;
                }

                bool result = false;
                string[] values = assemblies.Split(',');
                foreach (string value in values)
                {
                    // Spaces around commas are dropped; the full path is what module paths show.
                    string path = Path.GetFullPath(Path.Combine(workingDirectory, value.Trim()));
                    if (!File.Exists(path))
                    {
                        continue;
                    }

                    foreach (ProcessModule module in process.Modules)
                    {
                        // Ordinal comparison is case-sensitive, so the resolved path must match
                        // the module path's casing exactly.
                        if (string.CompareOrdinal(module.FileName, path) == 0)
                        {
                            result = true;
                            break;
                        }
                    }
                }

                return result;
            }
            catch
            {
            }

            return true;
        }
    }
}
