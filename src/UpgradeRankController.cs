/*
 * Shows the rank-upgrade panel for the currently selected plane and lets the player spend
 * collected cards to raise its rank or, while the plane is locked, hands off to a purchase flow.
 * Every lookup uses Constants.currentPlane minus one as a zero-based index into the stored
 * per-plane lock state, rank level and card count, and into LoadJsonUpgrade data. Awake wires the
 * buttons and sets the static instance, and each OnEnable calls SetInfo, which activates one plane
 * object and one rank object and fills the texts. ClickClose and ClickUpgrade call DisableObject
 * first, so the plane and rank objects shown before are turned off before any new ones are
 * activated.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeRankController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can reach the panel through it only after it has awoken.
    /// </summary>
    public static UpgradeRankController instance;
    public List<GameObject> listPlane;

    /// <summary>
    /// SetInfo indexes this by the plane's rank level, which its switch handles from 0 up to 4.
    /// </summary>
    public List<GameObject> listRank;
    /// <summary>
    /// Awake and SetColorButton both use indexes 0 to 3 here, so this list and listContentRank each
    /// need at least four entries.
    /// </summary>
    public List<Button> listButtonTab;

    public List<Text> listContentRank;

    public Text txtName;
    public Text txtUpgradeTier;
    public Text txtNumberCard;
    public Text txtGetInStage;

    public Button btnClose;
    public Button btnUpgrade;
    public Text txtUpgrade;

    public GameObject be;

    public GameObject cardRequire;

    public Sprite spriteEnough;
    public Sprite spriteNotEnough;

    public GameObject fxUpgradeRank;

    public Color colorActive;
    public Color colorDisable;

    /// <summary>
    /// Set by the rank switch in SetInfo. At level 4 neither is reassigned, but the tier text that
    /// reads them is only written below level 4.
    /// </summary>
    private string rankName;
    private string rankNameUpgrade;
    /// <summary>
    /// Reset at the start of SetInfo so the stage suffix does not keep growing each time the panel
    /// is opened.
    /// </summary>
    private string stageFind;
    private void Awake()
    {
        instance = this;
        btnClose.onClick.AddListener(() => { ClickClose(); });
        btnUpgrade.onClick.AddListener(() => { ClickUpgrade(); });
        // Each tab passes a fixed index, so tab order in the list must match the order of the rank
        // content texts.
        listButtonTab[0].onClick.AddListener(() => { ClickTabRank(0); });
        listButtonTab[1].onClick.AddListener(() => { ClickTabRank(1); });
        listButtonTab[2].onClick.AddListener(() => { ClickTabRank(2); });
        listButtonTab[3].onClick.AddListener(() => { ClickTabRank(3); });
    }

    private void OnEnable()
    {
        // Refreshes the panel every time it is shown, so it reflects card counts or rank changes
        // made elsewhere.
        SetInfo();
    }

    public void SetInfo()
    {
        stageFind = string.Empty;
        txtName.text = LoadJsonUpgrade.instance.namePlane[Constants.currentPlane.Value - 1];
        listPlane[(int)Constants.currentPlane - 1].SetActive(true);
        // Only levels below 4 pick a highlighted tab, because SetColorButton indexes the
        // four-entry tab lists. At level 4 the tabs keep their previous state.
        if (Constants.GetLevelRankPlane((int)Constants.currentPlane - 1) < 4)
        {
            SetColorButton(Constants.GetLevelRankPlane((int)Constants.currentPlane - 1));
        }
        // Maps the stored level to display names. For example, level 2 gives "Rank B" upgrading to
        // "Rank A".
        switch (Constants.GetLevelRankPlane((int)Constants.currentPlane - 1))
        {
            case 0:
                rankName = "Rank D";
                rankNameUpgrade = "Rank C";
                break;
            case 1:
                rankName = "Rank C";
                rankNameUpgrade = "Rank B";
                break;
            case 2:
                rankName = "Rank B";
                rankNameUpgrade = "Rank A";
                break;
            case 3:
                rankName = "Rank A";
                rankNameUpgrade = "Rank S";
                break;
            case 4:
            
                break;
        }

        // A lock value of 1 takes the upgrade path. Any other value shows the plane as locked with
        // an unlock button.
        if (Constants.GetLockPlane((int) Constants.currentPlane - 1) == 1)
        {
            txtUpgrade.text = "UPGRADE";
            if (Constants.GetLevelRankPlane((int) Constants.currentPlane - 1) < 4)
            {
                txtUpgradeTier.text = string.Format("[{0}] --> [{1}]", rankName, rankNameUpgrade);
                be.SetActive(false);

                btnUpgrade.gameObject.SetActive(true);

                // The requirement is looked up for the next level. At level 1, the card count is
                // compared with GetCardRequireByPlane(2).
                if (Constants.GetCardCollectPlane((int) Constants.currentPlane - 1) >=
                    LoadJsonUpgrade.instance.GetCardRequireByPlane(
                        Constants.GetLevelRankPlane((int) Constants.currentPlane - 1) + 1))
                {
                    btnUpgrade.GetComponent<Image>().sprite = spriteEnough;
                    txtNumberCard.text = string.Format("{0}/{1}", Constants.GetCardCollectPlane((int) Constants.currentPlane - 1),
                        LoadJsonUpgrade.instance.GetCardRequireByPlane(
                            Constants.GetLevelRankPlane((int) Constants.currentPlane - 1) + 1));
                }
                else
                {
                    btnUpgrade.GetComponent<Image>().sprite = spriteNotEnough;
                    txtNumberCard.text = string.Format("<color=red>{0}</color>/{1}", Constants.GetCardCollectPlane((int) Constants.currentPlane - 1),
                        LoadJsonUpgrade.instance.GetCardRequireByPlane(
                            Constants.GetLevelRankPlane((int) Constants.currentPlane - 1) + 1));
                }
            }
            else
            {
                txtUpgradeTier.text = string.Empty;
                // At the top rank only the collected count is shown, and the upgrade button is
                // hidden.
                txtNumberCard.text = string.Format("{0}/<color=red>Max</color>",
                    Constants.GetCardCollectPlane((int) Constants.currentPlane - 1).ToString());
                be.SetActive(true);
                btnUpgrade.gameObject.SetActive(false);
            }
        }
        else 
        {
            txtUpgradeTier.text = "[LOCKED]";
            // While locked, the count is compared with the requirement for the current level, not
            // the next one as in the unlocked branch.
            if (Constants.GetCardCollectPlane((int) Constants.currentPlane - 1) >= LoadJsonUpgrade.instance.GetCardRequireByPlane(
                    Constants.GetLevelRankPlane((int) Constants.currentPlane - 1)))
            {
                txtNumberCard.text = string.Format("{0}/{1}", Constants.GetCardCollectPlane((int) Constants.currentPlane - 1),
                    LoadJsonUpgrade.instance.GetCardRequireByPlane(
                        Constants.GetLevelRankPlane((int) Constants.currentPlane - 1)));
            }
            else
            {
                txtNumberCard.text = string.Format("<color=red>{0}</color>/{1}", Constants.GetCardCollectPlane((int) Constants.currentPlane - 1),
                    LoadJsonUpgrade.instance.GetCardRequireByPlane(
                        Constants.GetLevelRankPlane((int) Constants.currentPlane - 1)));
            }

           
            
            txtUpgrade.text = "UNLOCK";
            btnUpgrade.gameObject.SetActive(true);
            // The unlock button always gets the "enough" sprite whatever the card count, since
            // pressing it goes to the purchase flow instead of spending cards.
            btnUpgrade.GetComponent<Image>().sprite = spriteEnough;
            
        }

        listRank[Constants.GetLevelRankPlane((int) Constants.currentPlane - 1)].SetActive(true);
        // Text i-1 takes rank content entry i, so entry 0 is skipped. Tab text 0 shows entry 1,
        // and the content list needs one more entry than listContentRank. Texts beyond index 3
        // fall outside the switch and stay unchanged.
        for (int i = 1; i <= listContentRank.Count; i++)
        {
            switch (i-1)
            {
                case 0:
                    listContentRank[i-1].text = LoadJsonUpgrade.instance.GetRankContent()[i].content;
                    break;
                case 1:
                    listContentRank[i - 1].text = LoadJsonUpgrade.instance.GetRankContent()[i].content;
                    break;
                case 2:
                    listContentRank[i - 1].text = LoadJsonUpgrade.instance.GetRankContent()[i].content;
                    break;
                case 3:
                    listContentRank[i - 1].text = LoadJsonUpgrade.instance.GetRankContent()[i].content;
                    break;
            }
        }

        // Each stage is written as a space, the value and a comma, so stages 3 and 7 produce "*
        // Get cards in stage 3, 7," with a trailing comma.
        for (int i = 0; i < LoadJsonUpgrade.instance.GetListStageFindCard().Count; i++)
        {
            stageFind += string.Format(" {0},",LoadJsonUpgrade.instance.GetListStageFindCard()[i]);
        }

        txtGetInStage.text = string.Format("* Get cards in stage{0}", stageFind);
    }

    private void SetColorButton(int index)
    {
       
        // Turns every tab and content text off before activating the chosen one, so exactly one of
        // the four stays highlighted.
        for (int i = 0; i < 4; ++i)
        {
            listButtonTab[i].image.color = colorDisable;
            listContentRank[i].gameObject.SetActive(false);
        }
        listButtonTab[index].image.color = colorActive;
        listContentRank[index].gameObject.SetActive(true);
    }
    public void ClickTabRank(int index)
    {
        Debug.Log(index);
        SetColorButton(index);
    }
    private void ClickClose()
    {
        // Notifies the menu before the panel hides itself, and DisableObject runs while the panel
        // is still active so activeInHierarchy can find the shown children.
        MenuEventListener.instance.CheckActive();
        DisableObject();
        this.gameObject.SetActive(false);
    }

    private void DisableObject()
    {
        // Each loop turns off only the first active entry, which assumes SetInfo left at most one
        // plane and one rank active.
        for (int i = 0; i < listRank.Count; i++)
        {
            if (listRank[i].activeInHierarchy)
            {
                listRank[i].SetActive(false);
                break;
            }
        }
        for (int i = 0; i < listPlane.Count; i++)
        {
            if (listPlane[i].activeInHierarchy)
            {
                listPlane[i].SetActive(false);
                break;
            }
        }
        // Hidden here so that ClickUpgrade can turn it on again after its own DisableObject call.
        if (fxUpgradeRank.activeInHierarchy)
        {
            fxUpgradeRank.SetActive(false);
        }
        txtGetInStage.text = string.Empty;
    }

    public void ClickBuyCard()
    {
        MenuEventListener.instance.ClickBox();
    }

    public void ClickUpgrade()
    { 
        if (Constants.GetLockPlane((int) Constants.currentPlane - 1) == 1)
        {
            if (Constants.GetCardCollectPlane((int) Constants.currentPlane - 1) >= LoadJsonUpgrade.instance.GetCardRequireByPlane(
                    Constants.GetLevelRankPlane((int) Constants.currentPlane - 1) + 1))
            {
                // Spends the cards required for the next rank. For example, 12 collected with 10
                // required leaves 2, and the rank then rises by one.
                int cardsLeft = Constants.GetCardCollectPlane((int) Constants.currentPlane - 1) - LoadJsonUpgrade.instance.GetCardRequireByPlane(
                            Constants.GetLevelRankPlane((int) Constants.currentPlane - 1) + 1);
                // Cards are saved before the rank changes, because the requirement above is keyed
                // on the current level plus one.
                Constants.SetCardCollectPlane((int) Constants.currentPlane - 1, cardsLeft);

                int newRank = Constants.GetLevelRankPlane((int) Constants.currentPlane - 1) + 1;
                Constants.SetLevelRankPlane((int)Constants.currentPlane - 1, newRank);
                
                // Clears the old plane and rank objects, shows the upgrade effect, then rebuilds
                // the panel for the new rank.
                DisableObject();
                fxUpgradeRank.SetActive(true);
                SetInfo();
            }
            else
            {
                DialogSocial.instance.ShowDialog("Not enough card to upgrade your hero rank!");
            }
        }
        else
        {
            // For a locked plane the button acts as the unlock button and opens the plane purchase
            // flow instead.
            MenuEventListener.instance.BuyPlaneClick();
        }
    }
}
