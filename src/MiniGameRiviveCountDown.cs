/*
 * A revive panel whose price on each enable is (ReviveCount + 1) × 10, so 10 for the first revive
 * and 20 for the second. Its fill follows the static Progress. A click with enough money counts
 * the revive, sets the state back to Diving and calls BoomItem; otherwise it shows NoMoneyConfirm
 * and pauses the game.
 */
using UnityEngine;
public class MiniGameRiviveCountDown : MonoBehaviour {
    public UISprite BG;
    public UISprite FG;
    public UILabel Prize;
    public GameObject NoMoneyConfirm;
    private float mTimeRemain;
    private MiniGameData mgd;
	public static float Progress = 0;
	int cost;
	// Use this for initialization
	void Start () {
        mgd = MiniGameData.Instance;
	}
	void OnEnable()
	{
		// OnEnable runs before Start on first activation, so Start is called here to set mgd
		// before ReviveCount is read.
		Start();
		cost = (mgd.ReviveCount + 1) * 10;
		Prize.text = cost.ToString();
	}
	// Update is called once per frame
	void Update () {
        mTimeRemain -= Time.deltaTime;
        // Progress is clamped to 0 to 1 before it becomes the fill amount.
        FG.fillAmount = Mathf.Clamp01(Progress);
	}
    void OnClick()
    {
		if(DataManager.Instance.GetMyGameData().money >= cost){
			MiniGameData.Instance.ReviveCount++;
	        mgd.State = GameState.Diving;
	        MiniGameSkillManager.Instance.BoomItem();
		}else{
	        NoMoneyConfirm.SetActive(true);
	        mgd.IsPauseGaming = true;
		}
	}
}
