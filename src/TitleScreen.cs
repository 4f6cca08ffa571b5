/*
 * Runs the title screen: the intro sound, the initial bottom ad, curtain tweens, a soundboard
 * button and a credits toggle. Show(false) hides the ad and plays the tweens forward. Show(true)
 * reactivates the title objects and plays the tweens in reverse. OnCurtainFinished completes
 * either way: after hiding it deactivates the objects and unpauses the game; after showing it
 * shows the bottom ad. isTransitioning, set while the screen reappears or the credits open, makes
 * Show and OnClickCredits return early.
 */
using UnityEngine;
using System.Collections;

public class TitleScreen : MonoBehaviour
{
    public UITweener[] tweens;
    public GameObject playButton;
    public GameObject title;
    public GameObject curtains;
    public GameObject credits;

    public AudioClip[] sfxStartGame;
    public AudioClip[] sfxSoundBoard;
    private AudioListener audioListener;
    private AudioSource sound;
    private int lastSoundBoardId;
    
    private bool isTransitioning;
    /// <summary>
    /// Starts true, so a Show(true) before any hide does nothing.
    /// </summary>
    private bool isShowing = true;
    
    private bool isCreditsVisible;
    
    public UITweener[] creditsTweens;
    public Credits creditsText;

    void Awake()
    {
        if (audioListener == null)
            audioListener = FindObjectOfType(typeof(AudioListener)) as AudioListener;
    }

    void Start()
    {
    	// Invoke looks the methods up by name, so renaming them silently stops these calls.
    	Invoke("InitialAd", 0.5f);

        Invoke("PlayIntroSoundeffect", 1f);
    }

    void InitialAd()
    {
        MonoSingleton<GameFlow>.Instance.adManager.ShowAd(false);
    }

    public void Show(bool show)
    {
        // Calls made mid-transition or asking for the current state are ignored.
        if (isTransitioning || isShowing == show)
            return;

        isShowing = show;

        if (show)
        {
            isTransitioning = true;
            this.Invoke("PlayIntroSoundeffect", 1f);

            curtains.SetActive(true);
            title.SetActive(true);
            playButton.SetActive(true);
            credits.SetActive(true);
            
        }
        else
        {
            MonoSingleton<GameFlow>.Instance.adManager.HideAd();
        }

        foreach (UITweener tween in tweens)
        {
            if (show)
            {
                tween.PlayReverse();
            }
            else
            {
                tween.PlayForward();
            }
        }
    }

    void PlayIntroSoundeffect()
    {
        // The intro and the soundboard stay silent in the international version.
        if (sfxStartGame.Length > 0 && !MonoSingleton<GameFlow>.Instance.isInternationalVersion)
        {
            NGUITools.PlaySound(sfxStartGame[Random.Range(0, sfxStartGame.Length)]);
        }
    }

    public void OnClickPlay()
    {
        MonoSingleton<GameFlow>.Instance.game.SetHardcoreMode(false);
        Show(false);
    }

    public void OnClickPlayHardcore()
    {
        MonoSingleton<GameFlow>.Instance.game.SetHardcoreMode(true);
        Show(false);
    }

    public void OnCurtainFinished()
    {
        isTransitioning = false;
        if (isShowing)
        {
            MonoSingleton<GameFlow>.Instance.adManager.ShowAd(false);
        }
        else
        {
            playButton.SetActive(false);
            title.SetActive(false);
            curtains.SetActive(false);
            credits.SetActive(false);
            MonoSingleton<GameFlow>.Instance.game.Pause(false);
        }
    }

    public void OnClickSoundBoard()
    {
        if (sfxSoundBoard.Length == 0 || MonoSingleton<GameFlow>.Instance.isInternationalVersion)
            return;

        // Rerolls until the clip is non-null and, when there are several clips, differs from the
        // last one. Since lastSoundBoardId starts at 0, the first press never picks clip 0 in that
        // case.
        int soundboardId;
        do
        {
            soundboardId = Random.Range(0, sfxSoundBoard.Length);
        } while ((soundboardId == lastSoundBoardId && sfxSoundBoard.Length > 1) || sfxSoundBoard[soundboardId] == null);
        lastSoundBoardId = soundboardId;

        AudioClip clip = sfxSoundBoard[soundboardId];

        // One AudioSource is added on first use and reused; Stop cuts off the clip still playing.
        if (sound == null)
            sound = gameObject.AddComponent<AudioSource>();

        sound.Stop();
        sound.pitch = 1.05f;
        sound.volume = 1.00f;
        sound.clip = clip;
        sound.Play();
    }

    public void OnClickCredits()
    {
        if (isTransitioning)
            return;
            
        // Stops any running CreditsSequence and the scroll before toggling.
        StopAllCoroutines();
    	creditsText.Stop();

    	if (!isCreditsVisible)
    	{
	        isCreditsVisible = true;
    		isTransitioning = true;
    		StartCoroutine(CreditsSequence());
    	}
    	else
    	{
    		isCreditsVisible = false;
    		// Closing plays the tweens in reverse without setting isTransitioning.
    		foreach (UITweener tween in creditsTweens)
    		{
    			tween.PlayReverse();
    		}

    	}
    }

    /// <summary>
    /// Restarts the scroll and opens the credits. Clicks are held off for 0.5 seconds. After that
    /// it checks each frame for Fire1 or a disabled scroll and closes through OnClickCredits, which
    /// also stops this coroutine.
    /// </summary>
    IEnumerator CreditsSequence()
    {
    	creditsText.Reset();

    	foreach (UITweener tween in creditsTweens)
    	{
    		tween.PlayForward();
    	}

    	yield return new WaitForSeconds(0.5f);

    	isTransitioning = false;

    	while (true)
    	{
            if (Input.GetButton("Fire1") || !creditsText.tweenScroll.enabled)
            {
                OnClickCredits();
                break;
            }
            yield return null;
    	}
    }
}
