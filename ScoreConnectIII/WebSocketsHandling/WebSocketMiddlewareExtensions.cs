/*
 * Extension methods that add WebSocketsMiddleWare to the request pipeline and register the
 * connection manager in dependency injection.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace ScoreConnectIII.WebSocketsHandling
{
    public static class WebSocketMiddlewareExtensions
    {
        public static IApplicationBuilder UseWebSocketsMiddleware(this IApplicationBuilder builder)
        {
            return builder.UseMiddleware<WebSocketsMiddleWare>();
        }

        public static IServiceCollection AddWebSocketManager(this IServiceCollection services )
        {
            // Registered as a singleton, so one socket registry is shared across all requests.
            services.AddSingleton<WebSocketConnectionManager>();
            return services;
        }
    }
}
