/*
 * Shows the level-win popup and awards stars. Start stops all sound, saves the quest details to
 * QuestController, counts the quests whose reward is a star, and starts ActiveStar. ActiveStar
 * chooses how many stars to save and reveal from that count, the number of save-me uses and the
 * stars already earned from quests. It then closes the popup and counts the active star objects
 * into the star totals.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PopupWinControl : MonoBehaviour
{
	private Animator anim;

	public GameObject[] star;

	public GameObject[] fxStar;

	private WaitForSeconds wait1;

	private WaitForSeconds wait04;

	private WaitForSeconds wait2;

	private QuestList quest;

	private int starCanReceive;

	private void Start()
	{
		wait1 = new WaitForSeconds(1f);
		wait2 = new WaitForSeconds(2f);
		wait04 = new WaitForSeconds(0.4f);
		anim = GetComponent<Animator>();
		if (SoundController.instance != null)
		{
			SoundController.instance.StopAllSound();
		}
		if (Constants.currentLevel != Constants.Level.Level1)
		{
			quest = LoadJsonQuest.instance.quest;
			if (QuestController.instance != null && LoadJsonQuest.instance != null)
			{
				// Each quest is saved under its 1-based index; starCanReceive counts the quests
				// whose reward is a star and decides which ActiveStar branch runs.
				for (int i = 0; i < quest.listQuest.Count; i++)
				{
					if (quest.listQuest[i].rewardInfo == "star")
					{
						starCanReceive++;
					}
					QuestController.instance.SaveQuest(i + 1, LoadJsonQuest.instance.quest.listQuest[i].detail);
				}
			}
			StartCoroutine(ActiveStar(Constants.countSaveMe));
		}
		else
		{
			starCanReceive = 0;
			// Level1 saves only the first quest and passes 0 save-me uses, so it always shows
			// three stars.
			QuestController.instance.SaveQuest(1, LoadJsonQuest.instance.quest.listQuest[0].detail);
			StartCoroutine(ActiveStar(0));
		}
	}

	private IEnumerator ActiveStar(int countSaveMe)
	{
		// With no star quests, the stars shown are three minus the save-me uses, with a minimum of
		// one: 0 uses gives 3, 1 gives 2, and 2 or more gives 1.
		if (starCanReceive == 0)
		{
			if (countSaveMe >= 2)
			{
				yield return wait1;
				star[0].SetActive(true);
				fxStar[0].SetActive(true);
				Constants.SaveLevelComplete(1);
			}
			else if (countSaveMe == 1)
			{
				yield return wait1;
				star[0].SetActive(true);
				fxStar[0].SetActive(true);
				yield return wait04;
				star[1].SetActive(true);
				fxStar[1].SetActive(true);
				Constants.SaveLevelComplete(2);
			}
			else if (countSaveMe == 0)
			{
				yield return wait1;
				star[0].SetActive(true);
				fxStar[0].SetActive(true);
				yield return wait04;
				star[1].SetActive(true);
				fxStar[1].SetActive(true);
				yield return wait04;
				star[2].SetActive(true);
				fxStar[2].SetActive(true);
				Constants.SaveLevelComplete(3);
			}
		}
		// With one star quest, the base is 1 star for two or more save-me uses and 2 otherwise,
		// plus starReceived; e.g. 0 uses and starReceived 1 saves and shows 3.
		if (starCanReceive == 1)
		{
			if (countSaveMe >= 2)
			{
				Constants.SaveLevelComplete(1 + QuestController.instance.starReceived);
				if (QuestController.instance.starReceived == 0)
				{
					yield return wait1;
					star[0].SetActive(true);
					fxStar[0].SetActive(true);
				}
				else
				{
					yield return wait1;
					star[0].SetActive(true);
					fxStar[0].SetActive(true);
					yield return wait04;
					star[1].SetActive(true);
					fxStar[1].SetActive(true);
				}
			}
			else if (countSaveMe <= 1)
			{
				Constants.SaveLevelComplete(2 + QuestController.instance.starReceived);
				if (QuestController.instance.starReceived == 0)
				{
					yield return wait1;
					star[0].SetActive(true);
					fxStar[0].SetActive(true);
					yield return wait04;
					star[1].SetActive(true);
					fxStar[1].SetActive(true);
				}
				else
				{
					yield return wait1;
					star[0].SetActive(true);
					fxStar[0].SetActive(true);
					yield return wait04;
					star[1].SetActive(true);
					fxStar[1].SetActive(true);
					yield return wait04;
					star[2].SetActive(true);
					fxStar[2].SetActive(true);
				}
			}
		}
		// With two star quests, the stars come only from quests: 1 + starReceived, shown for
		// starReceived 0, 1 or 2.
		if (starCanReceive == 2)
		{
			Constants.SaveLevelComplete(1 + QuestController.instance.starReceived);
			if (QuestController.instance.starReceived == 0)
			{
				yield return wait1;
				star[0].SetActive(true);
				fxStar[0].SetActive(true);
			}
			else if (QuestController.instance.starReceived == 1)
			{
				yield return wait1;
				star[0].SetActive(true);
				fxStar[0].SetActive(true);
				yield return wait04;
				star[1].SetActive(true);
				fxStar[1].SetActive(true);
			}
			else if (QuestController.instance.starReceived == 2)
			{
				yield return wait1;
				star[0].SetActive(true);
				fxStar[0].SetActive(true);
				yield return wait04;
				star[1].SetActive(true);
				fxStar[1].SetActive(true);
				yield return wait04;
				star[2].SetActive(true);
				fxStar[2].SetActive(true);
			}
		}
		// countStar4Level is reset and then both counters are raised once per visible star, so
		// countStar keeps a running total while the per-level count holds only this result.
		yield return wait2;
		anim.Play("PopupWinClose");
		Constants.countStar4Level.Value = 0;
		for (int i = 0; i < 3; i++)
		{
			if (star[i].activeInHierarchy)
			{
				Constants.countStar.Value++;
				Constants.countStar4Level.Value++;
			}
		}
	}
}
