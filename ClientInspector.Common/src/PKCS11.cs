/*
 * Describes one PKCS#11 library candidate and the tokens found through it. The constructor sets
 * only the type, file name and an empty token list. Utility's probe methods then set FilePath,
 * IsInstalled and Version. GetToken supplies the Token values and writes ErrMsg when a step fails.
 */
using System.Collections.Generic;

namespace ClientInspector.Common
{
    public class PKCS11
    {
        public string FilePath { get; set; }

        public PKCSType Name { get; set; }

        public List<Token> TokenList { get; set; }

        public bool IsInstalled { get; set; }

        public string Version { get; set; }

        public string ErrMsg { get; set; }

        public PKCS11(PKCSType name, string file)
        {
            Name = name;
            FilePath = file;
            // Starting with an empty list means an uninstalled or failed library still reports no
            // tokens rather than null.
            TokenList = new List<Token>();
        }
    }

    /// <summary>
    /// Token is a struct, so each list entry is copied by value, and changing a copy does not
    /// change the stored entry.
    /// </summary>
    public struct Token
    {
        public string Reader;
        public string SN;
        public string ManufacturerID;
        public string FirmwareVersion;
        public string HardwareVersion;
        public string Label;
        public int ID;

        /// <summary>
        /// GetToken passes only five arguments, so HardwareVersion and Label keep their
        /// empty-string defaults.
        /// </summary>
        public Token(int id, string reader, string sn, string manufacturer, string firmware, string hardware = "", string label = "")
        {
            ID = id;
            Reader = reader;
            SN = sn;
            ManufacturerID = manufacturer;
            FirmwareVersion = firmware;
            HardwareVersion = hardware;
            Label = label;
        }
    }
}
