/*
 * Lists the kinds of PKCS#11 token library that Utility's probe methods report.
 */
namespace ClientInspector.Common
{
    public enum PKCSType
    {
        IC_Card,
        iKey2032,
        eToken5200,
        LANSAZO_USBKEY
    }
}
