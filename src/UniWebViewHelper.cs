using UnityEngine;
using System.IO;

/// <summary>
/// A helper class for UniWebView to do common job like path handling.
/// 
/// For mobile platforms, it is always better to use names without parent path markers ( "/../" ) in the path. 
/// So please consider using methods provided in this class to handle your local *streamingAssets* and *persistentData* path.
/// </summary>
public class UniWebViewHelper {

    /// <summary>
    /// Get a correct URL for the file name specified in the Android *streamingAssets* directory.
    /// 
    /// This method is to simplify the directory handling for local resources. Assume that the file name is under the correct streaming assets directory you have set before, 
    /// you can just pass in the file's name or relative path to streaming assets. 
    /// 
    /// For Android, this method will return a correct cantenated url for the file under *streamingAssets*. You can simply use the url returned with *UniWebView.Load*.
    /// </summary>
    /// <returns>The URL for the file with name specified in its *streaming assets* directory.</returns>
    /// <param name="path">The file path or file name. You should pass in the relative path to *streaming assets* directory like *Sub/picture.jpg*.</param>
    public static string StreamingAssetURLForPath(string path) {
        return Path.Combine("file:///android_asset/", path);
    }

    /// <summary>
    /// Get a correct URL for the file name specified in the *persistentData* directory. 
    /// 
    /// This method is to simplify the directory handling for local resources. Assume that the file name is under the correct persisent data directory you have set before, 
    /// you can just pass in the file's name or relative path to persistent data. 
    /// 
    /// For Android, this method will return a correct cantenated url for the file under *persistentData*. You can simply use the url returned with *UniWebView.Load*.
    /// </summary>
    /// <returns>The URL for the file with name specified in its *persistent data* directory.</returns>
    /// <param name="path">The file path or file name. You should pass in the relative path to *persistent data* directory like *Sub/picture.jpg*.</param>
    public static string PersistentDataURLForPath(string path) {
        return Path.Combine("file://"+Application.persistentDataPath, path);
    }
}
