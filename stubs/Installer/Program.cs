// Stand-in for the product's installer: it only makes the machine key that the studio's integrity check looks for.
using System;
using Microsoft.Win32;

internal static class Program
{
    /// <summary>Usage: Installer.exe "application name"</summary>
    private static int Main(string[] args)
    {
        if (args.Length != 1 || args[0].Trim().Length == 0)
        {
            Console.Error.WriteLine("Usage: Installer.exe \"application name\"");
            return 2;
        }
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey("Software\\" + args[0] + "\\Options\\"))
            Console.WriteLine("Installed: " + key.Name);
        return 0;
    }
}
