using System.Web;

namespace WebService
{
    /// <summary>
    /// Typed values of the request's query string; null where the name is missing or its value does not parse.
    /// </summary>
    public static class QueryStringHelper
    {
        public static bool? GetBool(HttpContext context, string name)
        {
            bool value;
            return bool.TryParse(context.Request.QueryString[name], out value) ? value : (bool?)null;
        }

        public static int? GetInt(HttpContext context, string name)
        {
            int value;
            return int.TryParse(context.Request.QueryString[name], out value) ? value : (int?)null;
        }

        public static int? GetInt(HttpRequest request, string name)
        {
            int value;
            return int.TryParse(request.QueryString[name], out value) ? value : (int?)null;
        }

        /// <summary>Whether the value is true (any case); false where it is missing or anything else.</summary>
        public static bool GetBoolean(HttpRequest request, string name)
        {
            return string.Equals(request.QueryString[name], "true", System.StringComparison.OrdinalIgnoreCase);
        }

        public static string GetString(HttpContext context, string name)
        {
            return context.Request.QueryString[name];
        }

        /// <summary>Whether deleted items are asked for too (includeDeleted=true).</summary>
        public static bool GetIncludeDeleted(HttpContext context)
        {
            return GetBool(context, "includeDeleted") == true;
        }
    }
}
