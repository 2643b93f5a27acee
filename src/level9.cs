/*
 * Runs a click-driven puzzle level in the same way: inventory buttons tint an icon green and raise
 * a flag, and the next left click that hits a collider applies the item or cancels it with the
 * refusal sound. The handle and bucket combine in the inventory into working[2]. That bucket is
 * then filled on any object tagged Work or on working[28], and emptied on working[14], working[21]
 * or working[29]. Each pour into working[14] raises paska, which reveals the next object and, at
 * five, starts working[20]'s animator. A static flag set by level9_test starts two more
 * animations.
 */
using UnityEngine;
using UnityEngine.UI;

public class level9 : MonoBehaviour
{		
	public GameObject[] working = new GameObject[30];
	public GameObject[] images = new GameObject[3];
	
	private bool  isRuchka, isVedro, isVedro2, isVedro3, isKey;
	private float timer;
	private bool  craft = false;
	/// <summary>
	/// Pours into working[14]; 5 is raised to 6 after the animator starts, so that happens only
	/// once.
	/// </summary>
	private int paska;

	// Use this for initialization
	private void Start ()
	{
		// The static flag outlives scene loads, so it is cleared before the trigger can set it
		// again.
		level9_test.test = false;
		if(PlayerPrefs.GetInt("Conts") == 1)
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
	
	// Update is called once per frame
	private void Update ()
	{
	    // Example: btn_ruchka sets timer to 1 and craft to true; scene clicks are ignored for
	    // about 0.95 s unless btn_vedro first combines the items and parks timer at -1.
	    if (timer <= 1 && timer >= 0)
	    {
           timer -= Time.deltaTime;
           // A slow frame that would step past the whole window stops on 0, so the window still runs.
           if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;
	    }
		if(timer <= 0.05f && timer >= 0)
		{
			craft = false;
		}
		
		
		AudioListener.volume = PlayerPrefs.GetFloat("Volume");

		for(int i = 0; i < Models.GActive.Length; i++)
		{
			Models.objneedshow[i].SetActive( Models.GActive[i]);
			images[i].SetActive( Models.GActive[i]);
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
		
			if(Physics.Raycast (ray, out hit, 1000))
			{
				if(craft == false)
				{
					if(hit.collider.gameObject == working[5])
					{
						Models.testSoundWork = true;
						working[5].SetActive(false);
						working[0].SetActive(true);
					}
					if(hit.collider.gameObject == working[6])
					{
						Models.testSoundWork = true;
						working[6].SetActive(false);
						working[1].SetActive(true);
					}
					if(hit.collider.gameObject == working[7])
					{
						Models.testSoundWork = true;
						working[7].SetActive(false);
						working[4].SetActive(true);
					}
					if(isRuchka == true)
					{
						working[0].GetComponent<Image>().color = Color.white;
						Models.testSoundNo = true;
						isRuchka = false;
					}
					
					if(isVedro == true)
					{
						working[1].GetComponent<Image>().color = Color.white;
						Models.testSoundNo = true;
						isVedro = false;
					}
					
					// Filling hides the Work-tagged object hit, so each can be used once;
					// working[28] only counts once the key has shown working[26].
					if ((hit.collider.gameObject.tag == "Work") && (isVedro2 == true)) 
					{
						working[2].GetComponent<Image>().color = Color.white;
						isVedro2 = false;
						Models.testSoundWork = true;
						working[2].SetActive(false);
						working[3].SetActive(true);
						hit.collider.gameObject.SetActive (false);
					} 
					else
						if ((hit.collider.gameObject == working[28]) && (isVedro2 == true) && ( (working[26].activeInHierarchy) == true)) 
					{
						working[2].GetComponent<Image>().color = Color.white;
						isVedro2 = false;
						Models.testSoundWork = true;
						working[2].SetActive(false);
						working[3].SetActive(true);
						working[28].SetActive(false);
					}
					else
					{
						if( isVedro2 == true)
						{
							working[2].GetComponent<Image>().color = Color.white;
							Models.testSoundNo = true;
							isVedro2 = false;
						}
					}
					
					// Pouring into working[14] or working[21] needs working[28] shown; pouring
					// into working[29] needs it hidden, and then shows it at a new position.
					if ((hit.collider.gameObject == working[14]) && (isVedro3 == true) && ( (working[28].activeInHierarchy) == true)) 
					{
						working[3].GetComponent<Image>().color = Color.white;
						isVedro3 = false;
						Models.testSoundWork = true;
						working[3].SetActive(false);
						working[2].SetActive(true);
						paska += 1;
					} 
					else 
					if ((hit.collider.gameObject == working[21]) && (isVedro3 == true) && ( (working[28].activeInHierarchy) == true)) 
					{
						working[3].GetComponent<Image>().color = Color.white;
						isVedro3 = false;
						Models.testSoundWork = true;
						working[3].SetActive(false);
						working[2].SetActive(true);
						working[22].SetActive(true);
					} 
					else
						if ((hit.collider.gameObject == working[29]) && (isVedro3 == true) && ( (working[28].activeInHierarchy) == false)) 
					{
						working[3].GetComponent<Image>().color = Color.white;
						isVedro3 = false;
						Models.testSoundWork = true;
						working[3].SetActive(false);
						working[2].SetActive(true);
						working [30].transform.position = new Vector3 (10, 3f, -1);
						working [28].SetActive (true);
						working [28].transform.position = new Vector3(-82, 1, -35);
					} 
					else
					{
						if( isVedro3 == true)
						{
							working[3].GetComponent<Image>().color = Color.white;
							Models.testSoundNo = true;
							isVedro3 = false;
						}
					}
					// Example: after the third pour into working[14], paska is 3 and working[17]
					// is shown; once paska is 6, the next click shows working[20].
					working[14 + paska].SetActive(true);
					
					if(hit.collider.gameObject == working[25] && isKey == true)
					{
						isKey = false;
						Models.testSoundWork = true;
						working[4].SetActive(false);
						working[25].SetActive(false);
						working[26].SetActive(true);
						
						working[27].GetComponent<Animator>().enabled = true;
						
					}
					else
					{
						if( isKey == true)
						{
							working[4].GetComponent<Image>().color = Color.white;
							Models.testSoundNo = true;
							isKey = false;
						}
					}
				}
			
			}
		}
		// Checked every frame; raising paska to 6 keeps the animator from being enabled again.
		if(paska == 5)
		{
			working[20].GetComponent<Animator>().enabled = true;
			paska = 6;
		}
		
		// level9_test.test is static and cleared in Start, so once set it replays "riba2_2" every
		// frame until the scene loads again.
		if (level9_test.test == true) 
		{
			working [23].GetComponent<Animator> ().Play ("riba2_2");
			working [24].GetComponent<Animator> ().enabled = true;
		}
	}

	/// <summary>
	/// If the handle was picked first, working[0] and working[1] become working[2] at once, and the
	/// craft window closes.
	/// </summary>
	public void btn_vedro()
	{
		working[1].GetComponent<Image>().color = Color.green;
		isVedro = true;
		
		if(isRuchka == true)
		{
			isRuchka = false;
			craft = false;
			timer = -1;
			isVedro=false;
			working[1].SetActive(false);
			working[0].SetActive(false);
			working[2].SetActive(true);
			Models.testSoundCraft = true;
		}
	}
	
	/// <summary>
	/// Opens the craft window so scene clicks cannot cancel the handle before btn_vedro is pressed.
	/// </summary>
	public void btn_ruchka()
	{
			timer = 1;
			craft = true;
			working[0].GetComponent<Image>().color = Color.green;
			isRuchka = true;
	}
	public void btn_vedro2()
	{
		working[2].GetComponent<Image>().color = Color.green;
		isVedro2 = true;
	}
	public void btn_vedro3()
	{
		working[3].GetComponent<Image>().color = Color.green;
		isVedro3 = true;
	}
	
	public void btn_key()
	{
		working[4].GetComponent<Image>().color = Color.green;
		isKey = true;
	}	
}
