/*
 * Declares callback signatures that write an object out through a JsonWriter.
 */
namespace LitJson
{
    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
}
