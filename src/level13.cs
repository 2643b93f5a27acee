/*
 * Runs a key puzzle scene. Each frame a light follows the surface under the mouse, raised well
 * above it, unless the right button is held, and the shared Models objects mirror their flags.
 * Clicking working[3] picks up the key and shows its icon working[4]. btn_gkey arms the key, and
 * the next hit either opens working[0] or disarms the key with the refusal sound.
 */
using System.Collections;//ЗАДАЧА 13
using UnityEngine;
using UnityEngine.UI;

public class level13 : MonoBehaviour {
    public GameObject[] working = new GameObject[30];
    public GameObject[] images = new GameObject[2];
    public float offsetDistance = 0.25f;
    public float MouseX;
    public float MouseY;
    public GameObject lightObj;
    private bool isKey;
    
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
        MouseX = Input.mousePosition.x;
        MouseY = Input.mousePosition.y;
        RaycastHit hit;
        Ray toMouse = Camera.main.ScreenPointToRay(Input.mousePosition);
        Physics.Raycast(toMouse, out hit);
        // The light sits offsetDistance out along the surface normal, then 100.5 higher.
        Vector3 SpawnPos = hit.point + (hit.normal * offsetDistance);
        SpawnPos.y += 100.5f;
        // Holding the right button leaves the light where it is.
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
                // 1
                if (hit1.collider.gameObject == working[0] && isKey)
                {
                    // Using the key on working[0] swaps it for working[1], moves working[2] to a
                    // fixed spot and disarms the key; the icon stays visible.
                    Models.testSoundWork = true;
                    working[0].SetActive(false);
                    working[1].SetActive(true);
                    working[2].transform.position = new Vector3(-88.8f, 18.2f, 70.78f);
                    working[4].GetComponent<Image>().color = Color.white;
                    isKey = false;
                }
                else
                    if (isKey)
                {
                    // Any other hit disarms the key with the refusal sound.
                    working[4].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isKey = false;
                }
                //2
                if (hit1.collider.gameObject == working[3])
                {
                    // Picking up the key hides it in the world and shows its icon, which btn_gkey
                    // can then arm.
                    Models.testSoundWork = true;
                    working[3].SetActive(false);
                    working[4].SetActive(true);

                }
            }
        }
    }//Update

    /// <summary>
    /// Icon callback: tints the key icon green and arms the key for the next hit.
    /// </summary>
    public void btn_gkey()
    {
        working[4].GetComponent<Image>().color = Color.green;
        isKey = true;
    }
}//level13
