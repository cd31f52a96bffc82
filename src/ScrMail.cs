/*
 * Lays out the other-games list horizontally from FIRhelper's cached list. Existing child rows are
 * reused, missing ones are instantiated from the prefab, and extra ones are destroyed. Each model
 * keeps a reference to its row, so updateList can refresh the rows in place.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScrMail : MonoBehaviour {
	public static ScrMail Instance{ get; set; }
	public List<OtherGameModel> listOther {get ;set;}
	public RectTransform prefabItem;
	public RectTransform container;
	public RectTransform panel;
	private float posXcurr = 0;
	private float wItem = 120;
	private float wWindow = -1;

	void Awake ()
	{
		// Each new instance replaces the static reference, so the last one to wake wins.
		Instance = this;
	}

	void Start () {
		// The panel is hidden when there is nothing to promote, but rows are still built.
		panel.gameObject.SetActive(FIRhelper.Instance.listOtherGame.Count > 0);
		initWithData (FIRhelper.Instance.listOtherGame);
	}

	public void initWithData(List<OtherGameModel> list){
		listOther = list;
		posXcurr = 0;
		// Centres short lists. Each item is 120 wide and the start is 210 minus half the total
		// width; for 2 items the start is 90, giving rows at x 90 and 210.
		if (list.Count <= 3) {
			posXcurr = 210f - list.Count * wItem / 2;
		}
		for(int i = 0; i < list.Count; i ++){
			addItem (list [i], (i + 1));
		}
		// Destroys rows left over from a longer previous list.
		for(int i = list.Count; i < container.childCount; i ++){
			Destroy (container.GetChild(i).gameObject);
		}
	}

	private void addItem(OtherGameModel game,int idx){
		RectTransform item;
		if (idx - 1 < container.childCount) {
			item = container.GetChild (idx - 1).GetComponent<RectTransform>();
		} else {
			item = Instantiate(prefabItem, new Vector3(0, 0, 0), Quaternion.identity);
			item.transform.parent = container.transform;
			item.transform.localScale = new Vector3 (1, 1, 1);
		}
		game.uiItem = item;
		item.GetComponent<ItemOtherGameControl>().data = game;
		// The window width is measured once, on the first row added, from the world corners of the
		// container's parent after forcing a canvas update. The short-list start is recomputed
		// with the same formula.
		if (wWindow == -1) {
			Canvas.ForceUpdateCanvases();
			RectTransform rtrans = container.parent.GetComponent<RectTransform>();;
			Vector3[] vecs = new Vector3[4];
			rtrans.GetWorldCorners(vecs);
			wWindow = Mathf.Abs(vecs[2].x - vecs[0].x);
			if (listOther.Count <= 3) {
				posXcurr = 210f - listOther.Count * wItem / 2;
			}
			Debug.Log (wWindow.ToString());
		}
		item.sizeDelta = new Vector2(wItem, 0);
		item.anchoredPosition = new Vector2(posXcurr, 0);
		posXcurr += wItem;
		// The container grows to the end of the last row, but never narrower than the window, so
		// scrolling only starts once rows overflow.
		if (posXcurr > wWindow) {
			container.sizeDelta = new Vector2 (posXcurr, 0);
		} else {
			container.sizeDelta = new Vector2 (wWindow, 0);
		}
		item.GetComponent<ItemOtherGameControl>().initui();
	}

	private void updateItem(OtherGameModel game){
		RectTransform itemdata = game.uiItem;
		itemdata.GetComponent<ItemOtherGameControl>().initui();
	}

	/// <summary>
	/// Re-runs initui on every row, which downloads each icon again; it does nothing before
	/// initWithData has set the list.
	/// </summary>
	public void updateList(){
		if (listOther == null) {
			return;
		}
		for (int i = 0; i < listOther.Count; i++) {
			updateItem (listOther [i]);
		}
	}

} // Class: ScrMail
