// Stand-in for The Edge (the dealers' point-of-sale program) and its RALLATO exporter
// EdgeRallatoExport.exe, which these machines lack. It exports no sales: it only does what the
// RALLATO programs rely on.
//   EdgeRallatoExport.exe -install DIR   copies itself into DIR and writes The Edge's install
//                                        folder (HKLM\SOFTWARE\The Edge, InstallDir)
//   EdgeRallatoExport.exe -i             writes settings.xml beside itself, with the OutputFolder
//                                        "Export" beside it, and creates that folder
//   EdgeRallatoExport.exe -silent        the nightly export: there are no sales, so it adds nothing
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace EdgeRallatoExport
{
    static class Program
    {
        static int Main(string[] args)
        {
            string exe = Assembly.GetExecutingAssembly().Location;
            string dir = Path.GetDirectoryName(exe);
            switch (args.Length > 0 ? args[0] : "")
            {
                case "-install":
                    string installDir = Path.GetFullPath(args[1]);
                    Directory.CreateDirectory(installDir);
                    File.Copy(exe, Path.Combine(installDir, Path.GetFileName(exe)), true);
                    using (RegistryKey edge = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\The Edge"))
                    {
                        edge.SetValue("InstallDir", installDir);
                    }
                    Console.WriteLine("The Edge installed in " + installDir);
                    return 0;
                case "-i":
                    string outputFolder = Path.Combine(dir, "Export");
                    Directory.CreateDirectory(outputFolder);
                    File.WriteAllText(Path.Combine(dir, "settings.xml"),
                        "<Settings><OutputFolder>" + System.Security.SecurityElement.Escape(outputFolder) + "</OutputFolder></Settings>");
                    return 0;
                case "-silent":
                    return 0;
                default:
                    Console.Error.WriteLine("usage: EdgeRallatoExport.exe -install DIR | -i | -silent");
                    return 1;
            }
        }
    }
}
