/// <summary>
/// Payload for the native result. Please note that the object passed to callback is not this. The payload give a description on what will be sent to
/// native library for the result callback.
/// </summary>
[System.Serializable]
public class UniWebViewNativeResultPayload {
    /// <summary>
    /// Field names are the serialized keys, so renaming any field changes the payload shape.
    /// </summary>
    public string identifier;
    public string resultCode;
    public string data;
}
