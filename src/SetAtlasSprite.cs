/*
 * Loads every sprite under Resources/Sprites/atlasName and picks the one whose name exactly equals
 * spriteName. It puts that sprite on the object's Image and returns whether a sprite was set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetAtlasSprite{

    /// <summary>
    /// スプライト画像を設定する
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="atlasName">Atlas name.</param>
    /// <param name="spriteName">Sprite name.</param>
	/// <param name="isNativeSize">if set to <c>true</c> is set to NativeSize.</param>
	public static bool SetSprite(GameObject obj, string atlasName, string spriteName, bool isNativeSize = false)
    {
		if(0 == Resources.LoadAll<Sprite>("Sprites/" + atlasName).Length)
        {
            Debug.LogError("Atlas nothig:" + atlasName);
            return false;
        }
        // The atlas is loaded again here for the actual search.
        var sprites = Resources.LoadAll<Sprite>("Sprites/" + atlasName);
        var found = System.Array.Find<Sprite>(sprites, sprite => sprite.name.Equals(spriteName));
        if(null == found)
        {
            // For atlases whose name contains "ItemAtlas1", a missing sprite fails silently but
            // still returns false.
            if(!atlasName.Contains("ItemAtlas1"))
            {
                Debug.LogError("Sprite nothig:" + spriteName + " Atlas:" + atlasName);
            }
            return false;
        }

        if(isNativeSize)
        {
            // The size comes from the sprite's rect, e.g. a 64×32 sprite gives sizeDelta (64, 32).
            obj.GetComponent<RectTransform>().sizeDelta = new Vector2(found.rect.width, found.rect.height);
			obj.GetComponent<Image>().sprite = found;
        }
		// The sprite is assigned here in both cases, so the native-size branch only adds the
		// resize.
		obj.GetComponent<Image>().sprite = found;
        return true;
    }
}
