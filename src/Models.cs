/*
 * Runs a hidden-object scene. Start collects every active object tagged Models, marks each as
 * shown in the static GActive array and sets SaveLoad.goal to their count. Each frame, Update
 * applies GActive to those objects, plays sounds that other scripts request through the static
 * test flags, handles pausing and raycasts mouse clicks, so a found model is hidden, counted down
 * and saved. When the count runs out, the finish block shows every model again, switches the
 * finish objects, raises the stored levelS and sets the save flag. level1 and level10 read GActive
 * and objneedshow, so this Start must have run before they use them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using GoogleMobileAds.Api;
using GoogleMobileAds.Common;



public class Models : MonoBehaviour
{
    /// <summary>
    /// Filled once in Start; index i here matches GActive[i] and images[i] in the level scripts.
    /// </summary>
    static public GameObject[] objneedshow = null;
    /// <summary>
    /// True means the model at the same index is still to be found; static, so level scripts read
    /// it and Update applies it every frame.
    /// </summary>
    static public bool[] GActive;
    bool hasShownAdOneTime = false;

    private InterstitialAd interstitial;
    /// <summary>
    /// Other scripts set one of these to ask for a sound; Update plays the matching clip and clears
    /// the flag.
    /// </summary>
    static public bool testSoundCraft, testSoundNo, testSoundWork;

    private bool isPause;
    public GameObject pause;

    public GameObject[] finish = new GameObject[2];
    public AudioSource sounds, music;
    public AudioClip yes, no, final, clickWork, craft;
    float timer = 0.1f;
    public GameObject CameraQuality;
    public ParticleSystem particleWork;







    void Awake()
    {
        Application.targetFrameRate = 300;
    }



    void Start()
    {
        // The ad is requested before anything else so it has three seconds to load; Invoke then
        // calls showInterstitialAd by name.
        RequestInterstitialAds();
        if (!hasShownAdOneTime)
        {
            hasShownAdOneTime = true;
            Invoke("showInterstitialAd", 3);
        }
        // FindGameObjectsWithTag returns only active objects, so a model already disabled here is
        // never counted in the goal.
        objneedshow = GameObject.FindGameObjectsWithTag("Models");
        GActive = new bool[objneedshow.Length];

        for (int i = 0; i < GActive.Length; i++)
        {
            GActive[i] = true;
        }

        SaveLoad.goal = objneedshow.Length;

    }



    /// <summary>
    /// If the ad has not loaded by now nothing tries again, so the scene runs without one.
    /// </summary>
    public void showInterstitialAd()
    {
        //IMPORTANT ! Check if the video is loaded or not, otherwise will crash your game
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
    private void RequestInterstitialAds()
    {

        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";


        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);


        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }






    void Update()
    {

        if (timer >= 0)
        {
            timer -= Time.deltaTime;
            // A slow frame that would step past the whole window stops on 0, so the window still runs.
            if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;
        }


        // With frames of 0.015 s the timer goes 0.085, 0.07, 0.055, 0.04, 0.025, 0.01, then
        // -0.005; the effects are applied on the 0.04, 0.025 and 0.01 frames and never again, so
        // later pref changes are not picked up here.
        if (timer <= 0.05f && timer >= 0)
        {
            // GetInt returns 0 for a missing key, so each effect stays off until its key is stored
            // as 1.
            if (PlayerPrefs.GetInt("bloom") == 1)
            {
                CameraQuality.GetComponent<UnityStandardAssets.CinematicEffects.Bloom>().enabled = true;
            }
            else
            {
                CameraQuality.GetComponent<UnityStandardAssets.CinematicEffects.Bloom>().enabled = false;
            }

            if (PlayerPrefs.GetInt("dof") == 1)
            {
                CameraQuality.GetComponent<UnityStandardAssets.CinematicEffects.DepthOfField>().enabled = true;
            }
            else
            {
                CameraQuality.GetComponent<UnityStandardAssets.CinematicEffects.DepthOfField>().enabled = false;
            }

            if (PlayerPrefs.GetInt("mb") == 1)
            {
                CameraQuality.GetComponent<UnityStandardAssets.CinematicEffects.MotionBlur>().enabled = true;
            }
            else
            {
                CameraQuality.GetComponent<UnityStandardAssets.CinematicEffects.MotionBlur>().enabled = false;
            }
        }

        // Each Play replaces the clip set just before, so if several flags are set in one frame
        // only the last is heard: work over craft over no.
        if (testSoundNo)
        {
            sounds.clip = no;
            sounds.Play();
            testSoundNo = false;
        }
        if (testSoundCraft)
        {
            sounds.clip = craft;
            sounds.Play();
            testSoundCraft = false;
        }
        if (testSoundWork)
        {
            sounds.clip = clickWork;
            sounds.Play();
            testSoundWork = false;
        }

        for (int i = 0; i < GActive.Length; i++)
        {
            objneedshow[i].SetActive(GActive[i]);
        }

        // GetKey stays true while the key is held; isPause stops this from running again, and
        // since Update still runs at timeScale 0, only btn_resumeMenu unpauses.
        if (Input.GetKey(KeyCode.Escape) && !isPause)
        {
            Time.timeScale = 0;
            pause.SetActive(true);
            isPause = true;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (objneedshow.Length > 0)
            {


                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1000))
                {
                    if (hit.collider.gameObject.CompareTag("Models"))
                    {
                        for (int i = 0; i < objneedshow.Length; i++)
                        {
                            if (objneedshow[i] == hit.collider.gameObject)
                            {
                                Instantiate(particleWork, hit.collider.gameObject.transform.position, hit.collider.gameObject.transform.rotation);
                                sounds.clip = yes;
                                sounds.Play();
                                SaveLoad.goal -= 1;
                                GActive[i] = false;
                                hit.collider.gameObject.SetActive(false);

                                SaveLoad.testSave = true;

                                // Turning 0 into -1 makes the finish block at the end of this same
                                // Update run; with 3 models the finds take goal 3 to 2, 1, 0, and
                                // 0 becomes -1.
                                if (SaveLoad.goal == 0)
                                {
                                    SaveLoad.goal = -1;
                                }



                                break;
                            }

                        }
                    }
                    // Work hits only get the click sound here; level10 handles what they do, so
                    // its Work taps also sound through this line.
                    if (hit.collider.gameObject.CompareTag("Work"))
                    {
                        sounds.clip = clickWork;
                        sounds.Play();
                    }
                    if (hit.collider.gameObject.CompareTag("Final"))
                    {
                        btn_finish();
                    }
                }
            }
        }

        // Setting GActive back to all true shows every model again on the next pass, and moving
        // goal off -1 keeps this block from repeating on the next frame.
        if (SaveLoad.goal == -1)
        {
            GActive = new bool[objneedshow.Length];
            for (int i = 0; i < GActive.Length; i++)
            {
                GActive[i] = true;
            }
            OrbitCam.testFinishDistance = true;
            finish[0].SetActive(false);
            finish[2].SetActive(true);
            music.Stop();
            sounds.clip = final;
            sounds.Play();
            SaveLoad.goal = 228;
            PlayerPrefs.SetInt("levelS", PlayerPrefs.GetInt("levelS") + 1);
            SaveLoad.testSave = true;
            Debug.Log("End");
        }

    }

    /// <summary>
    /// Loads the scene whose build index is the stored levelS, which the finish block raised; at
    /// 11, a load of scene 0 is requested as well.
    /// </summary>
    public void btn_finish()
    {
        finish[1].SetActive(true);
        SceneManager.LoadScene(PlayerPrefs.GetInt("levelS"));
        if (PlayerPrefs.GetInt("levelS") == 11) SceneManager.LoadScene(0);
    }

    public void btn_exitMenu()
    {
        SceneManager.LoadScene(0);
    }
    public void btn_resumeMenu()
    {

        // Undoes the timeScale 0 set by btn_pause or Escape.
        Time.timeScale = 1;
        pause.SetActive(false);
        isPause = false;
    }

    public void btn_pause()
    {
        if (!isPause)
        {
            Time.timeScale = 0;
            pause.SetActive(true);
            isPause = true;
        }
    }



}
