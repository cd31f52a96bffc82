/*
 * One other-game entry parsed from "name,link,avatar" text, plus the UI row linked to it.
 */
using UnityEngine;

public class OtherGameModel {
	public string name;
	public string avatar;
	public string link;
	public int value;
	public RectTransform uiItem;
}
