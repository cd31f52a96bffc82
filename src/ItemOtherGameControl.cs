/*
 * Drives one row of the other-games list. It expects an Image as child 0 and a Text as child 1,
 * shows the default sprite at once, then replaces it with the avatar downloaded in a coroutine.
 * Clicking opens the game's link.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ItemOtherGameControl : MonoBehaviour {
	public OtherGameModel data{ get; set; }
	public Sprite avdefault;

	public void onclick(){
		Application.OpenURL (data.link);
	}

	public void initui(){
		Image m_icon = transform.GetChild (0).GetComponent<Image>();
		Text m_title = transform.GetChild (1).GetComponent<Text>();
		m_title.text = data.name;
		m_icon.sprite = avdefault;
		DownloadImage (m_icon, data.avatar);
	}

	public void DownloadImage(Image img, string url){
		StartCoroutine(coDownloadImage(img, url));
	}

	private IEnumerator coDownloadImage(Image img,string imageUrl)
	{
		WWW www = new WWW (imageUrl);
		yield return www;

		Texture2D texture = www.texture;
		// The sprite covers the whole texture, with its pivot at the bottom-left corner.
		img.sprite = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height), new Vector2(0,0));
		www.Dispose();
	}
}
