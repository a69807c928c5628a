/*
 * Finds the .exe named like the launcher itself, loads that assembly and runs its entry point in
 * this process, signalling a missing file or entry point through the exit code.
 */
using System;
using System.IO;
using System.Reflection;

namespace ConsoleLauncher
{
    public class Program
    {
        public static void Main (string[] args)
        {
            // The first command-line entry is the program's own path, so app.dll becomes app.exe,
            // made absolute against the current directory.
            string path = Path.GetFullPath (Path.ChangeExtension (Environment.GetCommandLineArgs ()[0], "exe"));
            
            if (File.Exists (path))
            {
                // Only the identity is read from the file; Load resolves it by name, not by this
                // path.
                AssemblyName name = AssemblyName.GetAssemblyName (path);
                Assembly assembly = AppDomain.CurrentDomain.Load (name);
                
                if (assembly.EntryPoint == null)
                {
                    Console.Write (string.Format ("The assembly \"{0}\" has no entry point.", name.FullName));
                    Environment.ExitCode = 101;
                }
                else
                {
                    // The entry point gets the launcher's own arguments.
                    assembly.EntryPoint.Invoke (null, new object[] { args });
                }
            }
            else
            {
                Console.Write (string.Format ("The file \"{0}\" does not exist.", path));
                Environment.ExitCode = 100;
            }
        }
    }
}
