/*
 * Downloads an asset bundle through the WWW cache, loads all of its assets and then switches to
 * the Main scene. On error it shows the message in noticeText and stops there; both paths clear
 * flash.waiting. Update logs the download progress every two seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadGame : MonoBehaviour {

    public Text noticeText;
    public FlashText flash;

    int versionNumber;
    WWW w;
    float t;

    IEnumerator Start()
    {
        t = 2f;
        versionNumber = 10;

        // One version number selects both the bundle file name and the cache version, so raising
        // it makes the cache fetch the new file instead of reusing the stored copy.
        WWW download = WWW.LoadFromCacheOrDownload ("https://downloads.example/scenes/8mwSceneAndroid_" + versionNumber + ".unity3d", versionNumber);
        Debug.Log ("Downloading Scene");

        w = download;
        yield return download;
        if (download.error != null) {
            Debug.LogError(download.error);
            noticeText.text = download.error;
            flash.waiting = false;
            download.Dispose();
            yield break;
        }
        AssetBundle bundle = download.assetBundle;
        Debug.Log(bundle.LoadAll().Length);
        bundle.LoadAll ();
        download.Dispose();
        flash.waiting = false;
        Application.LoadLevel("Main");
    }

    void Update ()
    {
        t -= Time.deltaTime;
        if (t <= 0) {
            Debug.Log (w.progress);
            t = 2f;
        }
    }
    
}
