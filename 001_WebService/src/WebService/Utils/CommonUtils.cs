using System;
using System.Security.Cryptography;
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

        private static ILog Logger(string name)
        {
            return LogManager.GetLogger(typeof(CommonUtils).Assembly, name);
        }
    }
}
