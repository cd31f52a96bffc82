/*
 * Runs the rank skill of the current plane as a scene-wide singleton. Start reads the plane's
 * rank, and SetDataSkill loads that rank's values and picks typeSkill, which indexes both
 * listSkill and the cooldown images. Update counts down while the active cooldown image is shown
 * and refires the passive restore and speed skills when it ends. The public Active methods fire
 * the other skills only while that image is hidden. Enemies read destroySkill, dmgReceive and
 * hpSteal from here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillRankController : MonoBehaviour
{
	public static SkillRankController instance;

	public List<GameObject> listSkill;

	public List<Image> imgCd;

	public GameObject shieldNoDmg;

	public GameObject destroySkill;

	public float cooldown;

	public float timeAction;

	public float speedAttackAdd;

	public float currentSpeedAttack;

	public float extraGold;

	public int numberRocket;

	public float hpRestore;

	public float hpSteal;

	public int dmgReceive;

	public int typeSkill;

	private bool isActive;

	private float timeCountDown;

	public Transform posSkillRocket;

	private Vector3 rocketPos;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		// Plane numbers are 1-based, so the rank lookup uses currentPlane - 1; the Level1 override
		// is set after SetDataSkill, so its 25 replaces any dmgReceive loaded from the table.
		SetDataSkill(Constants.GetLevelRankPlane((int)Constants.currentPlane - 1));
		if (Constants.currentLevel == Constants.Level.Level1)
		{
			dmgReceive = 25;
		}
	}

	/// <summary>
	/// A rank below 1 leaves every skill off; planes 2, 3, 10 and 11 only store passive values and
	/// start no cooldown.
	/// </summary>
	public void SetDataSkill(int levelRank)
	{
		if (levelRank < 1)
		{
			return;
		}
		switch (Constants.currentPlane.Value)
		{
		case 1:
			speedAttackAdd = LoadJsonUpgrade.instance.plane1.rank[levelRank].value;
			cooldown = LoadJsonUpgrade.instance.plane1.rank[levelRank].cooldown;
			timeAction = LoadJsonUpgrade.instance.plane1.rank[levelRank].time;
			typeSkill = 1;
			StartRunSpeed();
			break;
		case 2:
			extraGold = LoadJsonUpgrade.instance.plane2.rank[levelRank].value;
			typeSkill = 2;
			break;
		case 3:
			extraGold = LoadJsonUpgrade.instance.plane3.rank[levelRank].value;
			typeSkill = 2;
			break;
		case 4:
			numberRocket = (int)LoadJsonUpgrade.instance.plane4.rank[levelRank].value;
			cooldown = LoadJsonUpgrade.instance.plane4.rank[levelRank].cooldown;
			typeSkill = 4;
			break;
		case 5:
			speedAttackAdd = LoadJsonUpgrade.instance.plane5.rank[levelRank].value;
			cooldown = LoadJsonUpgrade.instance.plane5.rank[levelRank].cooldown;
			timeAction = LoadJsonUpgrade.instance.plane5.rank[levelRank].time;
			typeSkill = 1;
			StartRunSpeed();
			break;
		case 6:
			numberRocket = (int)LoadJsonUpgrade.instance.plane6.rank[levelRank].value;
			cooldown = LoadJsonUpgrade.instance.plane6.rank[levelRank].cooldown;
			typeSkill = 4;
			break;
		case 7:
			hpRestore = LoadJsonUpgrade.instance.plane7.rank[levelRank].value;
			cooldown = LoadJsonUpgrade.instance.plane7.rank[levelRank].cooldown;
			typeSkill = 0;
			ActiveRestoreHp();
			break;
		case 8:
			cooldown = LoadJsonUpgrade.instance.plane8.rank[levelRank].cooldown;
			timeAction = LoadJsonUpgrade.instance.plane8.rank[levelRank].time;
			typeSkill = 6;
			break;
		case 9:
			cooldown = LoadJsonUpgrade.instance.plane9.rank[levelRank].cooldown;
			timeAction = LoadJsonUpgrade.instance.plane9.rank[levelRank].time;
			typeSkill = 6;
			break;
		case 10:
			hpSteal = LoadJsonUpgrade.instance.plane10.rank[levelRank].value;
			typeSkill = 3;
			break;
		case 11:
			hpSteal = LoadJsonUpgrade.instance.plane11.rank[levelRank].value;
			typeSkill = 3;
			break;
		case 12:
			dmgReceive = (int)LoadJsonUpgrade.instance.plane12.rank[levelRank].value;
			cooldown = LoadJsonUpgrade.instance.plane12.rank[levelRank].cooldown;
			timeAction = LoadJsonUpgrade.instance.plane12.rank[levelRank].time;
			typeSkill = 5;
			break;
		}
		listSkill[typeSkill].SetActive(true);
	}

	private void Update()
	{
		// fillAmount is the remaining share of the cooldown; with a cooldown of 10 it drops below
		// 0.02 once less than 0.2 s remains, which ends the cooldown.
		if (imgCd[typeSkill].gameObject.activeInHierarchy)
		{
			timeCountDown -= Time.deltaTime;
			imgCd[typeSkill].fillAmount = timeCountDown / cooldown;
			if (imgCd[typeSkill].fillAmount < 0.02f)
			{
				imgCd[typeSkill].gameObject.SetActive(false);
				switch (typeSkill)
				{
				case 0:
					ActiveRestoreHp();
					break;
				case 1:
					ActiveAttackSpeed();
					break;
				}
			}
		}
	}

	public void ActiveRestoreHp()
	{
		timeCountDown = cooldown;
		// Restores a share of max energy only when below the cap, e.g. 1000 at hpRestore 0.2 adds
		// 200, clamped to 1000; the cooldown restarts either way.
		if (MyPlaneController.instance.energy < MyPlaneController.instance.totalEnergy)
		{
			MyPlaneController.instance.energy += MyPlaneController.instance.totalEnergy * hpRestore;
			if (MyPlaneController.instance.energy >= MyPlaneController.instance.totalEnergy)
			{
				MyPlaneController.instance.energy = MyPlaneController.instance.totalEnergy;
			}
			MyPlaneController.instance.UpdateEnergy(-MyPlaneController.instance.totalEnergy * hpRestore);
		}
		imgCd[typeSkill].gameObject.SetActive(true);
	}

	public void ActiveAttackSpeed()
	{
		// Saves the current speed and raises it by a fraction, e.g. 2 at 0.5 becomes 3;
		// WaitTimeSpeed puts the saved value back after timeAction while the next cooldown already
		// runs.
		currentSpeedAttack = MyPlaneController.instance.speedAttack;
		MyPlaneController.instance.speedAttack += MyPlaneController.instance.speedAttack * speedAttackAdd;
		StartCoroutine(WaitTimeSpeed());
		StartRunSpeed();
	}

	public void StartRunSpeed()
	{
		timeCountDown = cooldown;
		imgCd[typeSkill].gameObject.SetActive(true);
	}

	private IEnumerator WaitTimeSpeed()
	{
		yield return new WaitForSeconds(timeAction);
		MyPlaneController.instance.speedAttack = currentSpeedAttack;
	}

	public void ActiveSkillDestroy()
	{
		// A shown cooldown image means the skill is still cooling, so presses during that time do
		// nothing.
		if (!imgCd[typeSkill].gameObject.activeInHierarchy)
		{
			timeCountDown = cooldown;
			destroySkill.SetActive(true);
			imgCd[typeSkill].gameObject.SetActive(true);
			StartCoroutine(WaitHideDestroy());
		}
	}

	public void ActiveRocket()
	{
		if (!imgCd[typeSkill].gameObject.activeInHierarchy)
		{
			timeCountDown = cooldown;
			// Each rocket is placed at a random point with x from -2.3 to 2.3 and y from -9 to -5,
			// via posSkillRocket.
			for (int i = 0; i < numberRocket; i++)
			{
				rocketPos.Set(Random.Range(-2.3f, 2.3f), Random.Range(-9f, -5f), 0f);
				Debug.Log("posSpawnRocket:" + rocketPos);
				posSkillRocket.position = rocketPos;
				GameObject rocket = ObjectPoolerManager.Instance.bulletSkillRocket.GetPooledObject();
				rocket.transform.position = posSkillRocket.position;
				rocket.SetActive(true);
				Debug.Log("Active");
			}
			imgCd[typeSkill].gameObject.SetActive(true);
		}
	}

	private IEnumerator WaitHideDestroy()
	{
		yield return new WaitForSeconds(timeAction);
		destroySkill.SetActive(false);
	}

	public void ActiveNoDmg()
	{
		if (!imgCd[typeSkill].gameObject.activeInHierarchy)
		{
			timeCountDown = cooldown;
			shieldNoDmg.SetActive(true);
			imgCd[typeSkill].gameObject.SetActive(true);
			StartCoroutine(WaitHideShield());
		}
	}

	private IEnumerator WaitHideShield()
	{
		yield return new WaitForSeconds(timeAction);
		shieldNoDmg.SetActive(false);
	}
}
