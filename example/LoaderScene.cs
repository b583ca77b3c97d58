using UnityEngine;
using UnityEngine.UI;

/// <summary>The first scene: a notice that blinks while LoadGame downloads the Main scene.</summary>
public static class LoaderScene
{
    public static LoadGame Build()
    {
        GameObject root = new GameObject("Loader");
        root.SetActive(false);
        GameObject notice = new GameObject("Notice");
        notice.transform.parent = root.transform;
        Text noticeText = notice.AddComponent<Text>();
        noticeText.text = "Loading...";
        LoadGame loader = root.AddComponent<LoadGame>();
        loader.noticeText = noticeText;
        loader.flash = notice.AddComponent<FlashText>();
        root.SetActive(true);
        return loader;
    }
}
