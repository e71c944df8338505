/*
 * Runs the StartService2 program in this process by invoking its private static Main through
 * reflection, and captures what it writes to the console. The second test backs its services with
 * files in a folder under Layout.Root, named by SERVICES_DIR.
 */
using System;
using System.IO;
using Xunit;

namespace ClientInspector.Tests
{
    public class StartService2Tests
    {
        static string Run(params string[] args)
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                Type.GetType("StartService2.Program, StartService2").GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                    .Invoke(null, new object[] { args });
            }
            finally
            {
                // Restored even when Main throws, so later console output is not lost.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void NoArgumentsPrintsUsage()
        {
            Assert.Contains("use status: StartService2 <ServiceName1>", Run());
        }

        [Fact]
        public void StartsStoppedServicesAndReportsTheOthers()
        {
            // Touching Layout runs its constructor first, which empties Root; this folder is made
            // after that.
            string dir = Path.Combine(Layout.Root, "services");
            Directory.CreateDirectory(dir);
            File.WriteAllLines(Path.Combine(dir, "SCardSvr"), new[] { "Smart Card", "Running" });
            File.WriteAllLines(Path.Combine(dir, "ScDeviceEnum"), new[] { "Smart Card Device Enumeration", "Stopped" });
            Environment.SetEnvironmentVariable("SERVICES_DIR", dir);

            // One line each for a running service, a stopped one and an unknown one.
            string[] lines = Run("SCardSvr", "ScDeviceEnum", "NoSuchService").Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal("Service:Smart Card is already running.", lines[0]);
            Assert.Equal("Service:Smart Card Device Enumeration try to update status to Running...", lines[1]);
            // NoSuchService has no file, so looking it up fails and the program prints an error.
            Assert.StartsWith("error:", lines[2]);
            // The stopped service's file now records Running.
            Assert.Contains("Running", File.ReadAllText(Path.Combine(dir, "ScDeviceEnum")));
        }
    }
}
