/*
 * Sets up the web host: registers API versioning, MVC, a hosted MQTT server, the app's services,
 * Swagger generation and a WebSocket manager, then builds the request pipeline. When the
 * UseSupportApi setting is true, it also connects an Ably realtime client for remote configuration
 * and OS package updates. Ably tokens come from an HTTP API through GetToken, throttled by an auth
 * callback that counts failed attempts in static fields and pauses for a set number of minutes
 * after too many. SwaggerDefaultValues tidies each generated operation, and
 * ConfigureSwaggerOptions adds one Swagger document per API version, whose names Configure reuses
 * for the Swagger UI endpoint URLs.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Asp.Versioning;
using Asp.Versioning.ApiExplorer;
using IO.Ably;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi.Models;
using MQTTnet.AspNetCore;
using MQTTnet.Server;
using ScoreConnectIII.Services;
using Swashbuckle.AspNetCore.SwaggerGen;
using static Util;
using ScoreConnectIII.WebSocketsHandling;
using System.Net.WebSockets;
using System.Collections.Concurrent;

namespace ScoreConnectIII
{
    /// <summary>
    /// The host calls ConfigureServices to fill the container, then Configure to build the
    /// pipeline, so anything Configure asks for as a parameter must be registered in
    /// ConfigureServices first.
    /// </summary>
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }
        
        private const string ABLY_OSUPDATE_PACKAGE_CHANNEL = "os_update_package";
        private const string ABLY_ENVIRONMENT = "quadetra";
        private const string ABLY_CONFIGURE_HEADER = "configure";
        private const string ABLY_DISCOVER_HEADER = "discover";
        private const string ABLY_RESETCONF_HEADER = "reset_configuration";
        private const string ABLY_OSUPDATE_PACKAGE_HEADER = "os_update_package";
        /// <summary>
        /// Counts token fetches since the last success or the last pause. It is static, so every
        /// Startup instance and every run of the auth callback share it.
        /// </summary>
        private static int _ablyGetTokenCounter = 0;
        /// <summary>
        /// Earliest UTC time a token fetch may start. It is set when the type initializes, so the
        /// first fetch can run at once.
        /// </summary>
        private static DateTime _ablyGetTokenNewAttemptTime = DateTime.UtcNow;

        #region public methods

        public void ConfigureServices(IServiceCollection services)
        {
            // Versions are read from a URL segment, and a request that names no version is treated
            // as 1.0.
            services.AddApiVersioning(options => 
               {
                   options.ReportApiVersions = true;
                   options.DefaultApiVersion = new ApiVersion(1, 0);
                   options.ApiVersionReader = new UrlSegmentApiVersionReader();
                   options.AssumeDefaultVersionWhenUnspecified = true;
               })
               .AddApiExplorer(options =>
               {
                   // Group names are the letter v followed by the formatted version. They become
                   // both the Swagger document names and the /swagger/{group}/swagger.json paths
                   // used in Configure.
                   options.GroupNameFormat = "'v'VVV";
                   options.SubstituteApiVersionInUrl = true;
               });
            services.AddControllersWithViews();            
            // The MQTT server gets no default TCP endpoint; clients reach it only through the
            // connection handler mapped at /mqtt in Configure.
            services.AddHostedMqttServer(mqttServer => mqttServer.WithoutDefaultEndpoint()).AddMqttConnectionHandler().AddConnections();
            services.AddTransient<Services.IBotInfoService, BotInfoService>();
            services.Configure<Credentials.Configurations.CredentialsConfiguration>(Configuration.GetSection("CredentialsConfiguration"));
            services.AddTransient<IBotServerService, BotServerService>();
            // Singletons live for the whole app, so the OS updater passed into Configure is the
            // same instance the Ably subscription later calls.
            services.AddSingleton<ISaveNetworkService, SaveNetworkService>();
            services.AddSingleton<IUpdaterService, UpdaterService>();
            services.AddSingleton<IFirmwareUpdaterService, FirmwareUpdaterService>();
            services.AddSingleton<IOsUpdaterService,OsUpdaterService>();
            services.AddSingleton<IRemoteSupportService, RemoteSupportService>();
            services.AddSingleton<IServiceRestarterService, ServiceRestarterService>();
            AddSwagger(services);
            services.AddWebSocketManager();
        }

        /// <summary>
        /// The host resolves the parameters after env from the container when it calls this method.
        /// </summary>
        public void Configure(IApplicationBuilder app, Microsoft.AspNetCore.Hosting.IWebHostEnvironment env, IOsUpdaterService osUpdaterService,
           IApiDescriptionGroupCollectionProvider apiDescriptorProvider)
        {
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                app.UseExceptionHandler("/Home/Error");
                app.UseHsts();
            }

            app.UseSwagger();
            app.UseSwaggerUI(c =>
                {
                    // Without version groups there are no documents to list, so the UI is left
                    // with no endpoints.
                    if (apiDescriptorProvider.ApiDescriptionGroups == null)
                    {
                        return;
                    }

                    // Endpoints are added from the last group down to the first, so the UI lists
                    // them in reverse collection order.
                    for (int i = apiDescriptorProvider.ApiDescriptionGroups.Items.Count - 1; i >= 0; i--)
                    {
                        var description = apiDescriptorProvider.ApiDescriptionGroups.Items[i];
                        var url = $"/swagger/{description.GroupName}/swagger.json";
                        var name = $"ScoreConnect Api {description.GroupName?.ToUpperInvariant()}";
                        c.SwaggerEndpoint(url, name);
                    }
                });
            
            // Files are served from wwwroot under the application's base directory, not the
            // content root, so they are found wherever the process is started from.
            app.UseStaticFiles(new StaticFileOptions()
            {
                FileProvider  = new  PhysicalFileProvider(System.AppContext.BaseDirectory+"/wwwroot")
            } );
            // The bundled network chip firmware (www/Update), fetched by the box it updates.
            app.UseStaticFiles(new StaticFileOptions()
            {
                FileProvider = new PhysicalFileProvider(Directory.CreateDirectory(System.AppContext.BaseDirectory + "/www").FullName),
                ServeUnknownFileTypes = true
            });
            // Routing must come before authorization and endpoints so the chosen endpoint is known
            // when those run; static files placed earlier are answered before routing.
            app.UseRouting();
            app.UseAuthorization();
            
            // WebSocket support must be enabled before the custom middleware so upgrade requests
            // reach it as WebSocket requests.
            app.UseWebSockets();
            app.UseWebSocketsMiddleware();
            app.UseEndpoints(endpoints =>
            {
                endpoints.MapMqtt("/mqtt");
                endpoints.MapControllerRoute(
                name: "default",
                pattern: "{controller=Home}/{action=Index}/{id?}"
                );                
            });
            
            // Ably is connected only when this setting is true; otherwise remote configuration and
            // package updates are never subscribed.
            if (Configuration.GetValue<bool>("UseSupportApi")) SetAblyConfiguration(osUpdaterService);
        }
        #endregion

        #region private methods
        private static void AddSwagger(IServiceCollection services)
        {
            services.AddTransient<IConfigureOptions<SwaggerGenOptions>, ConfigureSwaggerOptions>()
                .AddSwaggerGen(options =>
                {
                    options.OperationFilter<SwaggerDefaultValues>();
                    options.UseAllOfToExtendReferenceSchemas();
                });
        }

        private void SetAblyConfiguration(IOsUpdaterService osUpdaterService)
        {
            // The device id names this device's own channel and is also its presence client id and
            // presence data.
            var scoreConnectId = Configuration.GetSection("ScoreConnectId").Value;
            var zalviMexApiUrl = Configuration.GetSection("ZalviMexApi").Value;

            var ablyClient = new AblyRealtime(new ClientOptions
            {
                AuthCallback = async (tkParams) =>
                {
                    // Both limits are read from configuration on every callback, so changing them
                    // takes effect on the next token request.
                    int ablyGetTokenRetries = int.Parse(Configuration.GetSection("GetTokenRetries").Value);
                    // With GetTokenRetries 3, calls one to three each fetch and, on failure, leave
                    // the counter at 1, 2 and 3. The fourth call skips the fetch, hits the branch
                    // below, sets a pause and resets the counter. Calls made during the pause fail
                    // this time check and return empty without fetching.
                    if (_ablyGetTokenNewAttemptTime<=DateTime.UtcNow && _ablyGetTokenCounter < ablyGetTokenRetries)
                    {
                        _ablyGetTokenCounter++;
                        var token = await GetToken(scoreConnectId, zalviMexApiUrl);
                        // Only a non-empty token clears the count, so only failed fetches move
                        // toward the pause.
                        if (!string.IsNullOrEmpty(token)) _ablyGetTokenCounter = 0;
                        return token;
                    }

                    // Reached only once failed fetches equal the limit; it starts a pause of
                    // GetTokenTimeoutRetry minutes and zeroes the counter, so after the pause a
                    // full set of attempts is allowed again.
                    if (_ablyGetTokenCounter == ablyGetTokenRetries)
                    {
                        int retryAfterMins = int.Parse(Configuration.GetSection("GetTokenTimeoutRetry").Value);
                        Debug.Print($"Reached maximum Get Token attempts: {ablyGetTokenRetries}");
                        Debug.Print($"Next Retry in {retryAfterMins} minutes");
                        _ablyGetTokenNewAttemptTime = DateTime.UtcNow.AddMinutes(retryAfterMins);
                        _ablyGetTokenCounter = 0;
                    }

                    return string.Empty;
                },
                Environment = ABLY_ENVIRONMENT
            });
                 
            // The per-device channel carries three message names: configure passes the message
            // data to ParameterConfigurator, while discover and reset_configuration ignore the
            // data.
            var configureChannel = ablyClient.Channels.Get(scoreConnectId);
            configureChannel.Presence.EnterClient(scoreConnectId, scoreConnectId);
            configureChannel.Subscribe(ABLY_CONFIGURE_HEADER, (message) =>
            {
                ParameterConfigurator.SetParameters(message.Data.ToString(), false);
            });

            configureChannel.Subscribe(ABLY_DISCOVER_HEADER, (message) =>
            {
                ParameterConfigurator.Discover();
            });

            configureChannel.Subscribe(ABLY_RESETCONF_HEADER, (message) =>
            {
                ParameterConfigurator.ResetConfiguration();
            });
            
            // Every device joins this shared channel. The handler is keyed by the message name,
            // which here is the same string as the channel name, and passes the message data to
            // UpdateSinglePackage.
            var configureAllChannel = ablyClient.Channels.Get(ABLY_OSUPDATE_PACKAGE_CHANNEL);
            configureAllChannel.Presence.EnterClient(scoreConnectId, scoreConnectId);
            configureAllChannel.Subscribe(ABLY_OSUPDATE_PACKAGE_CHANNEL, (message) =>
            {
                osUpdaterService.UpdateSinglePackage(message.Data.ToString());
            });
        }

        /// <summary>
        /// Returns the token string, or an empty string on a non-success status, a missing token or
        /// any exception, so the caller can treat empty as failure.
        /// </summary>
        private async Task<string> GetToken(string Id, string url)
        {
            try
            {
                // The id is put straight into a query string of the form
                // scoreConnectToken(scoreConnectId:"id") appended to the configured URL.
                var newUrl =new Uri(url + "?query={scoreConnectToken(scoreConnectId:\"" + Id + "\")}");
                var client = new HttpClient();
                var response = await client.GetAsync(newUrl);
                string scoreConnectToken = string.Empty;
                // Only a success status is parsed; the token is read from data.scoreConnectToken
                // in the deserialized body.
                if (response.IsSuccessStatusCode)
                {
                    var responseBody = await response.Content.ReadAsStringAsync();
                    var token = JsonHelper.Deserialize(responseBody);
                   scoreConnectToken = token.data.scoreConnectToken;
                    Debug.Print("Token successfully acquired from Zalvimex API");
                }
                
                if (string.IsNullOrEmpty(scoreConnectToken))
                {
                    Debug.Print("Could not get valid token from ZalviMex API");
                }
                return scoreConnectToken;
            }
            catch (Exception ex)
            {
                Debug.Print("Could not connect to Zalvimex API: " + ex.Message);
                return string.Empty;
            }
        }
        #endregion
    }

    /// <summary>
    /// A Swashbuckle operation filter that applies version deprecation, keeps only the declared
    /// response media types, and copies descriptions, defaults and required flags from API Explorer
    /// metadata onto each parameter.
    /// </summary>
    public class SwaggerDefaultValues : IOperationFilter
    {
        public void Apply(Microsoft.OpenApi.Models.OpenApiOperation operation, OperationFilterContext context)
        {
            var apiDescription = context.ApiDescription;

            // The OR assignment keeps a deprecation already set and adds the version's own
            // deprecation on top.
            operation.Deprecated |= apiDescription.IsDeprecated();

            foreach (var responseType in context.ApiDescription.SupportedResponseTypes)
            {
                // Responses are keyed by status code text such as 200, or by the word default for
                // the default response.
                var responseKey = responseType.IsDefaultResponse ? "default" : responseType.StatusCode.ToString();
                var response = operation.Responses[responseKey];

                foreach (var contentType in response.Content.Keys)
                {
                    // A media type is kept only if at least one declared response format matches
                    // it.
                    if (responseType.ApiResponseFormats.All(x => x.MediaType != contentType))
                    {
                        response.Content.Remove(contentType);
                    }
                }
            }

            if (operation.Parameters == null)
            {
                return;
            }

            foreach (var parameter in operation.Parameters)
            {
                // Matching is by parameter name between the OpenAPI parameter and the API Explorer
                // description.
                var description = apiDescription.ParameterDescriptions.First(p => p.Name == parameter.Name);
                parameter.Description ??= description.ModelMetadata?.Description;

                // An existing schema default is never overwritten; DBNull is excluded because
                // reflection reports it for parameters that declare no default.
                if (parameter.Schema.Default == null && description.DefaultValue != null && description.DefaultValue is not System.DBNull && description.ModelMetadata is {} modelMetadata)
                {
                    // The value is serialized as its model type so the schema default has the same
                    // JSON shape as a real argument.
                    var json = System.Text.Json.JsonSerializer.Serialize(description.DefaultValue, modelMetadata.ModelType);
                    parameter.Schema.Default = OpenApiAnyFactory.CreateFromJson(json);
                }

                // The OR assignment keeps a parameter required once either source marks it so.
                parameter.Required |= description.IsRequired;
            }
        }
    }

    /// <summary>
    /// Registered as options configuration, so Swashbuckle runs it when building its options, after
    /// the version provider has found the versions.
    /// </summary>
    public class ConfigureSwaggerOptions : IConfigureOptions<SwaggerGenOptions>
    {
        private readonly IApiVersionDescriptionProvider _provider;
        private readonly IConfiguration _configuration;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigureSwaggerOptions"/> class.
        /// </summary>
        /// <param name="provider">The <see cref="IApiVersionDescriptionProvider">provider</see> used to generate Swagger documents.</param>
        public ConfigureSwaggerOptions(IApiVersionDescriptionProvider provider, IConfiguration configuration)
        {
            _provider = provider;
            _configuration = configuration;
        }

        /// <inheritdoc />
        public void Configure(SwaggerGenOptions options)
        {
            // add a swagger document for each discovered API version
            foreach (var description in _provider.ApiVersionDescriptions)
            {
                // Each document is named by the version group, the same name Configure uses in the
                // swagger.json URL, so the UI and generator stay matched.
                options.SwaggerDoc(description.GroupName, CreateInfoForApiVersion(description));
            }
        }

        private OpenApiInfo CreateInfoForApiVersion(ApiVersionDescription description)
        {
            var url = _configuration.GetValue<string>("ZalvimexWebPageUrl");
            var uppercaseGroupname = description.GroupName?.ToUpperInvariant();
            var info = new OpenApiInfo()
            {
                Title = $"Score Connect API {uppercaseGroupname}",
                Version = uppercaseGroupname,
                Description = "ScoreConnect API",
                Contact = new Microsoft.OpenApi.Models.OpenApiContact() { Name = "Zalvimex", Email = string.Empty, Url = new Uri(url) },
            };

            // A deprecated version keeps its document but gets a note appended to its description.
            if (description.IsDeprecated)
            {
                info.Description += " This API version has been deprecated.";
            }

            return info;
        }
    }
}
