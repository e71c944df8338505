// Stand-in for the Infralution.Localization library, which no package registry serves: only the member
// ClientInspector calls, CultureManager.ApplicationUICulture, the application's UI culture.
using System.Globalization;

namespace Infralution.Localization
{
    public static class CultureManager
    {
        public static CultureInfo ApplicationUICulture
        {
            get { return CultureInfo.CurrentUICulture; }
        }
    }
}
