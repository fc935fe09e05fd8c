/*
 * Serves the site's home page by rendering the default Index view for the Index action.
 */
using System.Web.Mvc;

namespace WebService.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
