using Newtonsoft.Json;

namespace ScoreConnectIII
{
    public static class JsonHelper
    {
        /// <summary>
        /// Any JSON text as a dynamic object, read by member names (token.data.scoreConnectToken).
        /// </summary>
        public static dynamic Deserialize(string json) => JsonConvert.DeserializeObject<dynamic>(json);
    }
}
