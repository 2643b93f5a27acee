/*
 * Runs a multi-floor puzzle level. Each frame it reads the player's settings, moves the player
 * with a CharacterController while working[1] is active, and turns left clicks into changes on the
 * scene objects held in working. Objects are addressed only by their index in working, so the
 * indices are the level's wiring. Clicking an object usually hides it and shows another, and some
 * objects only respond once a gate object has been hidden. Update, doorsOpen and doorsClose share
 * the floor index etaz, which decides where the player returns after a close-up view. The btn_
 * methods arm an inventory item for one click.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

public class level22 : MonoBehaviour
{
    /// <summary>
    /// Current floor, 0 to 5, starting at 0. Floors are 100 units apart (y = 35.9 + 100 * etaz, so
    /// floor 3 is at y 335.9), and doorsClose reads this value to put the player back on the right
    /// floor.
    /// </summary>
    private int etaz;
    /// <summary>
    /// Item selections set by btn_rock, btn_key and btn_vantuz. Each stays true only until the next
    /// left click that hits a collider, which either uses the item on its target or cancels it.
    /// </summary>
    private bool isRock;
    private bool isKey;
    private bool isVantuz;
    /// <summary>
    /// Index 0 is the player with the CharacterController. Indices 1 and 2 carry the Bloom,
    /// DepthOfField and MotionBlur effects and are switched on and off in turn as the active view.
    /// The remaining indices are clickable objects paired by index in Update.
    /// </summary>
    public GameObject[] working = new GameObject[30];
    /// <summary>
    /// Indexed with the same i as Models.GActive, so it needs at least GActive.Length entries or
    /// Update throws an IndexOutOfRangeException.
    /// </summary>
    public GameObject[] images = new GameObject[3];
    /// <summary>
    /// Kept between frames so the vertical speed keeps building under gravity while airborne.
    /// Horizontal input only replaces it when the player is grounded.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;
    public float speed = 10.0f;
    public float jumpSpeed = 18.0f;
    public float gravity = 20.0f;

    void Start() {
        // A Conts value of 1 means continue: the load flag is raised and Conts is reset to 0, so
        // the next start counts as a new game and raises the save flag instead.
        if(PlayerPrefs.GetInt("Conts") == 1)
        {
            SaveLoad.testLoad = false;
            SaveLoad.testLoad = true;
            PlayerPrefs.SetInt("Conts",0);
            Debug.Log("LOAD");
        }
        else
        {
            SaveLoad.testSave = true;
            Debug.Log("NEW");
        }

        // An effect is on only when its key holds exactly 1. A key that was never saved reads as
        // 0, so the effect stays off.
        if(PlayerPrefs.GetInt("bloom") == 1) // Блум
        {
            working[1].GetComponent<Bloom>().enabled = true;
        }
        else{
            working[1].GetComponent<Bloom>().enabled = false;
        }

        if(PlayerPrefs.GetInt("dof") == 1) // Резкость камеры
        {
            working[1].GetComponent<DepthOfField>().enabled = true;
        }
        else{
            working[1].GetComponent<DepthOfField>().enabled = false;
        }

        if(PlayerPrefs.GetInt("mb") == 1) // Движ камеры
        {
            working[1].GetComponent<MotionBlur>().enabled = true;
        }
        else{
            working[1].GetComponent<MotionBlur>().enabled = false;
        }
    }

    void Update () {
        // Movement runs only while working[1] is active. The close-up views switch working[1] off,
        // which freezes player control.
        if (working[1].activeInHierarchy) {
        
            CharacterController controller = working[0].GetComponent<CharacterController>();
            // Input is read only on the ground, so the player cannot steer in mid-air. The
            // horizontal axis is negated, turned through this script's transform rather than the
            // player's, and scaled to 30 units per second; for example, axis 1 gives a local x of
            // -30.
            if (controller.isGrounded) {
                moveDirection = new Vector3(Input.GetAxis("Horizontal")*-1, 0, 0);
                moveDirection = transform.TransformDirection(moveDirection);
                moveDirection *= 30.0f;
            }
            // Gravity accumulates every frame. Landing resets y to 0, because the grounded branch
            // rebuilds the whole vector.
            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);
            // The view follows the player's x and y but keeps z fixed at 100.
            Vector3 poss = working[0].transform.position;
            poss.z = 100f;
            working[1].transform.position = poss;
        }
        // Read every frame so a volume change made elsewhere applies at once. A missing key gives
        // 0, which mutes the level.
        AudioListener.volume = UnityEngine.PlayerPrefs.GetFloat("Volume");
        // Copies the shared Models.GActive flags onto both Models.objneedshow and this level's
        // images, entry by entry.
        for (int i = 0;i < Models.GActive.Length;i++) {
            Models.objneedshow[i].SetActive(Models.GActive[i]);
            images[i].SetActive(Models.GActive[i]);
        }
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // A click that hits nothing skips this whole block, so an armed item survives a miss.
            // All the object tests below compare against the single hit object. The item blocks at
            // the end still run on every hit.
            if (Physics.Raycast(ray, out hit, 1000f)){
                // The door view behind working[3] opens only after working[22] has been hidden
                // (clicking it shows working[30]). This swap also applies the effect settings to
                // working[2], which Start leaves untouched.
                if (hit.collider.gameObject == working[3] && !working[22].activeInHierarchy)
                {
                    Models.testSoundWork = true;
                    working[3].SetActive(false);
                    working[4].SetActive(true);
                    working[1].SetActive(false);
                    working[2].SetActive(true);

                    if(PlayerPrefs.GetInt("bloom") == 1) // Блум
                    {
                        working[2].GetComponent<Bloom>().enabled = true;
                    }
                    else{
                        working[2].GetComponent<Bloom>().enabled = false;
                    }

                    if(PlayerPrefs.GetInt("dof") == 1) // Резкость камеры
                    {
                        working[2].GetComponent<DepthOfField>().enabled = true;
                    }
                    else{
                        working[2].GetComponent<DepthOfField>().enabled = false;
                    }

                    if(PlayerPrefs.GetInt("mb") == 1) // Движ камеры
                    {
                        working[2].GetComponent<MotionBlur>().enabled = true;
                    }
                    else{
                        working[2].GetComponent<MotionBlur>().enabled = false;
                    }
                    
                }

                
                
                // Leaving the door view puts the player back on the top floor (y 535.9) with the
                // facing reset, and etaz to match.
                if (hit.collider.gameObject == working[4])
                {
                    Models.testSoundWork = true;
                    working[4].SetActive(false);
                    working[3].SetActive(true);
                    working[2].SetActive(false);
                    working[1].SetActive(true);
                    working[0].transform.position = new Vector3(19.5f,535.9f,58.1f);
                    etaz = 5;
                    working[5].transform.rotation = working[6].transform.rotation;
                    working[0].transform.rotation = new Quaternion(0f,180f,0f,0f);
                }
                // Buttons working[7] to working[12] pick floors 0 to 5. The sound in working[13]
                // and the teleport happen only when the floor actually changes, so clicking the
                // current floor does nothing.
                if (hit.collider.gameObject == working[7])
                {
                    if(etaz != 0)
                    {
                        working[13].GetComponent<AudioSource>().Play();
                        etaz = 0;
                        working[0].transform.position = new Vector3(19.5f,35.9f,58.1f);
                    }
                }
                if (hit.collider.gameObject == working[8])
                {
                    if(etaz != 1)
                    {
                        working[13].GetComponent<AudioSource>().Play();
                        etaz = 1;
                        working[0].transform.position = new Vector3(19.5f,135.9f,58.1f);
                    }
                }
                if (hit.collider.gameObject == working[9])
                {
                    if(etaz != 2)
                    {
                        working[13].GetComponent<AudioSource>().Play();
                        etaz = 2;
                        working[0].transform.position = new Vector3(19.5f,235.9f,58.1f);
                    }
                }
                if (hit.collider.gameObject == working[10])
                {
                    if(etaz != 3)
                    {
                        working[13].GetComponent<AudioSource>().Play();
                        etaz = 3;
                        working[0].transform.position = new Vector3(19.5f,335.9f,58.1f);
                    }
                }
                if (hit.collider.gameObject == working[11])
                {
                    if(etaz != 4)
                    {
                        working[13].GetComponent<AudioSource>().Play();
                        etaz = 4;
                        working[0].transform.position = new Vector3(19.5f,435.9f,58.1f);
                    }
                }
                if (hit.collider.gameObject == working[12])
                {
                    if(etaz != 5)
                    {
                        working[13].GetComponent<AudioSource>().Play();
                        etaz = 5;
                        working[0].transform.position = new Vector3(19.5f,535.9f,58.1f);
                    }
                }
                // Clicking one of these objects hides it and shows its partner: 14 shows 23, 15
                // shows 56, and 16 to 22 show 24 to 30. Hiding 14 to 21 also unlocks doors 39 to
                // 46, and hiding 22 unlocks working[3].
                if (hit.collider.gameObject == working[14])
                {
                    Models.testSoundWork = true;
                    working[14].SetActive(false);
                    working[23].SetActive(true);
                }
                if (hit.collider.gameObject == working[15])
                {
                    Models.testSoundWork = true;
                    working[15].SetActive(false);
                    working[56].SetActive(true);
                }
                if (hit.collider.gameObject == working[16])
                {
                    Models.testSoundWork = true;
                    working[16].SetActive(false);
                    working[24].SetActive(true);
                }
                if (hit.collider.gameObject == working[17])
                {
                    Models.testSoundWork = true;
                    working[17].SetActive(false);
                    working[25].SetActive(true);
                }
                if (hit.collider.gameObject == working[18])
                {
                    Models.testSoundWork = true;
                    working[18].SetActive(false);
                    working[26].SetActive(true);
                }
                if (hit.collider.gameObject == working[19])
                {
                    Models.testSoundWork = true;
                    working[19].SetActive(false);
                    working[27].SetActive(true);
                }
                if (hit.collider.gameObject == working[20])
                {
                    Models.testSoundWork = true;
                    working[20].SetActive(false);
                    working[28].SetActive(true);
                }
                if (hit.collider.gameObject == working[21])
                {
                    Models.testSoundWork = true;
                    working[21].SetActive(false);
                    working[29].SetActive(true);
                }
                if (hit.collider.gameObject == working[22])
                {
                    Models.testSoundWork = true;
                    working[22].SetActive(false);
                    working[30].SetActive(true);
                }
                // Objects 31 to 34 show 35 to 38 in the same way.
                if (hit.collider.gameObject == working[31])
                {
                    Models.testSoundWork = true;
                    working[31].SetActive(false);
                    working[35].SetActive(true);
                }
                if (hit.collider.gameObject == working[32])
                {
                    Models.testSoundWork = true;
                    working[32].SetActive(false);
                    working[36].SetActive(true);
                }
                if (hit.collider.gameObject == working[33])
                {
                    Models.testSoundWork = true;
                    working[33].SetActive(false);
                    working[37].SetActive(true);
                }
                if (hit.collider.gameObject == working[34])
                {
                    Models.testSoundWork = true;
                    working[34].SetActive(false);
                    working[38].SetActive(true);
                }
                // Pickups 57, 59 and 61 reveal the inventory icons 58, 60 and 62. The btn_ methods
                // later tint these icons, and the item blocks below hide them when an item is
                // used.
                if (hit.collider.gameObject == working[57])
                {
                    Models.testSoundWork = true;
                    working[57].SetActive(false);
                    working[58].SetActive(true);
                }
                if (hit.collider.gameObject == working[59])
                {
                    Models.testSoundWork = true;
                    working[59].SetActive(false);
                    working[60].SetActive(true);
                }
                if (hit.collider.gameObject == working[61])
                {
                    Models.testSoundWork = true;
                    working[61].SetActive(false);
                    working[62].SetActive(true);
                }
                
                
                
                // Door k (39 to 46) opens only once gate object k - 25 (14 to 21) is gone; for
                // example, working[41] needs working[16] hidden.
                if (hit.collider.gameObject == working[39] && !working[14].activeInHierarchy)
                {
                   doorsOpen(39);
                }
                if (hit.collider.gameObject == working[40] && !working[15].activeInHierarchy)
                {
                    doorsOpen(40);
                }
                if (hit.collider.gameObject == working[41] && !working[16].activeInHierarchy)
                {
                    doorsOpen(41);
                }
                if (hit.collider.gameObject == working[42] && !working[17].activeInHierarchy)
                {
                    doorsOpen(42);
                }
                if (hit.collider.gameObject == working[43] && !working[18].activeInHierarchy)
                {
                    doorsOpen(43);
                }
                if (hit.collider.gameObject == working[44] && !working[19].activeInHierarchy)
                {
                    doorsOpen(44);
                }
                if (hit.collider.gameObject == working[45] && !working[20].activeInHierarchy)
                {
                    doorsOpen(45);
                }
                if (hit.collider.gameObject == working[46] && !working[21].activeInHierarchy)
                {
                    doorsOpen(46);
                }
                
                // Objects 48 to 55 are the close-ups that doorsOpen shows at door index + 9.
                // Clicking one closes the view through doorsClose.
                if (hit.collider.gameObject == working[48])
                {
                   doorsClose(48);
                }
                else if (hit.collider.gameObject == working[49])
                {
                    doorsClose(49);
                }
                else if (hit.collider.gameObject == working[50])
                {
                    doorsClose(50);
                }
                else if (hit.collider.gameObject == working[51])
                {
                    doorsClose(51);
                }
                else if (hit.collider.gameObject == working[52])
                {
                    doorsClose(52);
                }
                else if (hit.collider.gameObject == working[53])
                {
                    doorsClose(53);
                }
                else if (hit.collider.gameObject == working[54])
                {
                    doorsClose(54);
                }
                else if (hit.collider.gameObject == working[55])
                {
                    doorsClose(55);
                }
                
                
                
                // Rock use: with the rock armed, a hit on working[65] hides the icon and the
                // target and shows working[66]. Any other hit while armed turns the icon white,
                // raises the refusal sound flag and disarms, so one wrong click cancels the
                // selection.
                if (hit.collider.gameObject == working[65] && isRock == true)
                {
                    isRock = false;
                   working[58].SetActive(false);
                   working[66].SetActive(true);
                   working[65].SetActive(false);
                   Models.testSoundWork = true;
                }
                else if(isRock == true)
                {
                    working[58].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isRock = false;
                }
                
                // The key follows the same pattern on working[63], revealing working[64].
                if (hit.collider.gameObject == working[63] && isKey == true)
                {
                    isKey = false;
                   working[60].SetActive(false);
                   working[63].SetActive(false);
                   working[64].SetActive(true);
                   Models.testSoundWork = true;
                }
                else if(isKey == true)
                {
                    working[60].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isKey = false;
                }
                
                // The vantuz follows the same pattern on working[67], but no object is shown in
                // its place.
                if (hit.collider.gameObject == working[67] && isVantuz == true)
                {
                    isVantuz = false;
                   working[62].SetActive(false);
                   working[67].SetActive(false);
                   Models.testSoundWork = true;
                }
                else if(isVantuz == true)
                {
                    working[62].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isVantuz = false;
                }
                
                
            }
        }
        
        
        
        
        // While a close-up is shown, the player is pinned there every frame at z -998.7, from x
        // -0.3 for working[48] to x -1406 for working[55]. working[4], shown by the working[3]
        // click, uses x -1592. These are independent ifs, so if several were active the last one
        // checked would win.
        if (working[48].activeInHierarchy)
        {
            working[0].transform.position = new Vector3(-0.3f,35.9f,-998.7f);
        }
        if (working[49].activeInHierarchy)
        {
            working[0].transform.position = new Vector3(-196.6f,35.9f,-998.7f);
        }
        if (working[50].activeInHierarchy)
        {
            working[0].transform.position = new Vector3(-398f,35.9f,-998.7f);
        }
        if (working[51].activeInHierarchy)
        {
            working[0].transform.position = new Vector3(-596f,35.9f,-998.7f);
        }
        if (working[52].activeInHierarchy)
        {
            working[0].transform.position = new Vector3(-793f,35.9f,-998.7f);
        }
        if (working[53].activeInHierarchy)
        {
            working[0].transform.position = new Vector3(-1003f,35.9f,-998.7f);
        }
        if (working[54].activeInHierarchy)
        {
            working[0].transform.position = new Vector3(-1205f,35.9f,-998.7f);
        }
        if (working[55].activeInHierarchy)
        {
            working[0].transform.position = new Vector3(-1406f,35.9f,-998.7f);
        }
        if (working[4].activeInHierarchy)
        {
            working[0].transform.position = new Vector3(-1592f,35.9f,-998.7f);
        }
    }

    /// <summary>
    /// UI callback: tints the rock icon green and arms the selection that the next left click to
    /// reach a collider in Update consumes.
    /// </summary>
    public void btn_rock()
    {
        working[58].GetComponent<Image>().color = Color.green;
        isRock = true;
    }

    /// <summary>
    /// Same as btn_rock, for the key icon working[60].
    /// </summary>
    public void btn_key()
    {
        working[60].GetComponent<Image>().color = Color.green;
        isKey = true;
    }

    /// <summary>
    /// Same as btn_rock, for the vantuz icon working[62].
    /// </summary>
    public void btn_vantuz()
    {
        working[62].GetComponent<Image>().color = Color.green;
        isVantuz = true;
    } 

    /// <summary>
    /// Shows close-up n + 9 for door n (39 gives 48), hides the door, and switches working[1] off
    /// and working[2] on. With working[1] inactive, Update stops moving the player, and the pinning
    /// at the end of Update holds the player at the close-up's spot.
    /// </summary>
    void doorsOpen(int n)
    {
        Models.testSoundWork = true;
        working[n].SetActive(false);
        working[n + 9].SetActive(true);
        working[1].SetActive(false);
        working[2].SetActive(true);
    }
    /// <summary>
    /// Reverses doorsOpen: n - 9 brings the door back (48 gives 39). Reactivating working[1]
    /// restores movement, and after the facing reset the player is placed on floor etaz; for
    /// example, etaz 2 gives y 235.9.
    /// </summary>
    void doorsClose(int n)
    {
        Models.testSoundWork = true;
        working[n].SetActive(false);
        working[n - 9].SetActive(true);
        working[2].SetActive(false);
        working[1].SetActive(true);
        
        working[5].transform.rotation = working[6].transform.rotation;
        working[0].transform.rotation = new Quaternion(0f,180f,0f,0f);
        if (etaz == 0)
        {
            working[0].transform.position = new Vector3(19.5f,35.9f,58.1f);
        }
        if (etaz == 1)
        {
            working[0].transform.position = new Vector3(19.5f,135.9f,58.1f);
        }
        if (etaz == 2)
        {
            working[0].transform.position = new Vector3(19.5f,235.9f,58.1f);
        }
        if (etaz == 3)
        {
            working[0].transform.position = new Vector3(19.5f,335.9f,58.1f);
        }
        if (etaz == 4)
        {
            working[0].transform.position = new Vector3(19.5f,435.9f,58.1f);
        }
        if (etaz == 5)
        {
            working[0].transform.position = new Vector3(19.5f,535.9f,58.1f);
        }
    }
}
