// Stand-in for Windows Installer's msiexec.exe, which this machine lacks. It does what the Explorer's
// uninstall asks of it, "msiexec /x {ProductCode} [/passive]": it removes the product's record (the
// product code's key under the Uninstall key of the local machine's registry, which Mono emulates).
// Exit codes as msiexec's: 0 done, 1605 no such product, 1639 bad command line.
using System;
using Microsoft.Win32;
using GARTARA.Configuration;

static class Program
{
    static int Main(string[] args)
    {
        int x = Array.FindIndex(args, a => a.Equals("/x", StringComparison.OrdinalIgnoreCase) || a.Equals("-x", StringComparison.OrdinalIgnoreCase));
        if (x < 0 || x + 1 >= args.Length)
        {
            Console.Error.WriteLine("Usage: msiexec /x {ProductCode} [/passive]");
            return 1639;
        }
        string productCode = args[x + 1];
        using (RegistryKey uninstall = Registry.LocalMachine.OpenSubKey(MsiHelper.UninstallKeyPath, true))
        {
            if (uninstall == null || Array.IndexOf(uninstall.GetSubKeyNames(), productCode) < 0)
            {
                Console.Error.WriteLine("Product {0} is not installed.", productCode);
                return 1605;
            }
            uninstall.DeleteSubKeyTree(productCode);
        }
        Console.WriteLine("Removed product {0}.", productCode);
        return 0;
    }
}
