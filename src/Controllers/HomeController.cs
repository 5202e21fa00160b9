/*
 * Serves the site's MVC pages: Index and Privacy render their default views, and Error renders a
 * view that carries the request identifier.
 */
using Microsoft.AspNetCore.Mvc;
using Telegram.Bot.Types;
using Web1.Models;

namespace Web1.Controllers
{
    public class HomeController : Controller
    {
        private readonly ILogger<HomeController> _logger;

        public HomeController(ILogger<HomeController> logger)
        {
            _logger = logger;
        }

        public IActionResult Index()
        {
            return View();
        }

        public IActionResult Privacy()
        {
            return View();
        }

        /// <summary>
        /// Caching is off, so each error page shows its own request id: the current Activity id if
        /// there is one, else the HTTP trace identifier.
        /// </summary>
        [ResponseCache(Duration = 0, Location = ResponseCacheLocation.None, NoStore = true)]
        public IActionResult Error()
        {
            return View(new ErrorViewModel { RequestId = System.Diagnostics.Activity.Current?.Id ?? HttpContext.TraceIdentifier });
        }
    }
}
