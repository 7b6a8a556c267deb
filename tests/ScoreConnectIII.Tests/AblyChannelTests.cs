/*
 * Starts the web host in this process, then checks two things: a configure message on the
 * scoreconnect-local channel sets slot 0 and is saved to settings.json, and reset_configuration
 * returns the slot to its defaults.
 */
using IO.Ably;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace ScoreConnectIII.Tests
{
    public class AblyChannelTests
    {
        [Fact]
        public async Task CloudChannelConfiguresAndResetsTheSlot()
        {
            // On Unix, Path.GetTempPath follows TMPDIR, so the settings file read later is under
            // this fresh folder.
            Environment.SetEnvironmentVariable("TMPDIR", Directory.CreateTempSubdirectory("scoreconnect-ably").FullName);
            ConfigData.CancelToken ??= new CancellationTokenSource();
            ConfigData.ReadSettings(1, ConfigData.HardWareOptions.ScoreConnectIII.ToString());
            using var host = Host.CreateDefaultBuilder()
                .ConfigureWebHostDefaults(web => web.UseStartup<Startup>().UseUrls($"http://127.0.0.1:{ProgramProcess.FreePort()}"))
                .Build();
            await host.StartAsync();

            // Deliver runs the channel's subscribed handlers before it returns, which is why the
            // asserts follow with no wait.
            AblyRealtime.Deliver("scoreconnect-local", "configure", "{\"home_teamname\":\"Eagles\",\"botnumber\":7}");

            // This slot object is asserted again after the reset, so the test expects the reset to
            // change it in place.
            var parms = ConfigData.settings.parms[0];
            Assert.Equal(("Eagles", 7, true), (parms.home_teamname, parms.botnumber, parms.init_needed));
            Assert.Contains("\"Eagles\"", File.ReadAllText(Path.Combine(Path.GetTempPath(), "scoreconnectiii", "settings.json")));

            AblyRealtime.Deliver("scoreconnect-local", "reset_configuration", "");

            Assert.Equal(("Home", 0, false), (parms.home_teamname, parms.botnumber, parms.init_needed));
            await host.StopAsync();
        }
    }
}
