// Stand-in for the in-app ad service (not the real one): it serves the ads that the scene gives it, and null before that.
using System.Collections.Generic;
using UnityEngine;

public class IAS_Manager {
    public static IAS_Manager Instance = new IAS_Manager();
    readonly Dictionary<int, (Texture texture, string url)> ads = new Dictionary<int, (Texture, string)>();

    public void SetAd(int id, Texture texture, string url) => ads[id] = (texture, url);
    public Texture GetAdTexture(int id, bool square) => ads.TryGetValue(id, out var ad) ? ad.texture : null;
    public string GetAdURL(int id, bool square) => ads.TryGetValue(id, out var ad) ? ad.url : null;
}
