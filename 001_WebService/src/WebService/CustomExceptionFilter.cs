/*
 * Turns an unhandled Web API action exception into a plain-text response. The exact exception type
 * picks the status and message. The request method, path, query and body are logged, and then the
 * action's response is replaced.
 */
using WebService.Utils;
using System.Web.Http.Filters;
using System.Net.Http;
using System.Text;
using System.Net;
using System;
using System.IO;
using System.Web;

namespace WebService
{
    public class CustomExceptionFilter : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext actionExecutedContext)
        {
            #region exceptionCategory
            var statusCode = HttpStatusCode.InternalServerError;
            var message = string.Empty;
            // Types are compared exactly, so a subclass does not match its base. For example, an
            // ArgumentNullException falls to the final branch and returns 404 "Not found.".
            var exceptionType = actionExecutedContext.Exception.GetType();
            if (exceptionType == typeof(UnauthorizedAccessException))
            {
                message = "Access to the Web API is not authorized.";
                statusCode = HttpStatusCode.Unauthorized;
            }
            else if (exceptionType == typeof(DivideByZeroException))
            {
                message = "Internal Server Error.";
                statusCode = HttpStatusCode.InternalServerError;
            }
            else if (exceptionType.FullName == "System.Exception")
            {
                message = actionExecutedContext.Exception.Message.ToString();
            }
            else if (exceptionType.FullName == "System.Data.SqlClient.SqlException")
            {
                message = "Internal Server Error.";
            }
            else if (exceptionType.FullName == "System.FormatException")
            {
                message = actionExecutedContext.Exception.Message.ToString();
            }
            else
            {
                message = "Not found.";
                statusCode = HttpStatusCode.NotFound;
            }
            #endregion
            var request = HttpContext.Current.Request;
            string method = request.HttpMethod.ToString();           
            string url = request.Path.ToString();
            string queryString = request.QueryString.ToString();
            object errormessage = message;
            // Reads the request body from the stream's current position for the log entry.
            System.IO.StreamReader reader = new System.IO.StreamReader(HttpContext.Current.Request.InputStream);
            var InputStream = reader.ReadToEnd();
            CommonUtils.Log4NetWriteErrorLog(method, url, queryString, InputStream, errormessage);
            // Replaces whatever response the action produced, so the client sees only this text
            // and status.
            actionExecutedContext.Response = new System.Net.Http.HttpResponseMessage()
            {
                Content = new StringContent(message, Encoding.UTF8, "text/plain"),
                StatusCode = statusCode
            };
            base.OnException(actionExecutedContext);
        }
    }
}
