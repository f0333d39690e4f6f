/*
 * Loads a picture from a url into a UI Image by a coroutine on a lasting object of its own. An
 * empty url, a failed load or an Image gone meanwhile leaves the Image as it was.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AsyncImageDownload : MonoBehaviour
{
    private static AsyncImageDownload instance;

    public static AsyncImageDownload Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("AsyncImageDownload");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<AsyncImageDownload>();
            }
            return instance;
        }
    }

    public void SetAsyncImage(string url, Image image)
    {
        if (string.IsNullOrEmpty(url))
            return;
        StartCoroutine(DownloadImage(url, image));
    }

    IEnumerator DownloadImage(string url, Image image)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error) && www.texture != null && image != null)
        {
            Texture2D tex = www.texture;
            image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
        www.Dispose();
    }
}
