// Stand-in for LitJson's JsonData and JsonMapper, handing on to Newtonsoft.Json.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public class JsonData
    {
        readonly JToken token;
        public JsonData(JToken token) { this.token = token; }

        public JsonData this[string key]
        {
            get
            {
                var t = (token as JObject)?[key];
                // A missing key gives null here; LitJson's own indexer throws
                // KeyNotFoundException.
                return t == null || t.Type == JTokenType.Null ? null : new JsonData(t);
            }
            set => ((JObject)token)[key] = value?.token;
        }

        public string ToJson() => token.ToString(Formatting.None);
        public override string ToString() => token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
        public static implicit operator JsonData(string value) => new JsonData(new JValue(value));
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json) => new JsonData(JToken.Parse(json));
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);
    }
}
