/*
 * Shows a dialog for one remote event notice. The static show returns false when no instance
 * exists, so callers can retry later. The link is kept so that moreDetail can open it and close
 * the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
public class MyEventControl : MonoBehaviour {
	public static MyEventControl Instance;
	public Text txttitle;
	public Text txtmessage;
	private string link;
	public GameObject dia;

	private void Awake()
	{
		// The first instance wins; later ones do not replace it.
		if(Instance == null)
		{
			Instance = this;
		}
	}
	public static bool show(EventModel m){
		if (Instance != null) {
			Instance._show (m);
			return true;
		}
		return false;
	}

	private void _show(EventModel m){
		dia.SetActive (true);
		txttitle.text = m.title;
		txtmessage.text = m.content;
		Debug.Log (m.title);
		Debug.Log (m.content);
		// Resizes the text's parent to the text's preferred height plus 10 units, with a width
		// delta of 0, so long messages fit.
		float h = txtmessage.preferredHeight;
		txtmessage.transform.parent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, h + 10);
		link = m.link;
	}

	public void closeDia(){
		dia.SetActive (false);
	}

	public void moreDetail(){
		Application.OpenURL (link);
		dia.SetActive (false);
	}
}
