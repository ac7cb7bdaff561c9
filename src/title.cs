/*
 * Title screen that shows Japanese or English Play and End buttons according to the system
 * language. Each button plays a click sound, then either loads the game scene or quits.
 */
using UnityEngine.UI;
using UnityEngine;
using GoogleMobileAds.Api;

public class title : MonoBehaviour
{
    public Button B_PLAY_J;
    public Button B_PLAY_E;
    public Button B_END_J;
    public Button B_END_E;
    public BannerView bannerView;


    public AudioClip au_button;
    public AudioSource audioSource;
    private Vector3 V_away = new Vector3(8000, 8000, 0);
    private int l_flag;

    

    // Use this for initialization
    void Start()
    {
        //create new button event on Play
        B_PLAY_J.onClick.AddListener(TaskOnClick_play);
        B_PLAY_E.onClick.AddListener(TaskOnClick_play);

        //create new button event on End
        B_END_J.onClick.AddListener(TaskOnClick_end);
        B_END_E.onClick.AddListener(TaskOnClick_end);

        
        // Awake has already set l_flag. At 0 (Japanese) the English pair is moved far off-screen,
        // and otherwise the Japanese pair is.
        if (l_flag == 0)
        {
            
            B_PLAY_E.transform.localPosition = V_away;
            B_END_E.transform.localPosition = V_away;
        }
        else
        {
            B_PLAY_J.transform.localPosition = V_away;
            B_END_J.transform.localPosition = V_away;
        }
        


    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Awake()
    {
        audioSource = this.gameObject.GetComponent<AudioSource>();
        l_flag = 0;
        // Any language except Japanese selects the English buttons.
        if (Application.systemLanguage.ToString() != "Japanese")
        {
            l_flag = 1;
        }

    }

    void TaskOnClick_play()
    {
        audioSource.clip = au_button;
        audioSource.Play();
        // Loads the scene named game.
        Application.LoadLevel("game");
    }
    void TaskOnClick_end()
    {
        audioSource.clip = au_button;
        audioSource.Play();
        // Quit has no effect inside the Unity editor.
        Application.Quit();

    }
}
