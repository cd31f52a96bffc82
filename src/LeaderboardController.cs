/*
 * Shows a paged leaderboard in a scrolling list. Enabling starts a web request for the first page.
 * Update watches the scroll position and asks for the next page as the view nears the end of the
 * loaded rows. Each response is merged into the accumulated leaderboard, and SetData fills in the
 * player's summary and adds rows for the new page only. Disabling resets paging and clears the
 * rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class LeaderboardController : MonoBehaviour
{
  public GameObject ContentPanel;
  public GameObject ListItemPrefab;
  public Text YourName;
  public Text YourPoints;
  public Text YourPosition;
  /// <summary>
  /// First record index of the latest requested page, raised by pageSize per page; SetData also
  /// starts adding rows from here.
  /// </summary>
  private int startPosition;
  private RectTransform contentTransform;
  private string token;
  private int pageSize = 100;
  private UserLeaderboard leaderboard = new UserLeaderboard();

  private void Start()
  {
    this.startPosition = 0;
    this.contentTransform = this.ContentPanel.GetComponent<RectTransform>();
  }

  private void OnEnable()
  {
    this.StartCoroutine(this.GetRequest());
  }

  private void OnDisable()
  {
    this.startPosition = 0;
    this.leaderboard = new UserLeaderboard();
    // Object.Destroy takes effect at the end of the frame, so childCount stays fixed while this
    // loop walks the children.
    for (int index = 0; index < this.ContentPanel.transform.childCount; ++index)
      Object.Destroy(this.ContentPanel.transform.GetChild(index).gameObject);
  }

  private void Update()
  {
    float listTop = -(this.contentTransform.sizeDelta.y / 2f);
    // Rows are 46 units tall, and the next page is fetched six rows before the end of the loaded
    // ones. Example: 100 rows give a height of 4600, listTop -2300 and threshold -2300 + 94 × 46 =
    // 2024.
    float threshold = listTop + (this.startPosition + this.pageSize - 6) * 46;
    if (this.contentTransform.anchoredPosition.y < threshold)
      return;
    // This moves the threshold down the list by a whole page, so it does not fire again until the
    // user scrolls further.
    this.startPosition += this.pageSize;
    this.StartCoroutine(this.GetRequest());
  }

  private IEnumerator GetRequest()
  {
    this.token = Constants.GetLeaderboardToken();
    string date = System.DateTime.UtcNow.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
    string getLeaderboard;
    // Objects tagged Daily request the daily board for today's UTC date; any other tag requests
    // the overall board.
    if (this.tag.Equals("Daily"))
      getLeaderboard = "http://leaderboard.example/api/Leaderboard/leaderboarduser/day?uuid=" + this.token + "&startingRecordNumber=" + this.startPosition + "&pageSize=" + this.pageSize + "&date=" + date;
    else
      getLeaderboard = "http://leaderboard.example/api/Leaderboard/leaderboarduser?uuid=" + this.token + "&startingRecordNumber=" + this.startPosition + "&pageSize=" + this.pageSize;
    using (UnityWebRequest webRequest = UnityWebRequest.Get(getLeaderboard))
    {
      yield return webRequest.SendWebRequest();
      if (!webRequest.isNetworkError && !webRequest.isHttpError)
      {
        UserLeaderboard page = JsonUtility.FromJson<UserLeaderboard>(webRequest.downloadHandler.text);
        // The player's entry is replaced with each page, but rows are appended so that list
        // indexes keep matching ranks across pages.
        this.leaderboard.user = page.user;
        if (this.leaderboard.leaderboard == null)
          this.leaderboard.leaderboard = page.leaderboard;
        else
          this.leaderboard.leaderboard.AddRange(page.leaderboard);
        if (this.leaderboard != null && this.leaderboard.user != null)
          this.SetData();
      }
    }
  }

  private void SetData()
  {
    // A position of 0 is treated as unranked, so the summary shows locally stored points instead.
    if (this.leaderboard.user.position != 0)
    {
      this.YourName.text = this.leaderboard.user.position.ToString() + ". (YOU) " + this.leaderboard.user.name;
      this.YourPosition.text = this.leaderboard.user.position.ToString();
      this.YourPoints.text = this.leaderboard.user.score.ToString();
    }
    else
    {
      this.YourName.text = "(YOU)";
      this.YourPosition.text = string.Empty;
      if (this.tag.Equals("Daily"))
        this.YourPoints.text = Constants.GetIncremental().ToString();
      else
        this.YourPoints.text = Constants.GetTotalHighScore().ToString();
    }
    // Starting at startPosition adds only the rows of the page just merged.
    for (int index = this.startPosition; index < this.leaderboard.leaderboard.Count; ++index)
    {
      GameObject row = Object.Instantiate<GameObject>(this.ListItemPrefab);
      UserLeaderboardItemController item = row.GetComponent<UserLeaderboardItemController>();
      Image background = row.GetComponent<Image>();
      // The rank is the 1-based index that IndexOf finds, so the first record shows as 1.
      item.Name.text = (this.leaderboard.leaderboard.IndexOf(this.leaderboard.leaderboard[index]) + 1).ToString() + ". " + this.leaderboard.leaderboard[index].name;
      item.Position.text = (this.leaderboard.leaderboard.IndexOf(this.leaderboard.leaderboard[index]) + 1).ToString();
      item.Points.text = this.leaderboard.leaderboard[index].score.ToString();
      row.transform.parent = this.ContentPanel.transform;
      row.transform.localScale = Vector3.one;
      if (this.leaderboard.leaderboard[index].uuid == this.token)
      {
        item.Name.text = (this.leaderboard.leaderboard.IndexOf(this.leaderboard.leaderboard[index]) + 1).ToString() + ". (YOU) " + this.leaderboard.leaderboard[index].name;
        background.enabled = true;
      }
    }
    int contentHeight = 46 * this.leaderboard.leaderboard.Count;
    this.contentTransform.sizeDelta = new Vector2(100f, contentHeight);
    // Only the first page moves the scroll to -height/2, the top value Update measures from; later
    // pages keep the user's position.
    if (this.startPosition != 0)
      return;
    this.contentTransform.anchoredPosition = new Vector2(this.contentTransform.anchoredPosition.x, -contentHeight / 2);
  }
}
