/*
 * Shows one object for each golden model saved as found under goldModels1 to goldModels9, and
 * working[0] or working[10] depending on whether multyResolution.testGModels equals 9. Clicking
 * working[12] disables working[11]'s AudioSource, shows working[13] and sets a 7 s countdown,
 * after which scene 0 loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class level26 : MonoBehaviour {

	public GameObject[] working = new GameObject[30];
	private float timer;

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

		for (int i = 1; i <= 9; i++) {
			if (PlayerPrefs.GetInt("goldModels" + i)==1)
			{
				working [i].SetActive (true);
			}
		}



		if (multyResolution.testGModels == 9) {
			working [0].SetActive (true);
			working [10].SetActive (false);
		} else {
			working [0].SetActive (false);
			working [10].SetActive (true);
		}
	}

	void LateUpdate () {

	}


		
	void Update () {

		if (timer <= 10f && timer >= 0f) {
			timer -= Time.deltaTime;
			// A slow frame that would step past the whole window stops on 0, so the window still runs.
			if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;

		}
		if (timer <= 0.05f && timer >= 0f) {
			SceneManager.LoadScene (0);
		}

		AudioListener.volume = PlayerPrefs.GetFloat("Volume");

		if (Input.GetMouseButtonDown (0)) {

			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit, 1000.0f)) {
				if (hit.collider.gameObject == working [12]) {
					working [11].GetComponent<AudioSource> ().enabled = false;
					working [13].SetActive (true);
					timer = 7f;
				}

			}
		}
	}
}
