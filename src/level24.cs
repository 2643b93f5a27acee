/*
 * Runs a puzzle scene in which mouse clicks are raycast each frame to pick objects up into
 * inventory slots, and a slot chosen through a btn_ handler is spent on the next click that hits a
 * collider. The btn_watch handlers move working[0] by 8000 on x and start a 3 second countdown,
 * after which Update shows working[3] or working[4] depending on which side of x = 7000 working[0]
 * lies. The golden object, once clicked, is saved under goldModels8 and stays hidden after that.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class level24 : MonoBehaviour {

	public GameObject golden;
	public ParticleSystem gps;
	public AudioSource gas;
	/// <summary>
	/// Countdown in seconds, set to 3 by the btn_watch handlers; Update only lowers it while it
	/// lies between 0 and 3, so once below 0 it stays there until the next press.
	/// </summary>
	private float timer;


	public GameObject[] images = new GameObject[3];

	public GameObject[] working = new GameObject[30];

	/// <summary>
	/// Each flag marks one slot as chosen by its btn_ handler; the next click that hits any
	/// collider clears it, spending the item on a match or turning the slot white again.
	/// </summary>
	private bool isBrevna;
	private bool isUdochka;
	private bool isVedro;
	private bool isVedro2;
	private bool isKey;
	private bool isLopata;


	void Start () {

		if (PlayerPrefs.GetInt("Conts") == 1) {
			SaveLoad.testLoad = false;
			SaveLoad.testLoad = true;
			PlayerPrefs.SetInt("Conts", 0);
			Debug.Log("LOAD");
		} else{
			SaveLoad.testSave = true;
			Debug.Log("NEW");
		}
		
	}

		void Update () {

		// Checked every frame, so a golden object found in an earlier session stays hidden.
		if (PlayerPrefs.GetInt("goldModels8")==1) {
			golden.SetActive(false);
		}

		if (timer<=3f & timer>=0f) {
			timer -= Time.deltaTime;
			// A slow frame that would step past the whole window stops on 0, so the window still runs.
			if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;

		}
		// The window spans about 0.05 s and may last several frames. Example: after btn_watch1
		// moves x from 500 to 8500, working[4] is shown once the 3 s have run.
		if (timer<=0.05f & timer>=0f) {

			if (working[0].transform.position.x > 7000f) {
				working[4].SetActive(true);
			}
			else
			{
				working[3].SetActive(true);
			}

		}

		AudioListener.volume = PlayerPrefs.GetFloat ("Volume");





		for (int i = 0; i < Models.GActive.Length; i++) {
			Models.objneedshow [i].SetActive (Models.GActive [i]);
			images [i].SetActive (Models.GActive [i]);
		}


		if (Input.GetMouseButtonDown (0)) {

			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			// A click that hits nothing leaves any chosen slot selected.
			if (Physics.Raycast (ray, out hit, 1000.0f)) {
				if (hit.collider.gameObject == golden) {

					PlayerPrefs.SetInt ("goldModels8", 1);
					PlayerPrefs.Save ();
					Instantiate (gps, hit.collider.gameObject.transform.position, hit.collider.gameObject.transform.rotation);
					gas.Play ();
					golden.SetActive (false);
				}

				// Pickups: each hides the clicked object and shows its slot, working[6], [8],
				// [10], [12] or [14], which the btn_ handlers tint.
				if (hit.collider.gameObject == working [5]) {
					Models.testSoundWork = true;
					working [5].SetActive (false);
					working [6].SetActive (true);
				}

				if (hit.collider.gameObject == working [7]) {
					Models.testSoundWork = true;
					working [7].SetActive (false);
					working [8].SetActive (true);
				}
				if (hit.collider.gameObject == working [9]) {
					Models.testSoundWork = true;
					working [9].SetActive (false);
					working [10].SetActive (true);
				}
				if (hit.collider.gameObject == working [11]) {
					Models.testSoundWork = true;
					working [11].SetActive (false);
					working [12].SetActive (true);
				}
				if (hit.collider.gameObject == working [13]) {
					Models.testSoundWork = true;
					working [13].SetActive (false);
					working [14].SetActive (true);
				}
				// A chosen item is spent only when the click hits its own target; any other hit
				// clears the choice, turns the slot white and raises Models.testSoundNo.
				if (hit.collider.gameObject == working [16] && isBrevna) {
					isBrevna = false;
					working [6].SetActive (false);
					Models.testSoundWork = true;
					working [17].SetActive (true);
				} else if (isBrevna) {
					working [6].GetComponent<Image>().color = Color.white;
					Models.testSoundNo = true;
					isBrevna = false;

				}

				if (hit.collider.gameObject == working [19] && isVedro) {
					isVedro = false;
					working [10].SetActive (false);
					working [15].SetActive (true);
					Models.testSoundWork = true;
					working [19].SetActive (false);
				} else if (isVedro) {
					working [10].GetComponent<Image>().color = Color.white;
					Models.testSoundNo = true;
					isVedro = false;

				}

				if (hit.collider.gameObject == working [20] && isVedro2) {
					isVedro2 = false;
					working [15].SetActive (false);
					working [21].SetActive (true);
					working [22].SetActive (true);
					Models.testSoundWork = true;
					working [20].SetActive (false);
				} else if (isVedro2) {
					working [15].GetComponent<Image>().color = Color.white;
					Models.testSoundNo = true;
					isVedro2 = false;

				}

				// This use moves working[23] to a fixed point instead of activating anything.
				if (hit.collider.gameObject == working [21] && isUdochka) {
					isUdochka = false;
					working [8].SetActive (false);
					Models.testSoundWork = true;
					working [23].transform.position = new Vector3(11651.21f, 234.9f, 4083.01f);
				} else if (isUdochka) {
					working [8].GetComponent<Image>().color = Color.white;
					Models.testSoundNo = true;
					isUdochka = false;
				}

				if (hit.collider.gameObject == working [24] && isKey) {
					isKey = false;
					working [12].SetActive (false);
					Models.testSoundWork = true;
					working [25].SetActive (false);
					working [26].SetActive (true);
				} else if (isKey) {
					working [12].GetComponent<Image>().color = Color.white;
					Models.testSoundNo = true;
					isKey = false;

				}

				if (hit.collider.gameObject == working [27] && isLopata) {
					isLopata = false;
					working [14].SetActive (false);
					Models.testSoundWork = true;
					working [27].SetActive (false);
				} else if (isLopata) {
					working [14].GetComponent<Image>().color = Color.white;
					Models.testSoundNo = true;
					isLopata = false;

				}


			}
		}



		if (working [17].activeInHierarchy && working [18].activeInHierarchy) {
			working [18].SetActive (false);
		}



		}
	public void btn_brev()
	{
		working [6].GetComponent<Image>().color = Color.green;
		isBrevna = true;
	}


	public void btn_ud()
	{
		working [8].GetComponent<Image>().color = Color.green;
		isUdochka = true;
	}
	public void btn_ved()
	{
		working [10].GetComponent<Image>().color = Color.green;
		isVedro = true;
	}
	public void btn_ved2()
	{
		working [15].GetComponent<Image>().color = Color.green;
		isVedro2 = true;
	}
	public void btn_key()
	{
		working [12].GetComponent<Image>().color = Color.green;
		isKey = true;
	}
	public void btn_lop()
	{
		working [14].GetComponent<Image>().color = Color.green;
		isLopata = true;
	}

	/// <summary>
	/// Ignored while the countdown is above 1, that is during the first 2 s after a press. Hiding
	/// working[3] and working[4] leaves the Update window to show the one matching the new
	/// position.
	/// </summary>
	public void btn_watch1()
	{
		
		if (timer<1f) {

			timer = 3f;
			Vector3 temp = working [0].transform.position;
			// The shift of 8000 must be the same size as the one in btn_watch2, or the x > 7000
			// test in Update stops telling the two states apart. A press in the period already
			// shown leaves the scene where it is.
			if (temp.x <= 7000f) {
				temp.x += 8000;
			}
			working [0].transform.position = temp;
			// The pitch is 0.7 here and 1 in btn_watch2, so it follows the shift.
			working [1].GetComponent<AudioSource> ().pitch = 0.7f;
			working [2].GetComponent<AudioSource> ().Play ();
			working [3].SetActive (false);
			working [4].SetActive (false);
		}
	}

	/// <summary>
	/// Reverse of btn_watch1: x 8500 goes back to 500, and x already at or below 7000 stays put.
	/// </summary>
	public void btn_watch2()
	{
		
		if (timer<1f) {

			timer = 3f;


			Vector3 temp = working [0].transform.position;
			if (temp.x > 7000f) {
				temp.x -= 8000;
			}
			working [0].transform.position = temp;
			working [1].GetComponent<AudioSource> ().pitch = 1f;
			working [2].GetComponent<AudioSource> ().Play ();
			working [4].SetActive (false);
			working [3].SetActive (false);
		}
	}
}
