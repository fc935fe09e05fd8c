using System.Net;
using FluentResults;

namespace TORSATRA.Kernel.Extensions;

/// <summary>
/// This class is used as a more detailed way of informing what problem was found 
/// </summary>
public class ApplicationError : Error
{
    /// <summary>
    /// Fixed at construction, so one error instance always reports the same HTTP status.
    /// </summary>
    public HttpStatusCode StatusCode { get; }

    public ApplicationError(string message, HttpStatusCode statusCode)
        : base(message)
    {
        StatusCode = statusCode;
    }
    /// <summary>
    /// Generic 500 whose message never carries exception detail; use it when the cause should not
    /// reach the caller.
    /// </summary>
    public static ApplicationError ExceptionDetected()
    {
        return new ApplicationError("System exception detected", HttpStatusCode.InternalServerError);
    }
    /// <summary>
    /// Maps a cancelled process to 409 Conflict rather than a server failure.
    /// </summary>
    public static ApplicationError ProcesStopped()
    {
        return new ApplicationError("Process cancelled", HttpStatusCode.Conflict);
    }
    public static ApplicationError NotFound(string detail)
    {
        return new ApplicationError(detail, HttpStatusCode.NotFound);
    }
    /// <summary>
    /// Used whenever the data sent is not valid
    /// </summary>
    public static ApplicationError ValidationError(string detail)
    {
        return new ApplicationError(detail, HttpStatusCode.BadRequest);
    }
    /// <summary>
    /// User information is not valid for access
    /// </summary>
    public static ApplicationError InvalidLogin(string detail)
    {
        return new ApplicationError(detail, HttpStatusCode.Unauthorized);
    }
    /// <summary>
    /// When the request is valid but, something happened while processing
    /// </summary>
    public static ApplicationError ProcessFailure(string detail)
    {
        return new ApplicationError(detail, HttpStatusCode.InternalServerError);
    }
}
