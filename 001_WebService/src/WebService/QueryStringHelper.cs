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

        /// <summary>Whether deleted items are asked for too (includeDeleted=true).</summary>
        public static bool GetIncludeDeleted(HttpContext context)
        {
            return GetBool(context, "includeDeleted") == true;
        }
    }
}
