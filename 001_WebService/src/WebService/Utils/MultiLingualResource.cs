using System.Globalization;
using System.Resources;

namespace WebService.Utils
{
    /// <summary>
    /// The web app's texts (e-mails and messages) in the caller's language (the neutral one when none is given; "dk" is
    /// Danish), from MultiLingualResource.resx.
    /// </summary>
    public static class MultiLingualResource
    {
        private static readonly ResourceManager texts = new ResourceManager(typeof(MultiLingualResource).FullName, typeof(MultiLingualResource).Assembly);

        public static string GetText(string key, string languageCode)
        {
            return texts.GetString(key, languageCode == null ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(languageCode == "dk" ? "da" : languageCode));
        }
    }
}
