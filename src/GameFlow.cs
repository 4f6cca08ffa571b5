/*
 * Links the game to its screens as a singleton. Awake fills any unassigned reference by searching
 * the scene and sets international mode from the system language. Start shows the title screen and
 * leaves the game reset and paused. Showing or hiding the title pauses or resumes the game, but
 * only while the result screen is not up. Hiding the result screen resets the game.
 */
using UnityEngine;

public class GameFlow : MonoSingleton<GameFlow>
{
    public Game game;

    public ResultScreen resultscreen;
    public TitleScreen titlescreen;
    public FlurryAdManager adManager;
    public SocialManager socialManager;
    public GameObject hud;
    public TutorialScreen tutorial;

    private bool isResultscreenActive = false;

    private bool m_IsInternationalVersion = false;

    public bool isInternationalVersion
    {
        get
        {
            return m_IsInternationalVersion;
        }
    } 

    void Awake()
    {
        Application.targetFrameRate = 60;

        if (game == null)
            game = FindObjectOfType(typeof(Game)) as Game;

        if (resultscreen == null)
            resultscreen = FindObjectOfType(typeof(ResultScreen)) as ResultScreen;

        if (titlescreen == null)
            titlescreen = FindObjectOfType(typeof(TitleScreen)) as TitleScreen;

        if (socialManager == null)
            socialManager = FindObjectOfType(typeof(SocialManager)) as SocialManager;

        // Any system language other than Dutch counts as international.
        if (Application.systemLanguage != SystemLanguage.Dutch)
        {
            m_IsInternationalVersion = true;
        }
    }

	void Start()
    {
        titlescreen.gameObject.SetActive(true);
        game.Reset();
        game.Pause(true);
    }

    public void HideTitleScreen()
    {
        TitleScreen(false);
    }

    public void ShowTitleScreen()
    {
        TitleScreen(true);
    }

    /// <summary>
    /// While results are showing, this method does nothing. That keeps the game paused and the
    /// title hidden behind the result screen.
    /// </summary>
    void TitleScreen(bool show = true)
    {
        if (!isResultscreenActive)
        {
            game.Pause(show);
            titlescreen.Show(show);
            if (tutorial.isShowing)
            {
                tutorial.Hide();
            }
        }
    }
        

    public void ShowResultScreen(bool show = true)
    {
        isResultscreenActive = show;
        resultscreen.gameObject.SetActive(true);
        resultscreen.Show(show);
        if (show == false)
        {
            game.Reset();
        }
    }

    /// <summary>
    /// Showing plays the HUD tween in reverse and hiding plays it forward, so the tween's forward
    /// direction leads to the hidden state.
    /// </summary>
    public void ShowHud(bool show)
    {
        if(show)
        {
            hud.GetComponent<UITweener>().PlayReverse();
        }
        else
        {
            hud.GetComponent<UITweener>().PlayForward();
        }
    }


    /// <summary>
    /// Unity sends this message when the application pauses or resumes. Outside the result screen,
    /// either case brings back the title and pauses the game.
    /// </summary>
    void OnApplicationPause()
    {
        if (isResultscreenActive == false)
        {
            ShowTitleScreen();
        }
    }

    public void ShowTutorial()
    {
        tutorial.Show();
    }
    void Update()
    {
        // On Android the back button arrives as Escape, so it quits too.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
