using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClientInspector.Tests
{
    /// <summary>
    /// The token stand-in laid out by stubs/token/layout.sh, once for TW and once for CN, in a
    /// temporary folder; Use points this process at one of them.
    /// </summary>
    public class Layout
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "ci-tests-" + Process.GetCurrentProcess().Id);
        public static readonly string TW = Make("tw", "TW");
        public static readonly string CN = Make("cn", "CN");

        static Layout()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(TW, "registry"));
        }

        static string Make(string name, string country)
        {
            string dir = Path.Combine(Root, name);
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/token/layout.sh"));
            Process p = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}\" \"{1}\" {2}", script, dir, country)) { UseShellExecute = false, RedirectStandardOutput = true });
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            return dir;
        }

        /// <summary>
        /// Points the system folder and SoftHSM at the layout in dir.
        /// </summary>
        public static void Use(string dir)
        {
            Environment.SetEnvironmentVariable("WINDIR", dir);
            Environment.SetEnvironmentVariable("SOFTHSM2_CONF", Path.Combine(dir, "softhsm2.conf"));
        }
    }
}
