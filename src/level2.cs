/*
 * Runs a tutorial level. Start replaces two tutorial texts with Russian, German or Chinese when
 * the language key is 2, 3 or 4, and it flags a load or a new save. Update mirrors Models.GActive,
 * shows or hides the tutorial panels, and turns mouse clicks into raycasts that swap paired
 * objects in working. Clicking working[10] reveals the item slot working[11]; btn_curica arms it,
 * and the next click that hits a collider either uses it on working[14], which moves working[15]
 * into place, or disarms it. Keeping working[6] on for 5 seconds swaps working[12] for
 * working[13].
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class level2 : MonoBehaviour {
	/// <summary>
	/// Holds the seconds left while working[6] is active; it is reset to 5 whenever working[6] is
	/// off or the count has gone below zero.
	/// </summary>
	public float timer;
	public GameObject[] working = new GameObject[16];
	public GameObject[] images = new GameObject[2];
	public GameObject[] tutors = new GameObject[3];

	private bool isCurica;

	private bool hasShownAdOneTime;
	InterstitialAd interstitial; 
	/// <summary>
	/// Stays 0 until the first click that hits a collider; 1 hides the panels every frame and 2
	/// shows three of them.
	/// </summary>
	private int tutor;


	void Start () 
	{
		
		// Any other language value leaves the texts as they are in the scene.
		if (PlayerPrefs.GetInt ("language") == 2) {
			working [16].GetComponent<UnityEngine.UI.Text>().text = "Иногда нужно находить предметы с указаным цветом. \n" +
				" \n " +
				"Чтобы добиться такого цвета нужно логически подумать что можно сделать. \n" +
				" \n " +
				"Например, пожарить курицу?! \n" +
				" \n " +
				"Клик - Далее...";
			working [17].GetComponent<UnityEngine.UI.Text>().text = "Это что-то вроде инвентаря. \n" +
				" \n " +
				"Нажми на предмет, а затем нажми на то место куда его нужно применить. \n" +
				" \n " +
				"Если применишь сырую курицу на правильное место, то увидишь результат, если нет то ничего не произойдет и она останется тут. \n" +
				" \n " +
				"Клик - Далее...";
		}
		if (PlayerPrefs.GetInt ("language") == 3) {
			working [16].GetComponent<UnityEngine.UI.Text>().text = "Manchmal müssen Sie Objekte mit der angegebenen Farbe finden. \n" +
				" \n " +
				"Um diese Farbe zu erreichen, müssen Sie logisch denken, was Sie tun können. \n" +
				" \n " +
				"Zum Beispiel, Braten Huhn ? ! \n" +
				" \n " +
				"Klick - Mehr...";
			working [17].GetComponent<UnityEngine.UI.Text>().text = "Es ist eine Art Inventar.\n" +
				" \n " +
				"Klicken Sie auf den Artikel und dann auf den Artikel, auf den er angewendet werden soll. \n" +
				" \n " +
				"Wenn Sie das rohe Hühnchen an den richtigen Platz bringen, werden Sie das Ergebnis sehen, wenn nicht, dann wird nichts passieren und es wird hier bleiben. \n" +
				" \n " +
				"Klick - Mehr...";
		}
		if (PlayerPrefs.GetInt ("language") == 4) {
			working [16].GetComponent<UnityEngine.UI.Text>().text = "有时你需要找到具有指定颜色的对象。\n" +
				" \n" +
				" 要实现这种颜色，你需要在逻辑上思考你能做什么。 \n" +
				" \n" +
				" 例如，炸鸡？ \n" +
				" \n" +
				" 点击 - 更多...";
			working [17].GetComponent<UnityEngine.UI.Text>().text = "这是一种库存。\n" +
				" \n" +
				" 单击该项目，然后单击应该应用的项目。\n" +
				" \n" +
				" 如果你将生鸡肉应用到正确的地方，你会看到结果，如果没有，那么什么都不会发生，它会留在这里。\n" +
				" \n" +
				" 点击 - 更多...";
		}
		if (PlayerPrefs.GetInt ("Conts") == 1) {
			SaveLoad.testLoad = false;
			SaveLoad.testLoad = true;
			PlayerPrefs.SetInt ("Conts", 0);
			Debug.Log ("LOAD");
		} else {
			SaveLoad.testSave = true;
			Debug.Log ("NEW");
		}
	}


	public void showInterstitialAd() 
	{
		// interstitial is only set by RequestInterstitialAds, so that method must run first; a
		// call made before the ad has loaded does nothing.
		if (interstitial.IsLoaded())
			interstitial.Show();
	}

	/// <summary>
	/// Creates a new interstitial for the unit id and starts loading it with a default request; the
	/// load completes later, which IsLoaded reports.
	/// </summary>
	private void RequestInterstitialAds() 
	{

		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);

	}
	void Update () {

		AudioListener.volume = PlayerPrefs.GetFloat ("Volume");
		if (tutor == 1 ) 
		{
			tutors [0].SetActive (false);
			tutors [1].SetActive (false);
			tutors [2].SetActive (false);
			tutors [3].SetActive (false);
		}
		// Panel 1 is not turned on here. The panels stay shown until the next click that hits a
		// collider other than working[10], which sets tutor back to 1.
		if (tutor == 2) {
			tutors [0].SetActive (true);
			tutors [2].SetActive (true);
			tutors [3].SetActive (true);
		}
		for (int i = 0; i < Models.GActive.Length; i++)
		{
			Models.objneedshow[i].SetActive(Models.GActive[i]);
			images[i].SetActive(Models.GActive[i]);
		}
		// Once the count goes below zero, this condition fails and the else branch reloads 5. With
		// working[6] kept on, the window therefore comes round again about every 5 seconds.
		if (working [6].activeInHierarchy && timer >= 0) {
			timer -= Time.deltaTime;
			// A slow frame that would step past the whole window stops on 0, so the window still runs.
			if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;
		} else {
			timer = 5f;
		}
		if (timer <= 0.05f && timer >= 0) {
			working [12].SetActive (false);
			working [13].SetActive (true);
		}
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, 1000)) 
			{
				// Set before the checks, so a click on working[10] later in this block still ends
				// with tutor = 2.
				tutor = 1;

				// Each pair, from 0/1 through 8/9, swaps on click; the check for the second object
				// of a pair cannot fire on the same click, as hit still names the first.
				if (hit.collider.gameObject == working[0]) 
				{ working[0].SetActive(false);
					working[1].SetActive(true);
				}
				if (hit.collider.gameObject == working[1]) 
				{ working[1].SetActive(false);
					working[0].SetActive(true);
				}
				if (hit.collider.gameObject == working[2]) 
				{ working[2].SetActive(false);
					working[3].SetActive(true);
				}
				if (hit.collider.gameObject == working[3]) 
				{ working[3].SetActive(false);
					working[2].SetActive(true);
				}
				if (hit.collider.gameObject == working[4]) 
				{ working[4].SetActive(false);
					working[5].SetActive(true);
				}
				if (hit.collider.gameObject == working[5]) 
				{ working[5].SetActive(false);
					working[4].SetActive(true);
				}
				if (hit.collider.gameObject == working[6]) 
				{ working[6].SetActive(false);
					working[7].SetActive(true);
				}
				if (hit.collider.gameObject == working[7]) 
				{ working[7].SetActive(false);
					working[6].SetActive(true);
				}
				if (hit.collider.gameObject == working[8]) 
				{ working[8].SetActive(false);
					working[9].SetActive(true);
				}
				if (hit.collider.gameObject == working[9]) 
				{ working[9].SetActive(false);
					working[8].SetActive(true);
				}
				if (hit.collider.gameObject == working[10]) { 
					working [10].SetActive (false);
					working [11].SetActive (true);
					tutor = 2;
				} 
				// When armed and hitting working[14], this hides the slot and the target and moves
				// working[15] to a fixed position. Armed and hitting anything else disarms the
				// item, resets the tint and raises the no sound. A click that hits nothing leaves
				// it armed.
				if (hit.collider.gameObject == working[14] && isCurica) { 
					working [11].SetActive (false);
					working [14].SetActive (false);
					isCurica = false;
					working [15].transform.position = new Vector3 (14f, 6.5f, -40f);
				}else if(isCurica && hit.collider.gameObject != working[14])
				{
					isCurica = false;
					working [11].GetComponent<UnityEngine.UI.Image>().color = Color.white;
					Models.testSoundNo = true;
				}


			}

		}




	}
	/// <summary>
	/// Arms the item in working[11] for the next click that hits a collider and tints its slot
	/// green.
	/// </summary>
	public void btn_curica()
	{
		working [11].GetComponent<UnityEngine.UI.Image>().color = Color.green;
		isCurica = true;
	}
}
