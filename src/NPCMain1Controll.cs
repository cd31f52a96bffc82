/*
 * Runs one mini-boss of two kinds. SetInfo loads its stats from the LoadJson lists at index 10 or
 * 11, scales health by difficulty, and switches the object on, which fires OnEnable to start the
 * entry move and the delayed StartFire. Update moves the boss and keeps its claimed bullet-pattern
 * slot at posFire, and it handles pause, end-of-game stops and death rewards. Trigger callbacks
 * and the dark buster coroutine lower heath. The shared onStayDmg flag lets only one timed damage
 * source tick at a time, and OnDisable frees the slot and stops every coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCMain1Controll : MonoBehaviour
{
	private int totalHealth;

	private int heath;

	private int atk;

	private int def;

	private int eng;

	private int score;

	private int gold;

	private bool isFire;

	private bool isRestart;

	private bool isActive;

	private float fireRate;

	private float time;

	private Transform cam;

	private CircleCollider2D collider2D;

	private bool firstMove;

	private bool secondMove;

	private bool isMove;

	public SubBossType type;

	private Vector3 tempPos;

	private Vector3 newPosMove;

	private WaitForSeconds waitToFire;

	public GameObject hpBar;

	public Transform hpTrans;

	private bool onStayDmg;

	private bool isEnableCollis;

	/// <summary>
	/// Zero keeps the descent-and-wander movement; any other value makes SetInfo send the object
	/// along an iTween path and schedule HideEnemy.
	/// </summary>
	public int typeMove;

	public float speed;

	public string pathName;

	public float timeDelay;

	public float timeRun;

	public Vector3 pos;

	private Vector3 scaleHpBar;

	private Vector3 textPos;

	private Vector3 posMoveFirst;

	private Vector3 posMoveSecond;

	private SpriteRenderer spriteRenderer;

	private Color colorTakeDmg;

	private Color colorCurrent;

	private WaitForSeconds waitStayDmg;

	private WaitForSeconds waitMove;

	private WaitForSeconds waitRestartShot;

	private bool isExplose;

	public Transform posFire;

	/// <summary>
	/// Index into UbhShowcaseCtrl's shot list claimed by StartFire; 0 means no slot is held, so
	/// slot 0 is never claimed.
	/// </summary>
	private int shotSlot;

	private float indexHard;

	private float waitHideEnemy;

	public NPCMain1Controll()
	{
		fireRate = 0.07f;
		typeMove = 0;
		speed = 0f;
	}

	/// <summary>
	/// Caches reused waits: 0.15 s for the damage flash and stay-damage tick, 3 s per wander leg
	/// and hide margin, 2 s refire lock, 5 s before the first shot.
	/// </summary>
	private void Awake()
	{
		waitStayDmg = new WaitForSeconds(0.15f);
		waitMove = new WaitForSeconds(3f);
		waitRestartShot = new WaitForSeconds(2f);
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		collider2D = GetComponent<CircleCollider2D>();
		cam = Camera.main.transform;
		tempPos = Vector3.zero;
		waitToFire = new WaitForSeconds(5f);
		posMoveFirst.Set(0f, 0.1f, 0f);
		posMoveSecond.Set(0f, 0.03f, 0f);
		colorTakeDmg = new Color(1f, 0.5f, 0f, 0.9f);
		colorCurrent = new Color(255f, 255f, 255f, 1f);
	}

	/// <summary>
	/// Position is set before SetActive(true), so OnEnable's upward tween starts from newPos;
	/// firstMove and secondMove reset here to rerun the rise-and-fall entry used when no
	/// WaveManager exists.
	/// </summary>
	public void SetInfo(SubBossType type, Vector3 newPos)
	{
		// Every call adds one to the mini-boss count; a kill in Update or the hide in HideEnemy takes
		// it away.
		Constants.countMiniBoss++;
		switch (type)
		{
		case SubBossType.SubBoss1:
			heath = (int)(LoadJson.instance.healthList[10] * GamePlayEventListener.instance.indexHard);
			score = LoadJson.instance.scoreList[10];
			atk = LoadJson.instance.attackList[10];
			def = LoadJson.instance.defendList[10];
			this.type = SubBossType.SubBoss1;
			// Integer Random.Range excludes the upper bound: 10 to 19 coins here, 15 to 24 for
			// SubBoss2.
			gold = UnityEngine.Random.Range(10, 20);
			break;
		case SubBossType.SubBoss2:
			heath = (int)(LoadJson.instance.healthList[11] * GamePlayEventListener.instance.indexHard);
			score = LoadJson.instance.scoreList[11];
			atk = LoadJson.instance.attackList[11];
			def = LoadJson.instance.defendList[11];
			gold = UnityEngine.Random.Range(15, 25);
			this.type = SubBossType.SubBoss2;
			break;
		}
		// totalHealth fixes the full-bar value and the half-health threshold, e.g. healthList 800
		// at indexHard 1.5 gives 1200.
		totalHealth = heath;
		isFire = false;
		isActive = false;
		firstMove = true;
		secondMove = false;
		transform.position = newPos;
		gameObject.SetActive(true);
		if (typeMove != 0)
		{
			iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(pathName), "time", timeRun, "delay", timeDelay, "orienttopath", true, "looktime", 0.1f, "easetype", iTween.EaseType.linear));
			StartCoroutine(HideEnemy());
		}
	}

	/// <summary>
	/// Same stat setup but the position is left as is; path, run time and delay are stored only
	/// when typeMove is nonzero.
	/// </summary>
	public void SetInfo(SubBossType type, string path, float timeRun, float timeDelay)
	{
		Constants.countMiniBoss++;
		switch (type)
		{
		case SubBossType.SubBoss1:
			heath = (int)(LoadJson.instance.healthList[10] * GamePlayEventListener.instance.indexHard);
			score = LoadJson.instance.scoreList[10];
			atk = LoadJson.instance.attackList[10];
			def = LoadJson.instance.defendList[10];
			this.type = SubBossType.SubBoss1;
			gold = UnityEngine.Random.Range(10, 20);
			break;
		case SubBossType.SubBoss2:
			heath = (int)(LoadJson.instance.healthList[11] * GamePlayEventListener.instance.indexHard);
			score = LoadJson.instance.scoreList[11];
			atk = LoadJson.instance.attackList[11];
			def = LoadJson.instance.defendList[11];
			gold = UnityEngine.Random.Range(15, 25);
			this.type = SubBossType.SubBoss2;
			break;
		}
		totalHealth = heath;
		isFire = false;
		isActive = false;
		gameObject.SetActive(true);
		if (typeMove != 0)
		{
			pathName = path;
			this.timeRun = timeRun;
			this.timeDelay = timeDelay;
			iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(pathName), "time", timeRun, "delay", timeDelay, "axis", "z", "orienttopath", true, "looktime", 0.1f, "easetype", iTween.EaseType.linear));
			StartCoroutine(HideEnemy());
		}
	}

	/// <summary>
	/// Runs when SetActive(true) turns the object on; with WaveControl present it tweens 12 units
	/// up over 1.5 s, otherwise it arms the first wander move at once.
	/// </summary>
	private void OnEnable()
	{
		if (WaveManager.instance != null)
		{
			WaveManager.instance.countEnemy++;
		}
		hpBar.gameObject.SetActive(false);
		spriteRenderer.color = colorCurrent;
		isExplose = false;
		onStayDmg = false;
		if (WaveControl.instance != null)
		{
			tempPos.Set(transform.position.x, transform.position.y + 12f, 0f);
			LeanTween.move(gameObject, tempPos, 1.5f);
		}
		else
		{
			isMove = true;
		}
		StartCoroutine(StartFire());
	}

	/// <summary>
	/// Hides a path follower after delay plus run time plus 3 s, e.g. 2 + 8 + 3 = 13 s; a kill
	/// first disables the object, and OnDisable's StopAllCoroutines cancels this so the count drops
	/// only once.
	/// </summary>
	private IEnumerator HideEnemy()
	{
		waitHideEnemy = timeDelay + timeRun;
		yield return new WaitForSeconds(waitHideEnemy);
		yield return waitMove;
		Constants.countMiniBoss--;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Waits 5 s after enabling before claiming a slot; isFire records whether a pattern runs so
	/// pause and end of game can stop it.
	/// </summary>
	private IEnumerator StartFire()
	{
		yield return waitToFire;
		switch (type)
		{
		case SubBossType.SubBoss1:
		{
			// This takes the first free shot slot from 17 down to 14 (19 to 16 for SubBoss2). If
			// all are busy, shotSlot stays 0, no shot starts and isFire stays false.
			for (int j = 17; j > 13; j--)
			{
				if (!UbhShowcaseCtrl.instance._GoShotCtrlList[j].activeInHierarchy)
				{
					UbhShowcaseCtrl.instance.ShotUbh(j);
					shotSlot = j;
					break;
				}
			}
			break;
		}
		case SubBossType.SubBoss2:
		{
			for (int i = 19; i > 15; i--)
			{
				if (!UbhShowcaseCtrl.instance._GoShotCtrlList[i].activeInHierarchy)
				{
					UbhShowcaseCtrl.instance.ShotUbh(i);
					shotSlot = i;
					break;
				}
			}
			break;
		}
		}
		isFire = shotSlot != 0;
	}

	private void OnDisable()
	{
		if (WaveManager.instance != null)
		{
			WaveManager.instance.countEnemy--;
		}
		// This stops whichever slot was taken, if any. shotSlot is reset so Update stops moving
		// that slot to posFire.
		if (shotSlot != 0)
		{
			UbhShowcaseCtrl.instance.StopUbhShot(shotSlot);
		}
		shotSlot = 0;
		// Also cancels HideEnemy, WaitMove and the damage coroutines, so an object enabled again
		// starts with none of them running.
		StopAllCoroutines();
	}

	/// <summary>
	/// Deals dmgReceive every 0.5 s while destroySkill stays active, re-reading the value each
	/// round, but only below y = 4; when the skill ends it clears onStayDmg, so trigger-stay damage
	/// can tick again.
	/// </summary>
	private IEnumerator StayDamageDarkBuster(int dmg)
	{
		if (transform.position.y < 4f)
		{
			heath -= dmg;
			SetHpBar();
			ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
			explosion.SetInfo(transform.position);
			spriteRenderer.color = colorTakeDmg;
			StartCoroutine(TurnOffAnim());
		}
		yield return new WaitForSeconds(0.5f);
		if (SkillRankController.instance.destroySkill.activeInHierarchy)
		{
			StartCoroutine(StayDamageDarkBuster(SkillRankController.instance.dmgReceive));
		}
		else
		{
			onStayDmg = false;
		}
	}

	public void ActiveDmgByDarkBuster()
	{
		StartCoroutine(StayDamageDarkBuster(SkillRankController.instance.dmgReceive));
	}

	private void Update()
	{
		if (!Constants.isGamePaused)
		{
			// onStayDmg stays true for the whole skill, so the OnTriggerStay2D sources are held
			// off while it lasts.
			if (SkillRankController.instance.destroySkill.activeInHierarchy && !onStayDmg)
			{
				ActiveDmgByDarkBuster();
				onStayDmg = true;
			}
			if (shotSlot != 0 && UbhShowcaseCtrl.instance._GoShotCtrlList[shotSlot].activeInHierarchy)
			{
				UbhShowcaseCtrl.instance._GoShotCtrlList[shotSlot].transform.position = posFire.position;
			}
			if (WaveManager.instance != null)
			{
				// The boss descends at speed until y < 3, then starts one wander coroutine;
				// WaitMove sets isMove again after both legs, so the wander repeats.
				if (typeMove == 0)
				{
					if (transform.position.y < 3f)
					{
						if (isMove)
						{
							StartCoroutine(WaitMove());
							isMove = false;
						}
					}
					else
					{
						transform.Translate(Vector3.down * speed * Time.deltaTime);
					}
				}
			}
			else
			{
				// Without WaveManager the boss rises 0.1 per frame to y 7.5, then sinks 0.03 per
				// frame to 2.6; these steps are per frame, not scaled by deltaTime.
				if (isMove)
				{
					StartCoroutine(WaitMove());
					isMove = false;
				}
				if (firstMove)
				{
					transform.position += posMoveFirst;
					if (transform.position.y >= 7.5f)
					{
						firstMove = false;
						secondMove = true;
					}
				}
				if (!firstMove && secondMove)
				{
					transform.position -= posMoveSecond;
					if (transform.position.y <= 2.6f)
					{
						secondMove = false;
						isMove = true;
					}
				}
				// The collider is enabled only once the entry moves and any tween have finished;
				// isEnableCollis keeps this from repeating every frame.
				if (!firstMove && !secondMove && !LeanTween.isTweening(gameObject) && !isEnableCollis)
				{
					isActive = true;
					collider2D.enabled = true;
					isEnableCollis = true;
				}
			}
		}
		else if (isFire)
		{
			// While paused, the running pattern is stopped once; it starts again only through the
			// isRestartFire branch below.
			UbhShowcaseCtrl.instance.StopUbhShot(shotSlot);
			isFire = false;
		}
		if (Constants.won || Constants.lose)
		{
			if (isFire)
			{
				UbhShowcaseCtrl.instance.StopUbhShot(shotSlot);
				isFire = false;
			}
		}
		// When the restart flag is set, the held slot fires again; isRestart blocks another start
		// for 2 s through RestartShot.
		if (Constants.isRestartFire && !isRestart && shotSlot != 0)
		{
			UbhShowcaseCtrl.instance.ShotUbh(shotSlot);
			StartCoroutine(RestartShot());
			isRestart = true;
		}
		// totalHealth is halved by integer division: with 1001 the threshold is 500, so the
		// one-time shake and explosion fire at heath 499; OnEnable resets isExplose.
		if (heath < totalHealth / 2 && !isExplose)
		{
			CamiAni.instance.StartShake();
			ExplosionControl explo = GameManager.Instance.explosionFix1Pool.New();
			explo.SetInfo(transform.position);
			isExplose = true;
		}
		if (heath <= 0)
		{
			// Energy gained from hpSteal is capped at totalEnergy, and then UpdateEnergy is called
			// with the negated amount.
			if (SkillRankController.instance.hpSteal != 0f)
			{
				MyPlaneController.instance.energy += SkillRankController.instance.hpSteal;
				if (MyPlaneController.instance.energy >= MyPlaneController.instance.totalEnergy)
				{
					MyPlaneController.instance.energy = MyPlaneController.instance.totalEnergy;
				}
				MyPlaneController.instance.UpdateEnergy(-SkillRankController.instance.hpSteal);
			}
			CamiAni.instance.StartShake();
			Constants.totalHit.Value++;
			ExplosionControl explosion2 = GameManager.Instance.explosionFix2Pool.New();
			explosion2.SetInfo(transform.position);
			for (int i = 0; i < gold; i++)
			{
				CoinEffControl coineff = GameManager.Instance.goldPool.New();
				coineff.SetInfo(transform.position);
			}
			DropItem();
			Constants.AddScore(score);
			ShowText();
			Constants.countMiniBoss--;
			gameObject.SetActive(false);
		}
	}

	private IEnumerator RestartShot()
	{
		yield return waitRestartShot;
		isRestart = false;
	}

	/// <summary>
	/// Makes two 3 s legs to absolute positions, x 1 to 2.4 on one side and then the other, y 0.5
	/// to 3; random is reused to flip the side, so 1 goes left then right, and isMove returns after
	/// about 6 s.
	/// </summary>
	private IEnumerator WaitMove()
	{
		int random = UnityEngine.Random.Range(0, 2);
		if (random == 1)
		{
			newPosMove.Set(-UnityEngine.Random.Range(1f, 2.4f), UnityEngine.Random.Range(0.5f, 3f), 0f);
			LeanTween.move(gameObject, newPosMove, 3f);
			random = 2;
		}
		else
		{
			newPosMove.Set(UnityEngine.Random.Range(1f, 2.4f), UnityEngine.Random.Range(0.5f, 3f), 0f);
			LeanTween.move(gameObject, newPosMove, 3f);
			random = 1;
		}
		yield return waitMove;
		if (random == 1)
		{
			newPosMove.Set(-UnityEngine.Random.Range(1f, 2.4f), UnityEngine.Random.Range(0.5f, 3f), 0f);
			LeanTween.move(gameObject, newPosMove, 3f);
			random = 2;
		}
		else
		{
			newPosMove.Set(UnityEngine.Random.Range(1f, 2.4f), UnityEngine.Random.Range(0.5f, 3f), 0f);
			LeanTween.move(gameObject, newPosMove, 3f);
			random = 1;
		}
		yield return waitMove;
		isMove = true;
	}

	/// <summary>
	/// Shows the bar on the first loss of health and scales it by the remaining share, e.g. 300 of
	/// 1200 gives an x scale of 0.25.
	/// </summary>
	private void SetHpBar()
	{
		if (!hpBar.gameObject.activeInHierarchy && heath < totalHealth)
		{
			hpBar.gameObject.SetActive(true);
		}
		scaleHpBar.Set((float)heath / (float)totalHealth, 1f, 1f);
		hpTrans.localScale = scaleHpBar;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag(ListTag.TAG_DANTA))
		{
			SoundController.instance.PlaySoundEff();
			// Defence is compared with plane attack: equal takes 30, higher defence takes 20, and
			// lower defence takes the gap if it is over 10, else 30; e.g. att 60 against def 20
			// takes 40, att 25 against def 20 takes 30.
			if (def == MyPlaneController.instance.att)
			{
				heath -= 30;
			}
			else if (def > MyPlaneController.instance.att)
			{
				heath -= 20;
			}
			else if (def < MyPlaneController.instance.att)
			{
				heath = ((MyPlaneController.instance.att - def > 10) ? (heath - (MyPlaneController.instance.att - def)) : (heath - 30));
			}
			other.gameObject.SetActive(false);
			spriteRenderer.color = colorTakeDmg;
			StartCoroutine(TurnOffAnim());
		}
		if (other.CompareTag(ListTag.TAG_DANTA2))
		{
			SoundController.instance.PlaySoundEff();
			// Integer division: dmgSupport 50 deals 12.
			heath -= Constants.dmgSupport / 4;
			other.gameObject.SetActive(false);
			spriteRenderer.color = colorTakeDmg;
			StartCoroutine(TurnOffAnim());
		}
		if (other.CompareTag(ListTag.TAG_DAN5))
		{
			SoundController.instance.PlaySoundEff();
			heath -= Constants.dmgRocket;
			ExplosionControl explosion = GameManager.Instance.explosionFix2Pool.New();
			explosion.SetInfo(transform.position);
			other.gameObject.SetActive(false);
			spriteRenderer.color = colorTakeDmg;
			StartCoroutine(TurnOffAnim());
		}
		SetHpBar();
	}

	/// <summary>
	/// All three sources share onStayDmg with each other and with the dark buster; StayDamage
	/// reopens the gate after 0.15 s, so beams hit at most once per tick.
	/// </summary>
	private void OnTriggerStay2D(Collider2D other)
	{
		if (other.gameObject.CompareTag(ListTag.TAG_DAN3) && !onStayDmg)
		{
			StartCoroutine(StayDamage(100));
			onStayDmg = true;
		}
		if (other.gameObject.CompareTag(ListTag.TAG_BULLET9) && !onStayDmg)
		{
			StartCoroutine(TurnOffAnim());
			if (def == MyPlaneController.instance.att)
			{
				heath -= 100;
			}
			else if (def > MyPlaneController.instance.att)
			{
				heath -= 70;
			}
			else if (def < MyPlaneController.instance.att)
			{
				// A gap over 10 is tripled, e.g. att 40 against def 20 deals 60; StayDamage(0)
				// only flashes the sprite, updates the bar and times the gate.
				heath = ((MyPlaneController.instance.att - def > 10) ? (heath - (MyPlaneController.instance.att - def) * 3) : (heath - 70));
			}
			StartCoroutine(StayDamage(0));
			onStayDmg = true;
		}
		if (other.gameObject.CompareTag(ListTag.TAG_DANTA26) && !onStayDmg)
		{
			heath -= 30;
			StartCoroutine(StayDamage(0));
			onStayDmg = true;
		}
	}

	private IEnumerator StayDamage(int dmg)
	{
		heath -= dmg;
		spriteRenderer.color = colorTakeDmg;
		StartCoroutine(TurnOffAnim());
		SetHpBar();
		yield return waitStayDmg;
		onStayDmg = false;
	}

	private IEnumerator TurnOffAnim()
	{
		yield return waitStayDmg;
		spriteRenderer.color = colorCurrent;
	}

	/// <summary>
	/// An item drops on 5 of 200 rolls (2.5%); a second roll from 0 to 39 picks the item kind in
	/// bands of five.
	/// </summary>
	private void DropItem()
	{
		int percent = UnityEngine.Random.Range(0, 200);
		if (percent < 5)
		{
			Itemcontroller item = GameManager.Instance.itemPool.New();
			int type = UnityEngine.Random.Range(0, 40);
			if (type < 5)
			{
				item.SetInfo(0, transform.position);
			}
			if (type >= 5 && type < 10)
			{
				item.SetInfo(1, transform.position);
			}
			if (type >= 10 && type < 15)
			{
				item.SetInfo(2, transform.position);
			}
			if (type >= 20 && type < 25)
			{
				item.SetInfo(3, transform.position);
			}
			if (type >= 25 && type < 30)
			{
				item.SetInfo(4, transform.position);
			}
			if (type >= 30 && type < 35)
			{
				item.SetInfo(5, transform.position);
			}
			if (type >= 35 && type < 40)
			{
				item.SetInfo(6, transform.position);
			}
		}
	}

	private void ShowText()
	{
		textPos.Set(transform.position.x, transform.position.y + 0.5f, 0f);
		ShowScoreText text = GameManager.Instance.scoreAddedPool.New();
		text.SetInfo(score, textPos);
	}
}
