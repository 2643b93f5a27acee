/*
 * Runs a puzzle scene with two periods and a timed craft. btn_watch1 and btn_watch2 switch the
 * period, hide the watch buttons working[3] and working[4], and set timer to 3. Update counts
 * timer down and, in a short window near 0, shows the button that matches the current period.
 * Crafting is btn_poroh followed by btn_vedro2 within about a second. While craft is set, clicks
 * in the world are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class level16 : MonoBehaviour {
	private float timer = 0;

	public GameObject[] working = new GameObject[30];
	public GameObject[] images = new GameObject[3];
	bool isVedro;
	bool isVedro2;
	bool isPoroh;
	/// <summary>
	/// Set by btn_poroh and cleared by the timer window or by a finished craft.
	/// </summary>
	bool craft = false;
	bool isTnt;

	void Start(){
		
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

	void Update () {
		/////! Таймер для лоджики
		if (timer <= 3 && timer >= 0) {
			// Counting happens only between 0 and 3, and once timer drops below 0 it stays there
			// until a button sets it. Since timer starts at 0, the first frame already takes it
			// negative, so the window never runs before a button does.
			timer -= Time.deltaTime;
			// A slow frame that would step past the whole window stops on 0, so the window still runs.
			if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;
		}
		// The window is 0.05 s wide. At 60 frames per second, a timer set to 3 passes through it
		// on about three frames, and each of those frames sets the same state.
		if (timer <= 0.05f && timer >= 0) {
			craft = false;
			// While working[12] is active, the period is read from whether working[0].z is above
			// 3000. Afterwards it is read from whether working[13] is active.
			if (working [12].activeInHierarchy) {
				if (working [0].transform.position.z > 3000f) {
					working [4].SetActive (true);
				} else {
					working [3].SetActive (true);
				}
			} 
			if (!working [12].activeInHierarchy) {
				if (working [13].activeInHierarchy) {
					working [4].SetActive (true);
				} else {
					working [3].SetActive (true);
				}
			}
		}
		/////! Конец таймера
		AudioListener.volume = PlayerPrefs.GetFloat ("Volume");
		for (int i = 0; i < Models.GActive.Length; i++) {
			Models.objneedshow [i].SetActive (Models.GActive [i]);
			images [i].SetActive (Models.GActive [i]);;
		}
		if (Input.GetMouseButtonDown (0)) {
			Ray myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			// Any click that hits something also drops an unused vedro2 or poroh selection, since
			// neither has a target here.
			if (Physics.Raycast (myRay, out hit, 1000) && !craft) {
				/////! Реализация крейфта..........
				if (hit.collider.gameObject == working [5]) {
					Models.testSoundWork = true;
					working [5].SetActive (false);
					working [6].SetActive (true);
				}
				if (hit.collider.gameObject == working [8]) {
					Models.testSoundWork = true;
					working [8].SetActive (false);
					working [9].SetActive (true);
				}
				if (hit.collider.gameObject == working [10] && isVedro) {
					Models.testSoundWork = true;
					working [10].SetActive (false);
					isVedro = false;
					working [6].SetActive (false);
					working [7].SetActive (true);
				} else if(isVedro) {
					working [6].GetComponent<Image> ().color = Color.white;
					Models.testSoundNo = true;
					isVedro = false;
				}
				if (isVedro2) {
					working [7].GetComponent<Image> ().color = Color.white;
					Models.testSoundNo = true;
					isVedro2 = false;
				}
				if (isPoroh) {
					working [9].GetComponent<Image> ().color = Color.white;
					Models.testSoundNo = true;
					isPoroh = false;
				}
				if (hit.collider.gameObject == working [12] && isTnt) {
					Models.testSoundWork = true;
					working [12].SetActive (false);
					isTnt = false;
					working [11].SetActive (false);
					working [15].SetActive (true);
				} else if(isTnt) {
					working [11].GetComponent<Image> ().color = Color.white;
					Models.testSoundNo = true;
					isTnt = false;
				}
			}

		}
	}
	public void btn_tnt(){
		working [11].GetComponent<Image> ().color = Color.green;
		isTnt = true;
	}
	public void btn_vedro(){
		working [6].GetComponent<Image> ().color = Color.green;
		isVedro = true;
	}
	public void btn_vedro2(){
		working [7].GetComponent<Image> ().color = Color.green;
		isVedro2 = true;
		// With isPoroh already set, both ingredient icons go and working[11] appears. Setting
		// timer to -1 keeps the window from running.
		if (isPoroh) {
			isPoroh = false;
			craft = false;
			timer = -1;
			isVedro2 = false;
			working [7].SetActive (false);
			working [9].SetActive (false);
			working [11].SetActive (true);
			Models.testSoundCraft = true;
		}
	}
	public void btn_poroh(){
		// Gives btn_vedro2 about one second. If it is not pressed, the window clears craft, but
		// isPoroh stays set until the next click that hits.
		timer = 1f;
		craft = true;
		working [9].GetComponent<Image> ().color = Color.green;
		isPoroh = true;
	}
	/////! Кнопка левая
	public void btn_watch1(){
		if (working [12].activeInHierarchy) {
			timer = 3f;
			// Example: a z of 800 becomes 6112, which the window reads as the shifted period and
			// answers by showing working[4].
			Vector3 uzlovoy = working [0].transform.position;
			// A second press in the later period leaves the scene where it is.
			if (uzlovoy.z <= 3000f) {
				uzlovoy.z += 5312f;
			}
			working [0].transform.position = uzlovoy;
			working [1].GetComponent<AudioSource> ().pitch = 0.7f;
			working [2].GetComponent<AudioSource> ().Play ();
			working [3].SetActive (false);
			working [4].SetActive (false);
		}else{
			timer = 3f;
			working [1].GetComponent<AudioSource> ().pitch = 0.7f;
			working [2].GetComponent<AudioSource> ().Play ();
			working [3].SetActive (false);
			working [4].SetActive (false);
			// Once working[12] is gone, the period is carried by working[13], and working[14] goes
			// to a fixed spot that btn_watch2 replaces with its own.
			working [13].SetActive (true);
			working [14].transform.position = new Vector3 (613.75f, 301.7f, 830.61f);
		}
	}
	/////! Кнопка правая
	public void btn_watch2(){
		if (working [12].activeInHierarchy) {
			timer = 3f;
			Vector3 uzlovoy = working [0].transform.position;
			// Reverses btn_watch1's shift, so 6112 goes back to 800.
			if (uzlovoy.z > 3000f) {
				uzlovoy.z -= 5312f;
			}
			working [0].transform.position = uzlovoy;
			working [1].GetComponent<AudioSource> ().pitch = 1;
			working [2].GetComponent<AudioSource> ().Play ();
			working [4].SetActive (false);
			working [3].SetActive (false);
		}else{
			timer = 3f;
			working [1].GetComponent<AudioSource> ().pitch = 1;
			working [2].GetComponent<AudioSource> ().Play ();
			working [3].SetActive (false);
			working [4].SetActive (false);
			working [13].SetActive (false);
			working [14].transform.position = new Vector3 (695.5f, 301.7f, 830.61f);
		}
	}
}
