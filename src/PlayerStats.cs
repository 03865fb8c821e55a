using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Player stat and xp module
/// </summary>
/// 
public class PlayerStats : MonoBehaviour {

    /// <summary>
    /// The current xp of player
    /// </summary>
    public float currentXp;
    /// <summary>
    /// The current bonus coins
    /// </summary>
    public int currentBonusCoins;
    /// <summary>
    /// The current xp coins
    /// </summary>
    public int currentXpCoins;
    void Start()
    {

    }

	/// <summary>
	/// Set the value of the target xp text
	/// </summary>
	public void SetTargetXp()
	{
		// Shows rounded-up current xp against the level target, e.g. "42/100".
		SingletonForScripts<References>.Instance.targetXpText.text = Mathf.Ceil(currentXp)+"/"+SingletonForScripts<LevelManager>.Instance.currentTargetXp;
	}
	/// <summary>
	/// Used to Add xp by collecting xp jellies
	/// </summary>
	public void AddXp(float xp)
	{   
		//Return if plyer is already death
		if (GetComponent<AttackController>().isDead)
		{
			return;
		}
		//If Is Not Campign Call Add Survival Xp
		if (!SingletonForScripts<LevelManager>.Instance.isCampaignMode)
		{
			AddSurvivalXp(xp);
			return;
		}
		//Else add campaing xp
		currentXp += xp;
        // Campaign xp is kept as a whole number after each gain, e.g. 12.2 + 0.5 becomes 13.
        currentXp = Mathf.Ceil(currentXp);
		//Check for rage mode will call every time
		GetComponent<AttackController>().CheckForRageMode(xp);
		SetTargetXp();
        SingletonForScripts<References>.Instance.targetXpSprite.fillAmount = currentXp / SingletonForScripts<LevelManager>.Instance.currentTargetXp;
        CheckLevelComplete();

    }

	/// <summary>
	/// Add survival xp and save in user prefs
	/// </summary>
	void AddSurvivalXp(float xp)
	{
        // The counter animates from the old stored best to the new value over 1 s with no start
        // delay.
        StartCoroutine(CoinsCounter(UserPrefs.highestEndlessXp, UserPrefs.highestEndlessXp + xp, SingletonForScripts<References>.Instance.endlessXpText, 0f, 1));
		currentXp += xp;
        // Endless xp is saved rounded up per gain, so fractional gains each add at least 1.
        UserPrefs.highestEndlessXp += Mathf.Ceil(xp);
        UserPrefs.Save();
        currentXp = Mathf.Ceil(currentXp);
		GetComponent<AttackController>().CheckForRageMode(xp);
		
	}

    /// <summary>
    /// To count coins or jelly
    /// </summary>
    IEnumerator CoinsCounter(float start, float target, Text t, float time, float duration)
    {
        yield return new WaitForSeconds(time);
        float score = 0f;
        float timer = 0f;
        while (timer < duration)
        {
            float progress = timer / duration;
            score = Mathf.Lerp(start, target, progress);
            t.text = Mathf.RoundToInt(score).ToString();

            yield return null;
            timer += Time.deltaTime;
        }
        score = target;
        t.text = Mathf.RoundToInt(score).ToString();

    }

	void StopAnimation()
	{
		SingletonForScripts<References>.Instance.endlessXpText.transform.parent.GetComponent<Animator>().enabled = false;
	}
	/// <summary>
	/// Add xp coins that will give after finishing every level
	/// </summary>
	void AddXpCoins()
	{
		// Level reward is a third of the target xp, rounded, e.g. a 100 xp target gives 33 coins.
		currentXpCoins = Mathf.RoundToInt(SingletonForScripts<LevelManager>.Instance.currentTargetXp / 3f);
	}
	/// <summary>
	/// Add bonus coins
	/// </summary>
	public void AddBonusCoins(int coins = 10)
	{
		currentBonusCoins += coins;
	}
	/// <summary>
	/// Check for complete the level
	/// </summary>
	void CheckLevelComplete()
	{
		// The isLevelComplete check stops the reward and save from running again on later xp
		// gains.
		if (currentXp >= SingletonForScripts<LevelManager>.Instance.currentTargetXp && !SingletonForScripts<LevelManager>.Instance.isLevelComplete)
		{
			//Level Complete Codes
			AddXpCoins();
            // Finishing a campaign level adds its coins, and its target xp to the stored endless xp
            // total, before saving.
            UserPrefs.totalCoins += currentXpCoins + currentBonusCoins;
            UserPrefs.highestEndlessXp += SingletonForScripts<LevelManager>.Instance.currentTargetXp;
            UserPrefs.Save();
			SingletonForScripts<References>.Instance.hud.GetComponent<CanvasGroup>().alpha = 0f;
			SingletonForScripts<SoundManager>.Instance.PlaySound(GameManager.SoundState.ROARSOUND);
			gameObject.GetComponent<Animator>().SetTrigger("ChestBeat");
			SingletonForScripts<LevelManager>.Instance.LevelCompleted();
		}
	}
}
