/*
 * Runs a three-key puzzle scene with a one-time collectible. Each frame a light tracks the surface
 * under the mouse unless the right button is held, the shared Models objects follow their flags,
 * and the collectible stays hidden once its PlayerPrefs key is set. Clicking working[1], [3] or
 * [5] shows key icon working[6], [7] or [8]. btn_key1 to btn_key3 arm a key, and the next hit
 * either removes its target working[0], [2] or [4] or disarms the key. When all three targets are
 * gone, working[9] appears and working[10] moves to a fixed position.
 */
using System.Collections;//ЗАДАЧА 14
using UnityEngine;
using UnityEngine.UI;

public class level14 : MonoBehaviour {
    public GameObject[] working = new GameObject[30];
    public GameObject[] images = new GameObject[2];
    public float offsetDistance = 0.25f;    
    public float MouseX;
    public float MouseY;
    public GameObject lightObj;
    public GameObject golden;
    public ParticleSystem gps;
    public AudioSource gas;
    private bool isKey1, isKey2, isKey3;    
    private int testGoldAll;

    void Start()
    {
        // A Conts value of 1 raises SaveLoad.testLoad and is reset to 0 so it applies once;
        // otherwise SaveLoad.testSave is raised.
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
    }//Start

    void LateUpdate()
    {
    }//LateUpdate

    void Update()
    {
        // The key is stored in PlayerPrefs, so a golden object collected once stays hidden on
        // every later visit.
        if (PlayerPrefs.GetInt("goldModels5") == 1)
        {
            golden.SetActive(false);
        }
        RaycastHit hit;
        MouseX = Input.mousePosition.x;
        MouseY = Input.mousePosition.y;
        Ray toMouse = Camera.main.ScreenPointToRay(Input.mousePosition);
        Physics.Raycast(toMouse, out hit);
        // The light sits offsetDistance out along the surface normal and 100.5 above it; holding
        // the right button freezes it in place.
        Vector3 SpawnPos = hit.point + (hit.normal * offsetDistance);
        SpawnPos.y += 100.5f;
        if (Input.GetMouseButton(1) == false)
        {
            lightObj.transform.position = SpawnPos;
        }

        AudioListener.volume = PlayerPrefs.GetFloat("Volume");
        for (int i = 0; i < Models.GActive.Length; i++)
        {
            Models.objneedshow[i].SetActive(Models.GActive[i]);
            images[i].SetActive(Models.GActive[i]);
        }


        if (Input.GetMouseButtonDown(0))
        {
            Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit1;
            if (Physics.Raycast(ray1, out hit1, 1000))
            {
                if (hit1.collider.gameObject == golden)
                {
                    // Saves immediately so the collection survives a quit. The effect is then
                    // spawned at the object's position and rotation, the sound plays and the
                    // object is hidden.
                    PlayerPrefs.SetInt("goldModels5", 1);
                    PlayerPrefs.Save();
                    Instantiate(gps, hit1.collider.gameObject.transform.position, hit1.collider.gameObject.transform.rotation);
                    gas.Play();
                    golden.SetActive(false);
                }
                // 1
                if (hit1.collider.gameObject == working[0] && isKey1) 
                {
                    // A matching key removes both its target and its own icon, then disarms; keys
                    // two and three follow the same pattern with their own indexes.
                    Models.testSoundWork = true;
                    working[0].SetActive(false);
                    working[6].SetActive(false);
                    working[6].GetComponent<Image>().color = Color.white;
                    isKey1 = false;
                }
                else
                    if (isKey1)
                {
                    // Any other hit disarms this key with the refusal sound. With several keys
                    // armed, one click can use one key and disarm the others.
                    working[6].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isKey1 = false;
                }
                //2
                if (hit1.collider.gameObject == working[2] && isKey2)
                {
                    Models.testSoundWork = true;
                    working[2].SetActive(false);
                    working[7].SetActive(false);
                    working[7].GetComponent<Image>().color = Color.white;
                    isKey2 = false;
                }
                else
                    if (isKey2)
                {
                    working[7].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isKey2 = false;
                }
                //3
                if (hit1.collider.gameObject == working[4] && isKey3)
                {
                    Models.testSoundWork = true;
                    working[4].SetActive(false);
                    working[8].SetActive(false);
                    working[8].GetComponent<Image>().color = Color.white;
                    isKey3 = false;
                }
                else
                    if (isKey3)
                {
                    working[8].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isKey3 = false;
                }

                //1
                if (hit1.collider.gameObject == working[1])
                {
                    // Pick-ups are checked after the use checks in the same click. Each one hides
                    // the pickup and shows its key icon.
                    Models.testSoundWork = true;
                    working[1].SetActive(false);
                    working[6].SetActive(true);
                    
                }
                //2
                if (hit1.collider.gameObject == working[3])
                {
                    Models.testSoundWork = true;
                    working[3].SetActive(false);
                    working[7].SetActive(true);

                }
                //3
                if (hit1.collider.gameObject == working[5])
                {
                    Models.testSoundWork = true;
                    working[5].SetActive(false);
                    working[8].SetActive(true);

                }
            }
        }

        // Including working[9] in the condition makes this fire once, because after working[9]
        // turns on the check stays false.
        if ((working[0].activeInHierarchy == false) && (working[2].activeInHierarchy == false) && working[4].activeInHierarchy == false && (working[9].activeInHierarchy == false))
        {
            working[9].SetActive(true);
            working[10].transform.position = new Vector3(85.55f,1.75f,8.79f);
        }
    }//Update

    /// <summary>
    /// Key icon callbacks: each tints its icon green and arms its own flag, and several keys may be
    /// armed at once.
    /// </summary>
    public void btn_key1()
    {
        working[6].GetComponent<Image>().color = Color.green;
        isKey1 = true;
    }//btn1

    public void btn_key2()
    {
        working[7].GetComponent<Image>().color = Color.green;
        isKey2 = true;
    }//btn2

    public void btn_key3()
    {
        working[8].GetComponent<Image>().color = Color.green;
        isKey3 = true;
    }//btn3

}//level14
