/*
 * Carries a single settable version string and has no other behavior.
 */
namespace ClientInspector.Common
{
    public class LANSAZOCrypto
    {
        public string version { get; set; }
    }
}
