/*
 * Runs a puzzle scene with two periods, a one-time trophy and item use. Clicks reveal inventory
 * icons. The btn_ item methods tint an icon green and set a flag, which the next left click that
 * hits a collider consumes, either by using the item on its target or by deselecting it with a
 * refusal sound. btn_watch1 and btn_watch2 move working[0] along z, hide the watch buttons
 * working[3] and working[4], and start a 3 s timer, after which Update shows the button for the
 * current period.
 */
using UnityEngine;
using UnityEngine.UI;

public class level18 : MonoBehaviour {
	private float timer = 0;
	public GameObject golden;
	public ParticleSystem gps;
	public AudioSource gas;


	public GameObject[] working = new GameObject[30];
	public GameObject[] images = new GameObject[3];
	bool isSpichki;
	bool isKamen;
	bool isBochka;
	bool isKirka;
	bool isRul;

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
		/////! Трофей
		if (PlayerPrefs.GetInt ("goldModels6") == 1) {
			golden.SetActive (false);
		}
		/////! Таймер для лоджики
		if (timer <= 3 && timer >= 0) {
			timer -= Time.deltaTime;
			// A slow frame that would step past the whole window stops on 0, so the window still runs.
			if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;
		}
		// A z above 3000 means the shifted period, which shows working[4]; otherwise working[3]
		// shows.
		if (timer <= 0.05f && timer >= 0) {
			if (working [0].transform.position.z > 3000f) {
				working [4].SetActive (true);
			} else {
				working [3].SetActive (true);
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
			if (Physics.Raycast (myRay, out hit, 1000)) {

				/////! Трофей
				if (hit.collider.gameObject == golden) {
					// PlayerPrefs.Save writes the key now rather than at a later save or exit.
					PlayerPrefs.SetInt ("goldModels6", 1);
					PlayerPrefs.Save ();
					// Creates a copy of the gps particle system at the trophy's position and
					// rotation before the trophy is hidden.
					Instantiate (gps, hit.collider.gameObject.transform.position, hit.collider.gameObject.transform.rotation);
					gas.Play ();
					golden.SetActive (false);
				}
				/////! Левое тнт
				if (hit.collider.gameObject == working [5]) {
					// Each pickup below swaps a scene object for its icon, as 5 to 6, 7 to 8, 9 to
					// 10, 11 to 12 and 13 to 14. These are the icons that the btn_ methods tint.
					Models.testSoundWork = true;
					working [5].SetActive (false);
					working [6].SetActive (true);
				}
				/////! Правое Тнт
				if (hit.collider.gameObject == working [7]) {
					Models.testSoundWork = true;
					working [7].SetActive (false);
					working [8].SetActive (true);
				}
				/////! Двор левое
				if (hit.collider.gameObject == working [9]) {
					Models.testSoundWork = true;
					working [9].SetActive (false);
					working [10].SetActive (true);
				}
				/////! Двор правое
				if (hit.collider.gameObject == working [11]) {
					Models.testSoundWork = true;
					working [11].SetActive (false);
					working [12].SetActive (true);
				}
				/////! Двор стена
				if (hit.collider.gameObject == working [13]) {
					Models.testSoundWork = true;
					working [13].SetActive (false);
					working [14].SetActive (true);
				}
				/////! Камень
				if (isKamen) {
					// isKamen has no target in this handler, so any click that hits resets it with
					// a refusal sound.
					Models.testSoundNo = true;
					isKamen = false;
					working [12].GetComponent<Image>().color = Color.white;
				}
				/////! Бочка
				if (hit.collider.gameObject == working [15] && isBochka) {
					// Using the bochka icon working[10] on working[15] removes the icon along with
					// working[15] and working[16].
					isBochka = false;
					working [10].SetActive (false);
					Models.testSoundWork = true;
					working [15].SetActive (false);
					working [16].SetActive (false);
				} else if(isBochka){
					Models.testSoundNo = true;
					isBochka = false;
					working [10].GetComponent<Image> ().color = Color.white;
				}
				/////! Кирка
				if (hit.collider.gameObject == working [17] && isKirka) {
					// The kirka on working[17] spends icon working[6]. It then turns 18, 20 and 22
					// off and turns 19 and 21 on.
					isKirka = false;
					working [6].SetActive (false);
					Models.testSoundWork = true;
					working [18].SetActive (false);
					working [19].SetActive (true);
					working [20].SetActive (false);
					working [22].SetActive (false);
					working [21].SetActive (true);
				} else if(isKirka){
					Models.testSoundNo = true;
					isKirka = false;
					working [6].GetComponent<Image> ().color = Color.white;
				}
				/////! Спички
				if (hit.collider.gameObject == working [23] && isSpichki) {
					// Each item is checked separately, so when two flags are set before one click,
					// that click resolves both, each as used or refused.
					isSpichki = false;
					working [14].SetActive (false);
					Models.testSoundWork = true;
					working [23].SetActive (false);
					working [24].SetActive (true);
				} else if(isSpichki){
					Models.testSoundNo = true;
					isSpichki = false;
					working [14].GetComponent<Image> ().color = Color.white;
				}
				/////! Руль
				if (hit.collider.gameObject == working [25] && isRul) {
					isRul = false;
					working [8].SetActive (false);
					Models.testSoundWork = true;
					working [25].SetActive (false);
				} else if(isRul){
					Models.testSoundNo = true;
					isRul = false;
					working [8].GetComponent<Image> ().color = Color.white;
				}

			}

		}
	}
	///! Кнопки
	public void btn_kirka(){
		working [6].GetComponent<Image> ().color = Color.green;
		isKirka = true;
	}
	public void btn_rul(){
		working [8].GetComponent<Image> ().color = Color.green;
		isRul = true;
	}
	public void btn_bochka(){
		working [10].GetComponent<Image> ().color = Color.green;
		isBochka = true;
	}
	public void btn_kamen(){
		working [12].GetComponent<Image> ().color = Color.green;
		isKamen = true;
	}
	public void btn_spichki(){
		working [14].GetComponent<Image> ().color = Color.green;
		isSpichki = true;
	}
	/////! Кнопка левая
	public void btn_watch1(){
		// Ignores presses while timer is 1 or more. After a press sets it to 3, the next accepted
		// press comes about 2 s later.
		if (timer < 1f) {
			timer = 3f;
			Vector3 uzlovoy = working [0].transform.position;
			// btn_watch2 subtracts the same 5887, so the two buttons cancel each other out. A
			// press in the period already shown leaves the scene where it is.
			if (uzlovoy.z <= 3000f) {
				uzlovoy.z += 5887f;
			}
			working [0].transform.position = uzlovoy;
			working [1].GetComponent<AudioSource> ().pitch = 0.7f;
			working [2].GetComponent<AudioSource> ().Play ();
			working [3].SetActive (false);
			working [4].SetActive (false);
		}
	}

	/////! Кнопка правая
	public void btn_watch2(){
		if (timer < 1f) {
			timer = 3f;
			Vector3 uzlovoy = working [0].transform.position;
			// Undoes btn_watch1's shift: a z of 1000 goes to 6887 and back to 1000.
			if (uzlovoy.z > 3000f) {
				uzlovoy.z -= 5887f;
			}
			working [0].transform.position = uzlovoy;
			// Restores pitch 1 after btn_watch1's 0.7.
			working [1].GetComponent<AudioSource> ().pitch = 1f;
			working [2].GetComponent<AudioSource> ().Play ();
			working [4].SetActive (false);
			working [3].SetActive (false);
		}
	}
}
