/*
 * Finds Windows PKCS#11 token libraries and lists the tokens they report, with hex and ASCII
 * helpers for raw token fields. GetPKCSList picks probes by language tag. Each probe resolves a
 * library path through the 32-bit system folder or a COM registration, and marks it installed with
 * its file version when the file exists. For each installed library, GetToken loads it through an
 * ActiveX bridge, walks slots that hold tokens and turns their byte fields into text.
 * GetComponetPath separately builds helper program paths under the current directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ClientInspector.Common
{
    /// <summary>
    /// Utility operations.
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Selects which helper program GetComponetPath resolves.
        /// </summary>
        public enum Component
        {
            Login,
            Trans,
            SCardSvr,
            SCardSvr_Win8,
            UTokenDriver,
            TransCN
        }

        /// <summary>
        /// Get lansazo component path.
        /// </summary>
        /// <param name="com">lansazo Dll.</param>
        /// <returns>Lansazo Absolute file path.</returns>
        public static string GetComponetPath(Component com)
        {
            // The current working directory is used, so the result changes if the process
            // directory changes; an unmatched value leaves fileName empty and returns that
            // directory itself.
            string currentPath = Directory.GetCurrentDirectory();
            string fileName = "";

            switch (com)
            {
                case Component.Login: fileName = "CymenoEBanking.exe"; break;
                case Component.Trans: fileName = "ctbccryptoapi.exe"; break;
                case Component.SCardSvr: fileName = "StartService.exe"; break;
                // This value holds a program name followed by two space-separated arguments, so
                // the combined result reads as a command line rather than a bare file path.
                case Component.SCardSvr_Win8: fileName = "StartService2.exe SCardSvr ScDeviceEnum"; break;
                case Component.UTokenDriver: fileName = "LANSAZO_USBKEY.exe"; break;
                case Component.TransCN: fileName = "sm2certPlugin_lansazo.exe"; break;
            }
            return Path.Combine(currentPath, fileName);
        }

        /// <summary>
        /// Byte array to Hex string.
        /// </summary>
        /// <param name="bytes">Convet byte array.</param>
        /// <param name="sep">Seperator for each byte.</param>
        /// <returns>Hex string.</returns>
        public static string Bytes2Hex(byte[] bytes, string sep = "")
        {
            StringBuilder sb = new StringBuilder();

            foreach (byte b in bytes)
            {
                // Every byte is followed by the separator, so {0x0A, 0xFF} with ":" first builds
                // "0A:FF:"; bytes must not be null or the loop throws.
                sb.AppendFormat("{0:X2}{1}", b, sep);
            }

            if (!string.IsNullOrEmpty(sep) && sb.Length > 0)
            {
                // Trims exactly one trailing separator, turning "0A:FF:" into "0A:FF"; an empty
                // array skips this and returns "".
                sb.Remove(sb.Length - sep.Length, sep.Length);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Hex string to byte array.
        /// </summary>
        /// <param name="hex">Convert Hex string.</param>
        /// <returns>Byte array</returns>
        public static byte[] Hex2Bytes(string hex)
        {
            // Empty or odd-length input returns null instead of dropping the last digit.
            if (string.IsNullOrEmpty(hex) || hex.Length % 2 != 0)
            {
                return null;
            }

            List<byte> list = new List<byte>();
            for (int i = 0; i < hex.Length / 2; i++)
            {
                // Each pair of characters is parsed as base 16, case-insensitively, so "0aFF"
                // gives {0x0A, 0xFF}; a non-hex pair makes Convert.ToByte throw FormatException.
                list.Add(Convert.ToByte(hex.Substring(i * 2, 2), 16));
            }

            return list.ToArray();
        }

        /// <summary>
        /// Byte array to ASCII.
        /// </summary>
        /// <param name="bytes">Convert byte array.</param>
        /// <returns>ASCII string.</returns>
        public static string Bytes2ASCII(byte[] bytes)
        {
            if (null == bytes)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes)
            {
                // Only bytes 32 through 125 are kept as characters, so 126 and above are treated
                // like control bytes.
                if (b > 31 && b < 126)
                {
                    sb.Append(Convert.ToChar(b));
                }
                else if (b != 0)
                {
                    // Zero bytes are dropped, so NUL padding disappears, while any other
                    // unprintable byte shows as a dot.
                    sb.Append(".");
                }
            }

            // Trim removes space padding, so {0x20, 0x41, 0x42, 0x20, 0x00} gives "AB".
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Get PKCS#11 dll list.
        /// </summary>
        /// <param name="lang">Corresponding web tool.</param>
        /// <returns>ContainerList.</returns>
        public static PKCS11[] GetPKCSList(string lang = "")
        {
            List<PKCS11> pkcsList = new List<PKCS11>();
            // lang must not be null; any tag containing "cn" in any case, such as "zh-CN", selects
            // the single USB key probe, and everything else gets both TW probes.
            if (lang.ToLower().Contains("cn"))
            {
                pkcsList.Add(getLANSAZO_USBKEY());
            }
            else
            {
                // TW
                pkcsList.Add(geteToken());
                pkcsList.Add(getiKey());
            }

            for (int i = 0; i < pkcsList.Count; i++)
            {
                var pkcs = pkcsList[i];
                if (pkcs.IsInstalled)
                {
                    // Only installed libraries are opened; ref lets GetToken write ErrMsg on the
                    // same object, whose token list is then replaced by the result.
                    pkcs.TokenList = GetToken(ref pkcs);
                }
            }

            return pkcsList.ToArray();
        }

        private static PKCS11 getLANSAZO_USBKEY()
        {
            PKCS11 card = new PKCS11(PKCSType.LANSAZO_USBKEY, "LANSAZO_USBKEY.dll");
            // The file must exist in the 32-bit system folder; otherwise IsInstalled stays false
            // and Version stays null.
            card.FilePath = Path.Combine(GetSystemDirectory(), card.FilePath);
            if (File.Exists(card.FilePath))
            {
                card.IsInstalled = true;
                card.Version = System.Diagnostics.FileVersionInfo.GetVersionInfo(card.FilePath).FileVersion;
            }
            return card;
        }

        /// <summary>
        /// Get card token.
        /// </summary>
        /// <param name="pkcs">PKCS.</param>
        /// <returns>Token.</returns>
        public static List<Token> GetToken(ref PKCS11 pkcs)
        {
            List<Token> list = new List<Token>();

            // A new ActiveX bridge instance is created on every call and bound to one library at a
            // time.
            ActiveX2PKCS11Lib.AX2P11 ax = new ActiveX2PKCS11Lib.AX2P11Class();
            int hr = ax.InitPKCS11(pkcs.FilePath);
            if (0 != hr)
            {
                // This return comes before the try, so FreePKCS11 runs only after initialization
                // succeeded.
                pkcs.ErrMsg = string.Format("Can't initPKCS11: 0x{0:X8}", hr);
                return list;
            }

            try
            {
                bool tokenOnly = true;
                object pSlots = null;

                // Passing true asks for slots that currently hold a token.
                hr = ax.GetSlotList(tokenOnly, ref pSlots);
                if (hr != 0)
                {
                    pkcs.ErrMsg = string.Format("GetSlotList fail: 0x{0:X8}", hr);
                    return list;
                }

                // The casts here and below throw if the bridge returns another type; the catch
                // then records the message, and tokens already added are still returned.
                int[] slots = (int[])pSlots;
                for (int i = 0; i < slots.Length; i++)
                {
                    object pToken = null;
                    hr = ax.GetTokenInfo(slots[i], ref pToken);

                    object[] tokenInfo = (object[])pToken;

                    object pSlotInfo = null;
                    hr = ax.GetSlotInfo(slots[i], ref pSlotInfo);

                    object[] slotInfo = (object[])pSlotInfo;
                    // Slots without slot information are skipped entirely.
                    if (null != pSlotInfo)
                    {
                        // Slot info element 0 holds the reader description bytes, and any
                        // "(BAROC)" text is removed from it.
                        string reader = Utility.Bytes2ASCII((byte[])slotInfo[0]).Replace("(BAROC)", "");
                        if (null == tokenInfo)
                        {
                            // A missing token record becomes five nulls, so the token still gets
                            // listed with an empty serial number and manufacturer and a null
                            // firmware string.
                            tokenInfo = new object[5];
                        }

                        switch (pkcs.Name)
                        {
                            // ignore iKey under eToken.
                            case PKCSType.eToken5200:
                                if (reader.Contains("iKey"))
                                {
                                    // continue skips to the next slot, so readers named with
                                    // "iKey" are left out of the eToken list; the same TW branch
                                    // also probes the iKey library.
                                    continue;
                                }
                                break;
                        }

                        // The code reads token-info element 1 as the serial number, 2 as the
                        // manufacturer and 4 as a firmware string.
                        list.Add(new Token(
                            slots[i],
                            reader,
                            Utility.Bytes2ASCII((byte[])tokenInfo[1]),
                            Utility.Bytes2ASCII((byte[])tokenInfo[2]),
                            (string)tokenInfo[4]));
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are recorded instead of rethrown, so GetPKCSList still returns every
                // library.
                pkcs.ErrMsg = ex.Message;
            }
            finally
            {
                // Releases the library on every path that got past initialization, including early
                // returns and exceptions.
                ax.FreePKCS11();
            }
            return list;
        }

        private static PKCS11 geteGATEsCard()
        {
            PKCS11 card = new PKCS11(PKCSType.IC_Card, "eSFRP11cg.dll");
            card.FilePath = Path.Combine(GetSystemDirectory(), card.FilePath);
            if (File.Exists(card.FilePath))
            {
                card.IsInstalled = true;
                card.Version = System.Diagnostics.FileVersionInfo.GetVersionInfo(card.FilePath).FileVersion;
            }
            return card;
        }

        private static PKCS11 getiKey()
        {
            // Same probe pattern as the USB key: if the file is missing, the library is reported
            // as not installed and GetPKCSList skips it.
            PKCS11 card = new PKCS11(PKCSType.iKey2032, "dkck201.dll");
            card.FilePath = Path.Combine(GetSystemDirectory(), card.FilePath);
            if (File.Exists(card.FilePath))
            {
                card.IsInstalled = true;
                card.Version = System.Diagnostics.FileVersionInfo.GetVersionInfo(card.FilePath).FileVersion;
            }
            return card;
        }

        private static PKCS11 geteToken()
        {
            PKCS11 card = new PKCS11(PKCSType.eToken5200, "eToken.dll");
            string clsID = "F6565D26-E8D9-54AC-8B5C-17C2DEF4C30A";
            // The eToken library is found through a COM class registration rather than the system
            // folder.
            using (Microsoft.Win32.RegistryKey clsKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(string.Format("CLSID\\{{{0}}}", clsID)))
            {
                // The class's default value must equal "ctbccryptoapi"; otherwise FilePath stays
                // the bare name "eToken.dll" and IsInstalled stays false.
                if (null != clsKey && clsKey.GetValue("").ToString() == "ctbccryptoapi")
                {
                    using (Microsoft.Win32.RegistryKey inKey = clsKey.OpenSubKey("InprocServer32"))
                    {
                        if (null != inKey)
                        {
                            // InprocServer32's default value is the registered in-process server
                            // path; it must exist on disk.
                            string dllPath = inKey.GetValue("").ToString();
                            if (File.Exists(dllPath))
                            {
                                // eToken.dll is expected in the same directory as that registered
                                // server.
                                card.FilePath = Path.Combine(Path.GetDirectoryName(dllPath), card.FilePath);
                                if (File.Exists(card.FilePath))
                                {
                                    card.IsInstalled = true;
                                    card.Version = System.Diagnostics.FileVersionInfo.GetVersionInfo(card.FilePath).FileVersion;
                                }
                            }
                        }
                    }
                }
            }
            return card;
        }

        /// <summary>
        /// Win32 shell call that fills lpszPath with the folder named by a CSIDL value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shell32.dll")]
        public static extern bool SHGetSpecialFolderPath(
            IntPtr hwndOwner,
            [System.Runtime.InteropServices.Out] StringBuilder lpszPath,
            int nFolder,
            bool fCreate);

        /// <summary>
        /// Return win32 system folder if it applied.
        /// </summary>
        public static string GetSystemDirectory()
        {
            // The capacity of 260 matches MAX_PATH, the buffer size this call expects.
            var sb = new System.Text.StringBuilder(260);
            // 0x29 is CSIDL_SYSTEMX86, the 32-bit system folder: SysWOW64 on 64-bit Windows and
            // System32 otherwise; the boolean result is not checked.
            SHGetSpecialFolderPath(IntPtr.Zero, sb, 0x29, false); //41 => 0x29
            return sb.ToString();
        }

    }
}
