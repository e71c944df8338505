/*
 * Tests the Utility helpers: hex and ASCII conversions, resolving component paths against the
 * working directory, and PKCS#11 driver scans by region. Each scan test first calls Layout.Use to
 * point at a fixture directory and only then calls GetPKCSList, so the result depends on that
 * shared setting being made beforehand.
 */
using System.IO;
using System.Linq;
using ClientInspector.Common;
using Xunit;

namespace ClientInspector.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void Conversions()
        {
            Assert.Equal("0A:FF", Utility.Bytes2Hex(new byte[] { 0x0A, 0xFF }, ":"));
            Assert.Equal(new byte[] { 0x0A, 0xFF }, Utility.Hex2Bytes("0aFF"));
            Assert.Null(Utility.Hex2Bytes(null));
            Assert.Null(Utility.Hex2Bytes(""));
            // An odd-length hex string yields null, just as null or empty input does.
            Assert.Null(Utility.Hex2Bytes("ABC"));
            // The expected text is shorter than the eight input bytes, so not every byte maps to
            // one character.
            Assert.Equal("A.B..", Utility.Bytes2ASCII(new byte[] { 0x20, 0x41, 0x0A, 0x42, 0, 0x7E, 0x7F, 0x20 }));
        }

        [Fact]
        public void ComponentPathIsInTheWorkingDirectory()
        {
            string cwd = Directory.GetCurrentDirectory();
            Assert.Equal(Path.Combine(cwd, "LANSAZO_USBKEY.exe"), Utility.GetComponetPath(Utility.Component.UTokenDriver));
            // A component entry can carry arguments after the executable name, and the whole
            // string is joined to the working directory.
            Assert.Equal(Path.Combine(cwd, "StartService2.exe SCardSvr ScDeviceEnum"), Utility.GetComponetPath(Utility.Component.SCardSvr_Win8));
        }

        [Fact]
        public void TwScanListsBothDriversWithTheirTokens()
        {
            Layout.Use(Layout.TW);
            PKCS11[] list = Utility.GetPKCSList("tw");

            Assert.Equal(new[] { PKCSType.eToken5200, PKCSType.iKey2032 }, list.Select(p => p.Name).ToArray());
            Assert.Equal(Path.Combine(Layout.TW, "ctbc", "eToken.dll"), list[0].FilePath);
            foreach (PKCS11 pkcs in list)
            {
                Assert.True(pkcs.IsInstalled);
                Assert.Null(pkcs.ErrMsg);
                // Tokens with an empty serial are skipped, and First throws if none remain, which
                // fails the test.
                Token token = pkcs.TokenList.First(t => t.SN != "");
                Assert.Equal(16, token.SN.Length);
                Assert.Equal("SoftHSM project", token.ManufacturerID);
                Assert.Matches(@"^\d+\.\d+$", token.FirmwareVersion);
            }
        }

        [Fact]
        public void CnScanListsTheLansazoTokens()
        {
            Layout.Use(Layout.CN);
            PKCS11 pkcs = Assert.Single(Utility.GetPKCSList("cn"));

            Assert.Equal(PKCSType.LANSAZO_USBKEY, pkcs.Name);
            Assert.Equal(Path.Combine(Layout.CN, "SysWOW64", "LANSAZO_USBKEY.dll"), pkcs.FilePath);
            // Exactly two tokens in the CN fixture carry a serial.
            Assert.Equal(2, pkcs.TokenList.Count(t => t.SN != ""));
        }

        [Fact]
        public void MissingDriverIsNotInstalledWithoutError()
        {
            // CreateDirectory does not fail if the folder already exists, so reruns still work.
            string empty = Path.Combine(Layout.Root, "empty");
            Directory.CreateDirectory(empty);
            Layout.Use(empty);
            PKCS11 pkcs = Assert.Single(Utility.GetPKCSList("cn"));

            // A driver that is absent is reported as not installed, with no tokens and no error
            // message.
            Assert.False(pkcs.IsInstalled);
            Assert.Empty(pkcs.TokenList);
            Assert.Null(pkcs.ErrMsg);
        }
    }
}
