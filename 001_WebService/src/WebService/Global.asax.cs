using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace WebService
{
    /// <summary>
    /// The web app's start: Web API (attribute routes, then api/{language_id}/values/{action} for ValuesController
    /// and api/{language_id}/Payment/{action} for PaymentController, whose actions are told apart by name, and
    /// api/{language_id}/{controller}/{id} for the other actions without one, errors through CustomExceptionFilter),
    /// MVC's filters and its route to HomeController, and log4net from Web.config.
    /// </summary>
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            log4net.Config.XmlConfigurator.Configure();
            GlobalConfiguration.Configure(config =>
            {
                config.MapHttpAttributeRoutes();
                config.Routes.MapHttpRoute("ValuesApi", "api/{language_id}/values/{action}", new { controller = "Values" });
                config.Routes.MapHttpRoute("PaymentApi", "api/{language_id}/Payment/{action}", new { controller = "Payment" });
                config.Routes.MapHttpRoute("DefaultApi", "api/{language_id}/{controller}/{id}", new { id = RouteParameter.Optional });
                config.Filters.Add(new CustomExceptionFilter());
            });
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
