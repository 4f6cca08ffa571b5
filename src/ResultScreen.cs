/*
 * Runs the end-of-run panel. Show(true) shows either the upsell panel or the top-scores panel and
 * plays the shoe drop. It saves the run's distance as a score, shows the run and the best in
 * metres (distance / 100), shows the top ad and plays the panel in. Show(false) plays it back, and
 * OnFadeOutComplete deactivates the object. isTransitioning blocks the buttons until that
 * callback. Holding the score for over five seconds resets saved scores.
 */
using UnityEngine;

public class ResultScreen : MonoBehaviour
{
	const int MAX_NUM_SCORES = 5;
	const float SCORE_RESET_TIME = 5f;

	public UILabel score;
	public UILabel record;
	public TopScores PanelTopScores;
	public Upsell PanelUpsell;
    public UITweener RedShoesDropTween;
    public Transform PlayAgainButton;

	private bool isShowing;
	private bool isTransitioning;
	private float scoreResetTimer;
	private bool isScorePressed;

	void Update()
	{
		if (isScorePressed)
		{
			// Time builds up only while held; releasing before five seconds cancels, and a new
			// press starts from zero.
			scoreResetTimer += Time.deltaTime;

			if (scoreResetTimer > SCORE_RESET_TIME)
			{
				MonoSingleton<GameData>.Instance.ResetScores();
				isScorePressed = false;
				Debug.Log("ResetScores");
			}
		}
	}

	void Awake()
	{
	    PanelUpsell.Show(true);
	}

	public void Show(bool show)
	{
		isShowing = show;
		isTransitioning = true;

		if (show == true)
		{
			PanelUpsell.Show(PanelUpsell.isUpsellAvailable);
			PanelTopScores.Show(!PanelUpsell.isUpsellAvailable);

            PanelUpsell.gameObject.SetActive(PanelUpsell.isUpsellAvailable);
            PanelTopScores.gameObject.SetActive(!PanelUpsell.isUpsellAvailable);

            RedShoesDropTween.ResetToBeginning();
            RedShoesDropTween.PlayForward();
		
			// The score is saved before it is read back, and AddScore sorts in descending order,
			// so scores[0] already includes this run. For example, 45678 shows 456m.
			float distance = MonoSingleton<GameFlow>.Instance.game.distanceTraveled;
			MonoSingleton<GameData>.Instance.AddScore(distance);
			var scores = MonoSingleton<GameData>.Instance.GetScores();
		
			score.text = Mathf.Floor(distance / 100) + "m";
			record.text = Mathf.Floor(scores[0] / 100) + "m";
		
			if (PanelTopScores.enabled)
				PanelTopScores.UpdateScores();
				
			
			MonoSingleton<GameFlow>.Instance.adManager.ShowAd (true);
			
			gameObject.SetActive(true);
			GetComponent<UITweener>().PlayForward();
		}
		else
		{
			GetComponent<UITweener>().PlayReverse();
		}
	}

	public void OnFadeOutComplete()
	{
		// Reached at the end of either direction; only a hide deactivates the object.
		isTransitioning = false;
		if (!isShowing)
		{
			gameObject.SetActive(false);
		}
	}

	public void OnClickRestart()
	{
		if (isTransitioning)
			return;
		MonoSingleton<GameFlow>.Instance.adManager.HideAd();
		MonoSingleton<GameFlow>.Instance.ShowResultScreen(false);
	}

	public void OnClickLeaderboards()
	{
		if (isTransitioning)
			return;

		MonoSingleton<GameFlow>.Instance.socialManager.ShowLeaderboard();
	}

	public void OnScorePress()
	{
		isScorePressed = true;
		scoreResetTimer = 0f;
	}

	public void OnScoreRelease()
	{
		isScorePressed = false;
	}
}
