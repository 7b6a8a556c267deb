/*
 * Builds the live status page from the current slot's settings and bot state, and an error page
 * showing the exception the error handler caught, if any.
 */
using System.Diagnostics;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Mvc;
using ScoreConnectIII.ViewModels;

namespace ScoreConnectIII.Controllers
{
    /// <summary>
    /// The live page: the bot's status, then the status, logs and sbdata that the engine pushes
    /// through the websocket relay.
    /// </summary>
    public class HomeController : Controller
    {
        public IActionResult Index()
        {
            // settings.slot must index an existing entry of parms, or this throws.
            var parms = ConfigData.settings.parms[ConfigData.settings.slot];
            var bot = ConfigData.GetCurrentBot();
            // Every field is a string: the configuration flag becomes True or False, and sbdata's
            // characters are copied into a new string.
            return View(new StatusViewModel
            {
                BotConfigurationInProgress = (parms.init_needed || parms.init_started).ToString(),
                Data = bot.Data.ToString(),
                LocalConnection = parms.bot_online.ToString(),
                ConnectionToCloud = bot.cloud.ToString(),
                ScoreBoardData = new string(bot.sbdata)
            });
        }

        public IActionResult Error()
        {
            // Null when the page is reached without a handled exception; the three error fields
            // are then null.
            var error = HttpContext.Features.Get<IExceptionHandlerPathFeature>();
            return View(new ErrorViewModel
            {
                RequestId = Activity.Current?.Id ?? HttpContext.TraceIdentifier,
                ErrorPath = error?.Path,
                ErrorType = error?.Error.GetType().Name,
                ErrorMessage = error?.Error.Message
            });
        }
    }
}
