// Stand-in for the GIF player and plane aspect fixer that TuiaAdsController uses: the GIF is loaded
// through WWW and only its size is read.
using System.Collections;
using UnityEngine;

public class UniGifTexture : MonoBehaviour
{
    public int width;
    public int height;

    public void Stop()
    {
    }

    public IEnumerator SetGifFromUrlCoroutine(string url, bool autoPlay)
    {
        WWW www = new WWW(url);
        yield return www;
        Texture2D texture = www.texture;
        if (texture == null)
        {
            Debug.LogError("UniGifTexture: " + (www.error ?? "not a GIF") + " " + url);
            yield break;
        }
        width = texture.width;
        height = texture.height;
    }
}

public class FixPlaneAspectRatio : MonoBehaviour
{
    // A plane lies in x and z: z is scaled to width:height.
    public void FixAspectRatio(int width, int height)
    {
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(scale.x, scale.y, scale.x * height / width);
    }
}
