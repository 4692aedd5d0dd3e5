using Newtonsoft.Json;

/// <summary>
/// Extension methods for all TRAXpac!
/// </summary>
public static class ExtensionMethods
{
    /// <summary>
    /// Copies an instance of a class via serialization so instance data isn't copied
    /// Basically does a DEEP copy of an object
    /// </summary>
    /// <typeparam name="T">Any class</typeparam>
    /// <param name="a">Some class</param>
    public static T DeepClone<T>(this T a)
    {
        // Round-trips through JSON, so only members Json.NET serializes are copied, into new
        // nested instances.
        string json = JsonConvert.SerializeObject(a);
        return JsonConvert.DeserializeObject<T>(json);
    }
}
