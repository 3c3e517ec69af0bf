/*
 * Parses JSON with Newtonsoft's JToken.Parse, which throws on malformed input, and converts the
 * tree recursively into plain lists, dictionaries and primitive values.
 */
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BelviNia.Tools.TJMiniJSON
{
    public static class Json
    {
        /// <summary>
        /// JSON 转为 List&lt;object&gt;、Dictionary&lt;string, object&gt;、string、long、double、bool 或 null
        /// </summary>
        public static object Deserialize(string json)
        {
            return ToObject(JToken.Parse(json));
        }

        private static object ToObject(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Array:
                    return token.Select(ToObject).ToList();
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToObject(p.Value));
                default:
                    // Any other token is a JValue, whose Value holds the primitive: for example, 3
                    // becomes a long, 3.5 a double and JSON null becomes null.
                    return ((JValue)token).Value;
            }
        }
    }
}
