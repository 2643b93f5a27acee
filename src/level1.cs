/*
 * Runs the first level's tutorial. Start fills two text objects with tutorial text for the stored
 * language value, then either sets SaveLoad.testLoad and clears the Conts flag, or sets
 * SaveLoad.testSave. Each frame, Update sets the listener volume, applies Models.GActive to the
 * models and their matching images, and moves the hint panels along by a count of touch hits. It
 * also reacts to taps on a few scene objects.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
public class level1 : MonoBehaviour
{
    /// <summary>
    /// Counts raycast hits from touches that began. From 1 the first hint panel is swapped for the
    /// second; from 2 the remaining panels are hidden.
    /// </summary>
    int tutor = 0;

    bool hasShownAdOneTime = false;

    private InterstitialAd interstitial;

    public GameObject[] working = new GameObject[5];
    public GameObject[] images = new GameObject[2];
    public GameObject[] tutors = new GameObject[4];
    // Use this for initialization


    void Start()
    {
      
        // Language values other than 2, 3 and 4 leave both texts as they are in the scene.
        if (PlayerPrefs.GetInt("language") == 2)
        {
            working[5].GetComponent<Text>().text = "Добро пожаловать в игру - FindPixel. \n \n Два пальца - осматривать окружение. \n \n Слева полоса прозрачная - отдаление / приближение. \n \n  \n \n Клик - Далее...";

            working[6].GetComponent<Text>().text = "Вам нужно находить предметы в комнатах, взаимодействуя с окружением комнаты. \n \n Попробуйте найти предметы в рамках ниже, открывайте шкаф, двигайте книги... \n \n Клик - Далее...";

        }

        if (PlayerPrefs.GetInt("language") == 4) 
        { 
            working[5].GetComponent<Text>().text = "欢迎来到游戏 - FindPixel。 \n \n 两根手指 - 检查环境。 \n \n 左边带是透明的 - 距离/方法。 \n \n \n \n 点击 - 更多...";

            working[6].GetComponent<Text>().text = "你需要在房间里找到物体，与房间的环境相互作用。\n \n 尝试找到底部的物体，打开橱柜，移动书籍... \n \n 点击下一步...";

        }

        if (PlayerPrefs.GetInt("language") == 3)
        {
            working[5].GetComponent<Text>().text = "Willkommen im Spiel - FindPixel. \n \n Zwei Finger - um die Umgebung zu inspizieren. \n \n Linkes Band ist transparent - Entfernung / Annäherung. \n \n \n \n Klicken Sie auf - Mehr ...";

            working[6].GetComponent<Text>().text = "Sie müssen Objekte in den Räumen finden, die mit der Umgebung des Raums interagieren. \n \n Versuche die Objekte im Boden zu finden, öffne den Schrank, verschiebe die Bücher... \n \n Weiter klicken ...";


        }


        // Conts is set back to 0 once read, so only the next entry after it was set takes this
        // branch; testLoad ends up true.
        if (PlayerPrefs.GetInt("Conts") == 1)
        {
            SaveLoad.testLoad = false;
            SaveLoad.testLoad = true;
            PlayerPrefs.SetInt("Conts", 0);
            Debug.Log("LOAD");
        }
        else
        {
            SaveLoad.testSave = true;
            Debug.Log("NEW");
        }
    }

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
    // Update is called once per frame
    void Update()
    {
        // GetFloat returns 0 for a missing key, so the game is silent until Volume has been
        // stored.
        AudioListener.volume = PlayerPrefs.GetFloat("Volume");

        // Relies on Models.Start having filled the static arrays; images needs one entry per
        // model, in objneedshow's order.
        for (int i = 0; i < Models.GActive.Length; i++)
        {
            Models.objneedshow[i].SetActive(Models.GActive[i]);
            images[i].SetActive(Models.GActive[i]);
        }

        if (tutor >= 1)
        {
            tutors[0].SetActive(false);
            tutors[1].SetActive(true);
        }
        // Both blocks run once tutor reaches 2, and this one must come second, because the block
        // above turns tutors[1] back on every frame.
        if (tutor >= 2)
        {
            tutors[1].SetActive(false);
            tutors[2].SetActive(false);
            tutors[3].SetActive(false);
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {

                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit, 1000))
                {
                    // Together these form a toggle: after working[0] is tapped the hit is still
                    // working[0], so the second check does not swap it back during the same touch.
                    if (hit.collider.gameObject == working[0])
                    {
                        working[0].SetActive(false);
                        working[1].SetActive(true);
                    }
                    if (hit.collider.gameObject == working[1])
                    {
                        working[1].SetActive(false);
                        working[0].SetActive(true);
                    }

                    if (hit.collider.gameObject == working[4])
                    {
                        // Only the first tap, while working[2] is still shown, moves working[4]
                        // down by 0.5; later taps find it hidden and leave the position alone.
                        if (working[2].activeInHierarchy)
                            working[4].transform.position += new Vector3(0, -0.5f, 0);

                        working[2].SetActive(false);
                        working[3].SetActive(true);
                    }
                    // Any hit counts, not only the hint panels, and each touch that begins counts
                    // on its own, so two fingers landing in one frame add 2.
                    tutor += 1;
                }
            }
        }
    }
}
