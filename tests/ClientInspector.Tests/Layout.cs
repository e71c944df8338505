/*
 * Builds the token folders the tests run against and points this process at one of them. The
 * static constructor sets the Mono registry path inside Root, deletes whatever Root held, then
 * makes two shared layouts, TW and CN. Make adds fresh numbered copies for tests that change a
 * token. Use must run before a window is opened on a layout, and Shell fails the calling test when
 * a tool exits nonzero.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClientInspector.Tests
{
    /// <summary>
    /// The token stand-in laid out by stubs/token/layout.sh in a temporary folder (emptied by each
    /// run); Use points this process (system folder, SoftHSM and the registered eToken driver) at
    /// one of them.
    /// </summary>
    public static class Layout
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "clientinspector-tests");
        public static readonly string TW;
        public static readonly string CN;
        /// <summary>
        /// Numbers the layout folders and is bumped before use, so the constructor makes TW1 and
        /// CN2 and the next Make("TW") gives TW3.
        /// </summary>
        static int count;

        static Layout()
        {
            // Set before Root is wiped, so the registry keys that Use writes later live under Root
            // and are removed with it at the next run.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            if (Directory.Exists(Root))
            {
                Directory.Delete(Root, true);
            }
            TW = Make("TW");
            CN = Make("CN");
        }

        /// <summary>
        /// A new layout; without its certificates when certificates is false (the keys stay).
        /// </summary>
        public static string Make(string country, bool certificates = true)
        {
            string dir = Path.Combine(Root, country + ++count);
            Shell("bash", string.Format("\"{0}\" \"{1}\" {2}", Path.Combine(Repository, "stubs/token/layout.sh"), dir, country));
            // Runs only when certificates is false. While the layout holds a cert<i>.der, it
            // deletes certificate i from token Tokeni; for example, i = 1 gives --token-label
            // Token1 --id 01. The key objects are left.
            for (int i = 1; !certificates && File.Exists(Path.Combine(dir, "work", "cert" + i + ".der")); i++)
            {
                // pkcs11-tool finds this layout's token store through SOFTHSM2_CONF.
                Environment.SetEnvironmentVariable("SOFTHSM2_CONF", Path.Combine(dir, "softhsm2.conf"));
                Shell("pkcs11-tool", string.Format("--module \"{0}\" --token-label Token{1} --login --pin 1234567890 --delete-object --type cert --id 0{1}", Path.Combine(dir, "SysWOW64", "dkck201.dll"), i));
            }
            return dir;
        }

        public static string Repository
        {
            // Five folders up from the folder the test assembly runs from.
            get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../..")); }
        }

        public static void Use(string dir)
        {
            Environment.SetEnvironmentVariable("WINDIR", dir);
            Environment.SetEnvironmentVariable("SOFTHSM2_CONF", Path.Combine(dir, "softhsm2.conf"));
            // CreateSubKey opens the key when it already exists, so each Use overwrites the server
            // path with this layout's.
            using (RegistryKey clsid = Registry.ClassesRoot.CreateSubKey("CLSID\\{F6565D26-E8D9-54AC-8B5C-17C2DEF4C30A}"))
            {
                clsid.SetValue("", "ctbccryptoapi");
                using (RegistryKey server = clsid.CreateSubKey("InprocServer32"))
                {
                    server.SetValue("", Path.Combine(dir, "ctbc", "ctbccryptoapi.dll"));
                }
            }
        }

        public static void Shell(string file, string arguments)
        {
            Process p = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // Both streams are read before the wait, and their text goes into the assertion
            // message on a nonzero exit.
            string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, file + " " + arguments + ": " + output);
        }
    }
}
