using Newtonsoft.Json;

namespace ScoreConnectIII
{
    /// <summary>
    /// The cloud channel's configure, discover and reset requests.
    /// </summary>
    public static class ParameterConfigurator
    {
        /// <summary>
        /// Applies the message's fields (names as in settings.json) to the current slot's parms.
        /// Unless keepConfiguration is set, the slot is configured again from them; the workers
        /// restart on the new parms.
        /// </summary>
        public static void SetParameters(string parameters, bool keepConfiguration)
        {
            var parms = ConfigData.settings.parms[ConfigData.settings.slot];
            JsonConvert.PopulateObject(parameters, parms);
            if (!keepConfiguration)
                parms.init_needed = true;
            Util.Debug.Print("Bot Configuration", "Parameters set from the cloud: " + parameters);
            SaveAndRestart();
        }

        public static void Discover() => BOTDiscovery.DiscoverDevices();

        /// <summary>
        /// Every slot back to its factory values.
        /// </summary>
        public static void ResetConfiguration()
        {
            for (var slot = 0; slot < ConfigData.settings.parms.Count; slot++)
                ConfigData.DefaultSlotConfig(slot);
            Util.Debug.Print("Bot Configuration", "Configuration reset from the cloud");
            SaveAndRestart();
        }

        private static void SaveAndRestart()
        {
            ConfigData.WriteSettings();
            ConfigData.ParmsChanged.Release();
        }
    }
}
