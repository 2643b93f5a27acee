using UnityEngine;
using UnityEngine.UI;

public class level17 : MonoBehaviour {
	private float timer = 0;

	public GameObject[] working = new GameObject[30];
	public GameObject[] images = new GameObject[3];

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
			// This is the same countdown as in the other levels: the buttons set it to 3, and the
			// overlay is shown in the last 0.05 seconds before zero.
			timer -= Time.deltaTime;
			// A slow frame that would step past the whole window stops on 0, so the window still runs.
			if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;
		}
		if (timer <= 0.05f && timer >= 0) {
			// A shift of +7035 in X moves to the other period. An X value above 1000 means that
			// period is showing.
			if (working [0].transform.position.x > 1000f) {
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
				
			}

		}
	}
	/////! Кнопка левая
	public void btn_watch1(){
		// Requiring the timer to be below 1 blocks a second press during the first two seconds of
		// a transition.
		if (timer < 1f) {
			timer = 3f;
			Vector3 uzlovoy = working [0].transform.position;
			// btn_watch2 must subtract exactly the same amount, or the scene will drift out of
			// place. A press in the period already shown leaves the scene where it is.
			if (uzlovoy.x <= 1000f) {
				uzlovoy.x += 7035f;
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
			if (uzlovoy.x > 1000f) {
				uzlovoy.x -= 7035f;
			}
			working [0].transform.position = uzlovoy;
			working [1].GetComponent<AudioSource> ().pitch = 1f;
			working [2].GetComponent<AudioSource> ().Play ();
			working [4].SetActive (false);
			working [3].SetActive (false);
		}
	}
}
