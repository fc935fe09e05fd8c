using log4net;

namespace WebService.Utils
{
    /// <summary>
    /// Writes the web app's logs through log4net (configured in Web.config), each kind under its own logger name.
    /// </summary>
    public static class CommonUtils
    {
        /// <summary>Logs a request that failed: its method, path, query string and body, and the error.</summary>
        public static void Log4NetWriteErrorLog(string method, string url, string queryString, string requestBody, object errorMessage)
        {
            LogManager.GetLogger(typeof(CommonUtils).Assembly, "Log4NetWriteErrorLog").Error(method + " " + url + "?" + queryString + " " + requestBody + " : " + errorMessage);
        }
    }
}
