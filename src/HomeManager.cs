using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

//<summary>
//This Class Handles the usage of the Home Page most using DOTween animations
//This also handles the loading of the game.
//</summary>

public partial class HomeManager : MonoBehaviour
{
    public static HomeManager Instance;

    [Header("Canvas Panels")]
    public GameObject[] CanvasPanel;

    [Header("Currency")]
    public float GameCurrencyF;
    public Text GameCurrency;

    [Header("Page Animations")]
    public DOTweenAnimation[] HomePage;
    public DOTweenAnimation[] GameInfo;
    public DOTweenAnimation[] GameOption;
    public DOTweenAnimation[] ModePage;
    public DOTweenAnimation[] Loading;
    public DOTweenAnimation[] StorePage;
    public DOTweenAnimation[] ExitPage;

    [Header("Loading")]
    public Button m_Button;
    public Text m_Text;

    [Header("Debug")]
    public bool DebugOn;

    private int CurrentId;
    private AsyncOperation async;

    //Start and Assign instance
    private void Awake()
    {
        // The last HomeManager to wake becomes Instance.
        Instance = this;
    }

    private void Start()
    {
        HomeStart();

        m_Button.onClick.AddListener(LoadButton);
    }


    //HomeMenu Start Update
    private void HomeStart()
    {
        SetPanel(0);

        // On first launch the starting GameCurrencyF is written to PlayerPrefs. After that the
        // stored value replaces it.
        if (PlayerPrefs.HasKey("Currency"))
        {
            GameCurrencyF = PlayerPrefs.GetFloat("Currency");
        }
        else
        {
            PlayerPrefs.SetFloat("Currency", GameCurrencyF);
        }

        GameCurrency.text = GameCurrencyF.ToString();
    }


    //Call this Coroutine
    public void LoadGarage()
    {
        StartCoroutine("GameStart");
    }

    public void LoadSceneNum(int num)
    {
        SceneManager.LoadScene(num);
    }

    //Handles the usage of the Canvas Panel for turning on a Panel
    public void SetPanel(int Num)
    {
        // Other panels are not switched off here, so any panel opened before stays active.
        CanvasPanel[Num].SetActive(true);
        CurrentId = Num;

        DoAnimation(Num);
    }


    //Handles the Animations within the Canvas Panel for playing the animation for each panel
    public void DoAnimation(int num)
    {
        // All page groups are rolled back and hidden before the chosen one plays, so only one
        // group is shown animating. The Loading group is not reset here.
        DoReset();

        switch (num)
        {
            // Index 0, which HomeStart uses, falls to default and plays HomePage, the same as
            // index 1.
            case 1:
                {
                    DoPlayAnime(HomePage);
                    break;
                }

            case 2:
                {
                    DoPlayAnime(GameInfo);
                    break;
                }

            case 3:
                {
                    DoPlayAnime(GameOption);
                    break;
                }

            case 4:
                {
                    DoPlayAnime(Loading);
                    break;
                }

            case 5:
                {
                    DoPlayAnime(StorePage);
                    break;
                }

            case 6:
                {
                    DoPlayAnime(ExitPage);
                    break;
                }

            default:
                {
                    DoPlayAnime(HomePage);
                    break;
                }
        }
    }


    //Resets the animation to the first frame
    public void DoReset()
    {
        DoReset(HomePage);
        DoReset(GameInfo);
        DoReset(GameOption);
        DoReset(StorePage);
        DoReset(ModePage);
        DoReset(ExitPage);
    }

    
    //Function for resetting the DOTween
    void DoReset(DOTweenAnimation[] anime)
    {
        foreach (var child in anime)
        {
            if (child.gameObject.activeInHierarchy)
            {
                child.gameObject.SetActive(false);
            }

            // Playing backwards on an object that is already inactive returns the tween to its
            // start, ready for the next DOPlayForward.
            child.DOPlayBackwards();
        }
    }


    //Function for Playing the DOTween Animation
    void DoPlayAnime(DOTweenAnimation[] anime)
    {
        foreach (var child in anime)
        {
            if (child.gameObject.activeInHierarchy == false)
            {
                child.gameObject.SetActive(true);
            }

            child.DOPlayForward();
        }
     }



    //This is where Money Handled
    public void FreeCash(float num)
    {
        GameCurrencyF += num;

        // Every change is written straight to PlayerPrefs, so the balance survives the next
        // launch.
        PlayerPrefs.SetFloat("Currency", GameCurrencyF);

        GameCurrency.text = GameCurrencyF.ToString();
    }  


    //Loads a Level (Note not used)
    IEnumerator LoadALevel(string levelName)
    {
        async = Application.LoadLevelAsync(levelName);
        yield return async;
    }


    //Handles the Game Start Coroutine
    IEnumerator GameStart()
    {
        if(DebugOn == true) { Debug.Log("Loading start");  }
        // Panel 4 plays the Loading animation while the scene loads in the background.
        SetPanel(4);

        AsyncOperation async = Application.LoadLevelAsync("Play(RCC)");

        yield return async;

        if (DebugOn == true) { Debug.Log("Loading complete");  }
    }


    //Button Assigned ON Click Function
    public void LoadButton()
    {
        StartCoroutine(LoadScene());
    }


    //Load the scene with Show Progress
    IEnumerator LoadScene()
    {
        // Waiting one frame lets the button click finish before loading starts.
        yield return null;

        AsyncOperation operation = SceneManager.LoadSceneAsync("Play(RCC)");
        // With activation held back, Unity reports progress up to 0.9 and isDone stays false until
        // activation is allowed. That is why the loop waits at 0.9 for the space bar.
        operation.allowSceneActivation = false; //Disables whether seen can be show and run 

        Debug.Log("Pro :" + operation.progress);

        while (!operation.isDone)
        {
            m_Text.text  = "Loading progress: " + (operation.progress * 100) + "%";

            if (operation.progress >= 0.9f)
            {
                m_Text.text = "Press the space bar to continue";

                if (Input.GetKeyDown(KeyCode.Space))
                {
                    operation.allowSceneActivation = true;
                }
            }
            yield return null;
        }
       
    }



}
