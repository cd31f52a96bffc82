/*
 * Keeps one persistent singleton that holds remotely tuned settings for ads, gift codes,
 * cross-promotion and event notices. Awake first loads the last cached values from PlayerPrefs, so
 * the game has settings before Firebase is ready. Start checks Firebase dependencies and then
 * calls InitializeFirebase. That method subscribes to four Realtime Database nodes. Their
 * ValueChanged handlers overwrite the fields, write them back to PlayerPrefs and rebuild the
 * other-game, gift-code and event lists. The ad step list is not kept here but pushed into
 * AdManager.Instance.listStepShow. checkGiftCode redeems codes against the downloaded list and
 * records redeemed ones in PlayerPrefs, so a code pays out once per device.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Firebase;
using Firebase.Unity.Editor;
using Firebase.Analytics;
using Firebase.Messaging;
using Firebase.Database;
using ALLATRO.Sdk.Services.Ads;

public class FIRhelper : MonoBehaviour {

	public long tShowads;
	/// <summary>
	/// Default of 60000 matches the remote delta_time_show_ads value scaled by 1000 in the config
	/// handler.
	/// </summary>
	public int dtshowads = 60000;
	public int delLevelshowads = 1;
	public string memlinkdataplay = string.Empty;
	public static FIRhelper Instance{ get; private set; } 
	public int salePayment{ get; set; }
	public int istrial{ get; set; }
	public int levelShowAds{ get; set; }
	public int isShowadsGift { get; set; }
	public int countShowGiftRcvCrystal { get; set; }
	public int isShowGiftCode { get; set; }
	public int stateShowEvent { get; set; }
	public List <OtherGameModel> listOtherGame{ get; set; }
	public List <GiftCodeModel> listGiftCode{ get; set; }
	public List <GiftCodeModel> listGiftCodeReceive{ get; set; }
	public List <EventModel> listEvent{ get; set; }
	void Awake()
	{
		// Only the first instance initialises and survives; any later copy, for example from
		// reloading a scene that contains one, destroys its own GameObject.
		if(Instance == null)
		{
			Instance = this;
			salePayment = 0;
			istrial = 1;
			stateShowEvent = 0;
			listGiftCode = new List<GiftCodeModel>();
			listGiftCodeReceive = new List<GiftCodeModel>();
			listEvent = new List<EventModel>();
			isShowadsGift = PlayerPrefs.GetInt("mem_isShowadsGift", 1);
			countShowGiftRcvCrystal = PlayerPrefs.GetInt("mem_total_showgiftrcvcrystal", 10);
			// The return value is discarded here; the call only resets the stored daily counter
			// when the day has changed.
			checkCountShowGiftRcvCrystal();
			listOtherGame = new List<OtherGameModel>();
			string data = PlayerPrefs.GetString ("mem_othergame", string.Empty);
			splitlistothergame (data);
			// The default "0,1,2" is also what initStepSHowAds falls back to for an empty string.
			string step = PlayerPrefs.GetString ("mem_stepads", "0,1,2");
			initStepSHowAds(step);

			levelShowAds = PlayerPrefs.GetInt ("mem_level_show_ads", 3);
			isShowGiftCode = PlayerPrefs.GetInt("mem_show_gift_code", 0);
			getDataGiftCode ();
			dtshowads = PlayerPrefs.GetInt("mem_dt_show_ads", 60000);
			delLevelshowads = PlayerPrefs.GetInt ("mem_dl_show_ads", 1);
			memlinkdataplay = PlayerPrefs.GetString ("memlinkdataplay", string.Empty);
			// Keeps the singleton and its Firebase listeners alive across scene loads.
			DontDestroyOnLoad(this);
		}
		else if(this != Instance)
		{			
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Returns today's remaining count of crystal-gift ad views. When the stored day-of-year
	/// differs from today's, the count resets to countShowGiftRcvCrystal. For example, with a
	/// stored day of 40, today 41 and a total of 10, it stores day 41 and count 10 and returns 10.
	/// On the same day it returns the stored count unchanged.
	/// </summary>
	public int checkCountShowGiftRcvCrystal(){
		
		int cnt = PlayerPrefs.GetInt("mem_CountShowGiftRcvCrystal",countShowGiftRcvCrystal);
		int day = PlayerPrefs.GetInt("mem_day_CountShowGiftRcvCrystal",-1);
		DateTime dt = DateTime.Today;
		if(dt.DayOfYear != day){
			cnt = countShowGiftRcvCrystal;
			PlayerPrefs.SetInt("mem_day_CountShowGiftRcvCrystal",dt.DayOfYear);
			PlayerPrefs.SetInt("mem_CountShowGiftRcvCrystal",countShowGiftRcvCrystal);
		}
		return cnt;
	}

	/// <summary>
	/// Decrements the stored count by one without checking the day or clamping at zero; only
	/// checkCountShowGiftRcvCrystal resets it.
	/// </summary>
	public void subCountShowGiftRcvCrystal(){
		int cnt = PlayerPrefs.GetInt("mem_CountShowGiftRcvCrystal",countShowGiftRcvCrystal);
		cnt--;
		PlayerPrefs.SetInt("mem_CountShowGiftRcvCrystal",cnt);
	}
	void Start () {
		//connect to firebase
		DependencyStatus dependencyStatus = FirebaseApp.CheckDependencies();
		// Firebase is initialised at once when dependencies are available, else after the check is
		// repaired.
		if (dependencyStatus != DependencyStatus.Available)
		{
			// The continuation rechecks the dependencies and initialises only if they are now
			// available; otherwise nothing is registered for this run.
			FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
				{
					dependencyStatus = FirebaseApp.CheckDependencies();
					if (dependencyStatus == DependencyStatus.Available)
					{
						InitializeFirebase();
					}
					else
					{
					}
				});
		}
		else
		{
			Debug.Log ("AdsControl: Start1");
			InitializeFirebase();
		}
	}

	/// <summary>
	/// Registers listeners that stay attached for the process lifetime. ValueChanged fires once
	/// with the current value and again on every later change, so the fields track the database
	/// live.
	/// </summary>
	public void InitializeFirebase()
	{
		Firebase.Unity.Editor.FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://game-config-db.example/");
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
		Firebase.Messaging.FirebaseMessaging.MessageReceived += OnMessageReceived;
		Firebase.Messaging.FirebaseMessaging.TokenReceived += OnTokenReceived;
		Debug.Log("AdsControl:Firebase Messaging Initialized");
		// The node path always uses "android", whatever the running platform.
		string os = "android"; 
		os = "android";
		FirebaseDatabase.DefaultInstance
			.GetReference("game_config").Child (os)
			.ValueChanged += (object sender2, ValueChangedEventArgs e2) => {
				if (e2.DatabaseError != null) {
					Debug.LogError(e2.DatabaseError.Message);
					return;
				}
				Debug.Log("AdsControl: get ads config");
				// An empty or missing node leaves the cached values from Awake in place.
				if (e2.Snapshot != null && e2.Snapshot.ChildrenCount > 0) {
					DataSnapshot snapshot  = e2.Snapshot;
					// Each field uses int.Parse on the child's value. A missing child or a
					// non-numeric value throws inside the handler, so the fields assigned before
					// it are updated and the rest are not.
					int ver = int.Parse(snapshot.Child("ver").Value.ToString());
					salePayment = int.Parse(snapshot.Child("sale_payment").Value.ToString());
					istrial = int.Parse(snapshot.Child("isTrial").Value.ToString());
					isShowadsGift = int.Parse(snapshot.Child("isShowAdsGift").Value.ToString());
					countShowGiftRcvCrystal = int.Parse(snapshot.Child("TotalTimesShowAdsGet").Value.ToString());
					PlayerPrefs.SetInt("mem_total_showgiftrcvcrystal",countShowGiftRcvCrystal);
					isShowGiftCode = int.Parse(snapshot.Child("isShowGiftCode").Value.ToString());
					PlayerPrefs.SetInt("mem_show_gift_code",isShowGiftCode);
					int tpvp = int.Parse(snapshot.Child("t_play_pvp").Value.ToString());
					// An integer is stored with SetFloat, so it must be read back with GetFloat.
					PlayerPrefs.SetFloat("mem_t_play_pvp", tpvp);
					levelShowAds = int.Parse(snapshot.Child("level_show_ads").Value.ToString());
					PlayerPrefs.SetInt("mem_level_show_ads", levelShowAds);
					// The remote value is multiplied by 1000, so 45 becomes 45000.
					dtshowads = int.Parse(snapshot.Child("delta_time_show_ads").Value.ToString()) * 1000;
					delLevelshowads = int.Parse(snapshot.Child("delta_level_show_ads").Value.ToString());
					PlayerPrefs.SetInt("mem_dt_show_ads",dtshowads);
					PlayerPrefs.SetInt("mem_dl_show_ads", delLevelshowads);
					string link = snapshot.Child("linkdataplay").Value.ToString();
					// The new link is cached before the download starts, so the same link does not
					// trigger another download even if this one fails.
					if(link.Length > 0 && link.CompareTo(memlinkdataplay) != 0){
						memlinkdataplay = link;
						PlayerPrefs.SetString("memlinkdataplay",memlinkdataplay);
						StartCoroutine(downloadDataplay());
					}
					string stepAds = snapshot.Child("step_show_ads").Value.ToString();
					PlayerPrefs.SetString ("mem_stepads", stepAds);
					initStepSHowAds(stepAds);
				}
			};
		FirebaseDatabase.DefaultInstance
			.GetReference("other_game").Child (os)
			.ValueChanged += (object sender2, ValueChangedEventArgs e2) => {
				if (e2.DatabaseError != null) {
					Debug.LogError(e2.DatabaseError.Message);
					return;
				}
				if (e2.Snapshot != null && e2.Snapshot.ChildrenCount > 0) {
					DataSnapshot snapshot  = e2.Snapshot;
					// The whole list arrives as one string and is parsed by splitlistothergame.
					string otherGame = snapshot.Child("link_more_game").Value.ToString();;
					PlayerPrefs.SetString ("mem_othergame", otherGame);
					splitlistothergame(otherGame);
				}
			};
		//gift
		FirebaseDatabase.DefaultInstance
			.GetReference("gift_code").Child (os)
			.ValueChanged += (object sender2, ValueChangedEventArgs e2) => {
				if (e2.DatabaseError != null) {
					Debug.LogError(e2.DatabaseError.Message);
					return;
				}

				if (e2.Snapshot != null && e2.Snapshot.ChildrenCount > 0) {
					listGiftCode.Clear();
					// Nodes are looked up by name as giftcode1 to giftcodeN, where N is the child
					// count. With children giftcode1 and giftcode3, N is 2. giftcode2 has no
					// children and is skipped, and giftcode3 is never read.
					for (int i = 0; i < e2.Snapshot.ChildrenCount; i++) {
						string nodegift = "giftcode" + (i + 1);
						DataSnapshot snapshot = e2.Snapshot.Child (nodegift);
						if (snapshot != null && snapshot.ChildrenCount > 0) {
							GiftCodeModel gm = new GiftCodeModel ();
							// Any field absent from a node keeps the GiftCodeModel default.
							if (snapshot.HasChild ("code")) {
								gm.giftCode = snapshot.Child ("code").Value.ToString ();
							}
							if (snapshot.HasChild ("energy")) {
								gm.energy = int.Parse (snapshot.Child ("energy").Value.ToString ());
							}
							if (snapshot.HasChild ("coin")) {
								gm.coin = int.Parse (snapshot.Child ("coin").Value.ToString ());
							}
							if (snapshot.HasChild ("crystal")) {
								gm.crystal = int.Parse (snapshot.Child ("crystal").Value.ToString ());
							}
							listGiftCode.Add (gm);
						}
					}
				}
			};
		//event
		FirebaseDatabase.DefaultInstance
			.GetReference("event").Child (os)
			.ValueChanged += (object sender2, ValueChangedEventArgs e2) => {
				if (e2.DatabaseError != null) {
					Debug.LogError(e2.DatabaseError.Message);
					return;
				}

				if (e2.Snapshot != null && e2.Snapshot.ChildrenCount > 0) {
					listEvent.Clear();
					// The "vn" node becomes type 1 and "en" becomes type 0; type is matched
					// against the system language below.
					if(e2.Snapshot.HasChild("vn")){
						EventModel mevent = new EventModel();
						listEvent.Add(mevent);
						mevent.type = 1;
						mevent.title = e2.Snapshot.Child("vn").Child("title").Value.ToString();
						mevent.content = e2.Snapshot.Child("vn").Child("content").Value.ToString();
						mevent.link = e2.Snapshot.Child("vn").Child("link").Value.ToString();
					}

					if(e2.Snapshot.HasChild("en")){
						EventModel mevent = new EventModel();
						listEvent.Add(mevent);
						mevent.type = 0;
						mevent.title = e2.Snapshot.Child("en").Child("title").Value.ToString();
						mevent.content = e2.Snapshot.Child("en").Child("content").Value.ToString();
						mevent.link = e2.Snapshot.Child("en").Child("link").Value.ToString();
					}
					// The notice is shown at most once per session. It only appears when
					// "lan_dau_tien" is -1, which GetData sets on launches after the first. A
					// Vietnamese system language picks type 1; any other picks type 0. If
					// MyEventControl has no instance yet, show returns false, stateShowEvent stays
					// 0, and a later change can still show it.
					if(stateShowEvent == 0 && listEvent.Count > 0 && PlayerPrefs.GetInt("lan_dau_tien") == -1){
						int type;
						if (Application.systemLanguage == SystemLanguage.Vietnamese) {
							type = 1;
						} else {
							type = 0;
						}
						for(int i = 0; i < listEvent.Count; i++){
							if(listEvent[i].type == type){
								bool isShow = MyEventControl.show(listEvent[i]);
								if(isShow)
									stateShowEvent = 1;
								break;
							}
						}

					}
				}
			};
	}
	/// <summary>
	/// Incoming push messages are only logged; their data is not acted on.
	/// </summary>
	public void OnMessageReceived(object sender, MessageReceivedEventArgs e) {
		Debug.Log("AdsControl:Receied a new message");
		if (e.Message.From.Length > 0)
			Debug.Log("AdsControl:from: " + e.Message.From);
		if (e.Message.Data.Count > 0) {
			Debug.Log("AdsControl:data:");
			foreach (KeyValuePair<string, string> iter in e.Message.Data) {
				Debug.Log("  " + iter.Key + ": " + iter.Value);
			}
		}
	}
	public void OnTokenReceived(object sender,TokenReceivedEventArgs token) {
		Debug.Log("AdsControl:Token: " + token.Token);
	}

	public void logEvent(string title){
		FirebaseAnalytics.LogEvent(title);
	}

	/// <summary>
	/// Logs under the purchase-refund event name, using nameEvent as the parameter name and amount
	/// as its value.
	/// </summary>
	public void LogPayMent(int amount, string nameEvent)
	{
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPurchaseRefund,nameEvent,amount);
	}

	/// <summary>
	/// Expects "name,link,avatar" entries separated by ';'. Entries without exactly three parts are
	/// dropped, so "A,l1,i1;B,l2" yields only A. An empty string clears the list.
	/// </summary>
	private void splitlistothergame(string data){
		char [] sep = {';'};
		string [] arrlist = data.Split(sep,StringSplitOptions.RemoveEmptyEntries);
		if(arrlist != null){
			listOtherGame.Clear();
			for(int i = 0; i < arrlist.Length; i++){
				OtherGameModel game = new OtherGameModel();
				char [] sep2 = {','};
				string [] mgame = arrlist[i].Split(sep2,StringSplitOptions.RemoveEmptyEntries);
				if(mgame != null && mgame.Length == 3){
					game.name = mgame[0];
					game.link = mgame[1];
					game.avatar = mgame[2];
					listOtherGame.Add(game);
				}
			}
		}
	}

	/// <summary>
	/// Parses comma-separated integers into AdManager's step list. A bad item throws, and the
	/// exception is swallowed, leaving the values parsed before it. For example, "0,x,2" leaves
	/// [0]. A missing AdManager instance is swallowed the same way.
	/// </summary>
	private void initStepSHowAds(string step){
		if (step.Length == 0) {
			step = "0,1,2";
		}
		char [] sep = {','};
		string [] arrStep = step.Split(sep,StringSplitOptions.RemoveEmptyEntries);
		if (arrStep != null && arrStep.Length > 0) {
			try{
				AdManager.Instance.listStepShow.Clear();
				for (int i = 0; i < arrStep.Length; i++) {
					int value = int.Parse (arrStep[i]);
					AdManager.Instance.listStepShow.Add (value);
				}
			}catch (System.Exception){
			}
		}
	}

	/// <summary>
	/// Rebuilds the received-code list from the ';'-joined string; entries that fromString rejects
	/// are skipped.
	/// </summary>
	private void getDataGiftCode(){
		listGiftCodeReceive.Clear();
		string data = PlayerPrefs.GetString ("mem_gift_receive", string.Empty);
		char [] sep = {';'};
		string [] arrGift = data.Split(sep,StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < arrGift.Length; i++) {
			GiftCodeModel gift = new GiftCodeModel ();
			if (gift.fromString(arrGift [i])) {
				listGiftCodeReceive.Add (gift);
			}
		}
	}

	/// <summary>
	/// Appends to the persisted string and the in-memory list together, so getDataGiftCode on the
	/// next launch restores the same entries.
	/// </summary>
	private void addListGiftRcv(GiftCodeModel gift){
		string data = PlayerPrefs.GetString ("mem_gift_receive", string.Empty);
		if (data.Length == 0) {
			data = gift.ToString ();
		} else {
			data += ";" + gift.ToString ();
		}
		PlayerPrefs.SetString ("mem_gift_receive", data);
		listGiftCodeReceive.Add (gift);
	}

	/// <summary>
	/// Matching ignores case. The first matching code is removed from listGiftCode even when it was
	/// already redeemed, and it stays removed until the gift_code node next fires. The method
	/// returns the gift only on its first redemption; otherwise it returns null.
	/// </summary>
	public GiftCodeModel checkGiftCode(string code){
		for (int i = 0; i < listGiftCode.Count; i++) {
			if (listGiftCode [i].giftCode.ToLower() == code.ToLower()) {
				GiftCodeModel g = listGiftCode [i];
				listGiftCode.RemoveAt (i);
				bool isHasRcv = false;
				for (int k = 0; k < listGiftCodeReceive.Count; k++) {
					if (listGiftCodeReceive [k].giftCode.ToLower() == code.ToLower()) {
						isHasRcv = true;
						break;
					}
				}
				if (!isHasRcv) {
					addListGiftRcv (g);
					return g;
				}
				break;
			}
		}
		return null;
	}

	/// <summary>
	/// Each post is written under a new key, "d" followed by the current milliseconds. Two posts in
	/// the same millisecond share a key, and the later write replaces the earlier one. The write
	/// task is not awaited.
	/// </summary>
	public void postData(DataPlayModel data)
	{
		DatabaseReference reference = FirebaseDatabase.DefaultInstance.GetReference("data_play_new");
		long time = systemCurrentMiliseconds ();
		string idx = "d" + time;

		Dictionary<string, object> objUpdate = new Dictionary<string, object>();
		objUpdate["idxPlane"] = data.idxPlane;
		objUpdate["levelPlane"] = data.levelPlane;
		objUpdate["rankPlane"] = data.rankPlane;
		objUpdate["mapid"] = data.mapid;
		objUpdate["levelPlay"] = data.levelPlay;
		objUpdate["levelPlayer"] = data.levelPlayer;
		objUpdate["gold"] = data.gold;
		objUpdate["maptype"] = data.maptype;
		objUpdate["socres"] = data.todatapost();
		reference.Child(idx).SetValueAsync(objUpdate);
	}
	/// <summary>
	/// Milliseconds since 1970-01-01, computed from ticks at 10,000 ticks per millisecond.
	/// </summary>
	public static long systemCurrentMiliseconds ()
	{
		long result = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1).Ticks)/10000;
		return result;
	}

	/// <summary>
	/// Only a response longer than 100 characters is accepted. It is saved first and then loaded
	/// into OnlineManager; a shorter or failed response changes nothing.
	/// </summary>
	public IEnumerator downloadDataplay() {
		WWW www = new WWW(memlinkdataplay);
		yield return www;
		if(www.error == null){
			string data = www.text;
			if (data.Length > 100) {
				OnlineManager.getInstance ().saveDataPlays (data);
				OnlineManager.getInstance ().loaddataplay (data);
			}
		}
		www.Dispose();
		www = null;
	}
}
