// Stand-in for JsonFx's JsonWriter: hands on to System.Text.Json.
namespace JsonFx.Json
{
    public static class JsonWriter
    {
        public static string Serialize(object value) => System.Text.Json.JsonSerializer.Serialize(value);
    }
}
