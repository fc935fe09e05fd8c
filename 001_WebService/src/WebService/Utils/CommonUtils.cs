using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Http.ModelBinding;
using log4net;
using log4net.Core;

namespace WebService.Utils
{
    /// <summary>
    /// Writes the web app's logs through log4net (configured in Web.config), each kind under its own logger name, and checks
    /// the rights of chain portal users.
    /// </summary>
    public static class CommonUtils
    {
        /// <summary>Logs a request that failed: its method, path, query string and body, and the error.</summary>
        public static void Log4NetWriteErrorLog(string method, string url, string queryString, string requestBody, object errorMessage)
        {
            Logger("Log4NetWriteErrorLog").Error(method + " " + url + "?" + queryString + " " + requestBody + " : " + errorMessage);
        }

        /// <summary>Logs a step of a request (an outside call, a mail sent), with its error when it failed.</summary>
        public static void Log4NetWriteRequestLog(string method, string url, string message, Exception exception, string loggerName)
        {
            Logger(loggerName).Info(method + " " + url + " : " + message, exception);
        }

        public static void Log4NetWriteInformation(string message, string loggerName)
        {
            Logger(loggerName).Info(message);
        }

        public static void Log4NetWriteException(string methodName, Exception exception, string loggerName)
        {
            Logger(loggerName).Error(methodName, exception);
        }

        public static void WriteLogFile(string place, string message)
        {
            Logger("WriteLogFile").Info(place + " : " + message);
        }

        /// <summary>Logs a step of sending a user's e-mail.</summary>
        public static void WriteEmailTraceLog(string userName, string step, string email)
        {
            Logger("EmailTrace").Info(step + " : " + userName + " <" + email + ">");
        }

        /// <summary>A random six-digit number (a one-time password).</summary>
        public static int GetRandomNo()
        {
            byte[] bytes = new byte[4];
            using (var generator = RandomNumberGenerator.Create())
            {
                generator.GetBytes(bytes);
            }
            return 100000 + (int)(BitConverter.ToUInt32(bytes, 0) % 900000);
        }

        /// <summary>The date (day first, e.g. 31-12-2025 or 31/12/2025, or year first) written year first (yyyy-MM-dd); null when it is no date.</summary>
        public static string ConvertToDateTimeYYMM(string date)
        {
            return DateTime.TryParseExact(date, new[] { "dd-MM-yyyy", "dd/MM/yyyy", "d-M-yyyy", "d/M/yyyy", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day)
                ? day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : null;
        }

        private static ILog Logger(string name)
        {
            return LogManager.GetLogger(typeof(CommonUtils).Assembly, name);
        }

        /// <summary>Logs a request at the given level: its method, path and URL, and the model errors (a ModelStateDictionary) or
        /// the details given.</summary>
        public static void Log4NetWriteRequestLog(string method, string path, string url, object details, Level level)
        {
            var modelState = details as ModelStateDictionary;
            string errors = modelState == null ? Convert.ToString(details)
                : string.Join("; ", modelState.Select(m => m.Key + ": " + string.Join(", ", m.Value.Errors.Select(e => e.ErrorMessage))));
            LogManager.GetLogger(typeof(CommonUtils).Assembly, "Log4NetWriteRequestLog").Logger.Log(typeof(CommonUtils), level, method + " " + path + " (" + url + ") : " + errors, null);
        }

        /// <summary>
        /// Whether the request's user (query string userID) must be checked for the function: a chain portal user,
        /// whose rights are listed in RoleFunctions.
        /// </summary>
        public static bool isChainPortalAuthenticationNecessary(RoleFunction.Function function)
        {
            return ChainPortalUserID() != null && new DataLayer.RoleFunctions().HasRights(ChainPortalUserID().Value);
        }

        /// <summary>Whether the request's chain portal user may use the function so.</summary>
        public static bool isChainPortalFunctionAllowed(RoleFunction.Function function, RoleFunction.Permission permission)
        {
            return ChainPortalUserID() != null && new DataLayer.RoleFunctions().IsAllowed(ChainPortalUserID().Value, function.ToString(), permission.ToString());
        }

        private static int? ChainPortalUserID()
        {
            return QueryStringHelper.GetInt(HttpContext.Current, "userID");
        }
    }
}
