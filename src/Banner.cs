/*
 * Shows an ad banner image once IAS_Manager has its texture. LoadTexture is tried in Start and
 * then each frame until it succeeds. On success it adds one Image showing the texture and keeps
 * the ad URL for OpenUrl.
 */
using UnityEngine;

public class Banner : MonoBehaviour {

    private string url;
    private bool textureSet;
    private UnityEngine.UI.Image bg;
    public int bannerID = 1;
    // Use this for initialization
    void Start()
    {
        LoadTexture();
    }

    // Update is called once per frame
    void Update()
    {
        if (textureSet == false)
        {
            LoadTexture();
        }
    }

    private void LoadTexture() {
        if (IAS_Manager.Instance.GetAdTexture(bannerID, false) != null)
        {
            Texture2D tex = (Texture2D)IAS_Manager.Instance.GetAdTexture(bannerID, false);
            url = IAS_Manager.Instance.GetAdURL(bannerID, false);

            Sprite sprite = new Sprite();
            // Only ids 1 and 2 get a sprite cut from the texture, with each crop starting at its
            // bottom-left corner.
            if (bannerID == 2) {
                sprite = Sprite.Create(tex, new Rect(0, 0, 300, 480), Vector2.zero);
            }
            else if (bannerID == 1) {
                sprite = Sprite.Create(tex, new Rect(0, 0, 450,450), Vector2.zero);
            }
            bg = gameObject.AddComponent<UnityEngine.UI.Image>();
            bg.sprite = sprite;
            // Stops Update from retrying, so the Image component is added just once.
            textureSet = true;
        }
    }

    public void OpenUrl() {
        if (!string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }
    }
}
