/*
 * Runs a click-driven puzzle scene by raycasting the mouse into the world and showing or hiding
 * objects in the working array. A three-digit keypad opens a cabinet, the cabinet starts a chain
 * of falling vishka pieces, a card starts a timed walking segment, and armed UI icons act on
 * target objects. Update carries the whole flow, btn_number builds the keypad entry, and
 * vishkaLevel steps the falling pieces. The public icon and digit callbacks only arm flags or add
 * digits, which Update reads on later frames. The walking code and vishkaLevel share
 * moveDirection, and one countdown in timer serves both the light switches and the walking
 * segment.
 */
using System.Collections;//ЗАДАЧА 12
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;

public class level12 : MonoBehaviour {
 
        /// <summary>
        /// Countdown in seconds that only runs while inside 0 to 10. Once it drops below zero it
        /// rests there until a click sets it to 1 or 10.
        /// </summary>
        private float timer = 0;
    /// <summary>
    /// Number of keypad digits entered so far; the panel check in Update acts when this reaches 3.
    /// </summary>
    int testInt = 0;
    /// <summary>
    /// Selection flags armed by the public icon callbacks; the next raycast hit either uses or
    /// clears each one. Arming one flag does not clear the others, so several can be armed at once.
    /// </summary>
    private bool isKarta, isLopata, isMotiga, isSemya;
    public Text textPass;
    /// <summary>
    /// Keypad value built digit by digit: pressing 6, 8, 1 gives 600, then 680, then 681.
    /// </summary>
    int one = 0;
    /// <summary>
    /// Value shown in textPass, which is the digits entered so far: 6, then 68, then 681.
    /// </summary>
    int two = 0;
    
    /// <summary>
    /// Scene objects addressed by index throughout. Indexes up to 38 are read, so the array
    /// assigned in the Inspector needs at least 39 entries.
    /// </summary>
    public GameObject[] working = new GameObject[30];
    /// <summary>
    /// Mirrors Models.GActive every frame, so it needs at least as many entries as that array.
    /// </summary>
    public GameObject[] images = new GameObject[2];
    /// <summary>
    /// Eight pieces dropped one after another by vishkaLevel; each landing switches on the next
    /// piece.
    /// </summary>
    public GameObject[] vishka = new GameObject[8];
    public float speed = 10.0f;
    public float jumpSpeed = 18.0f;
    public float gravity = 4.0f;
    /// <summary>
    /// Movement vector written by both the walking segment and vishkaLevel, so whatever one leaves
    /// behind is what the other starts from.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;

    void Start()
    {
        // A Conts value of 1 is consumed here: it raises SaveLoad.testLoad and is reset to 0, so
        // it applies to this start only. Otherwise SaveLoad.testSave is raised.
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
        // Worked example: a switch click sets 1, the value falls by each frame's delta, lands in 0
        // to 0.05 after about a second, and the next step below zero leaves it resting.
        if (timer <= 10f && timer >= 0f)
        {
            timer -= Time.deltaTime;
            // A slow frame that would step past the whole window stops on 0, so the window still runs.
            if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;
        }
        // This window catches the single frame when the countdown passes just under 0.05: light
        // switches reappear and any walking sequence ends.
        if (timer <= 0.05f && timer >= 0.0f)
        {
            // All four switches come back together, whichever one started the countdown.
            working[21].SetActive(true);
            working[22].SetActive(true);
            working[23].SetActive(true);
            working[24].SetActive(true);
            // Ends the walking segment started by the card on working[32]. The views hidden at
            // that point come back and the walking objects are switched off.
            if (working[33].activeInHierarchy == true)
            {
                working[3].SetActive(true);
                working[4].SetActive(true);
                working[33].SetActive(false);
                working[34].SetActive(false);
                working[35].SetActive(false);
                working[36].SetActive(false);
                working[37].SetActive(false);
            }
        }//svet
        // Walking segment: working[36] carries a CharacterController that is steered by the
        // movement axes, taken relative to this component's transform.
        if (working[33].activeInHierarchy == true)
        {
            // Input is read only while grounded. While airborne, the last horizontal velocity
            // carries on and y keeps dropping by gravity each frame.
            if (working[36].GetComponent<CharacterController>().isGrounded)
            {
                moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
                moveDirection = transform.TransformDirection(moveDirection);
                // At full forward axis this moves 50 units per second, because Move below scales
                // by the frame delta.
                moveDirection *= 50;
            }
            moveDirection.y -= gravity * Time.deltaTime;
            working[36].GetComponent<CharacterController>().Move(moveDirection * Time.deltaTime);
            // working[34] follows working[36] on x and z but is pinned at height 90.5.
            Vector3 position = working[36].transform.position;
            position.y = 90.5f;
            working[34].transform.position = position;
        }
        // While the drop view working[5] is on, every piece is stepped each frame; vishkaLevel
        // itself skips pieces that are inactive or already grounded.
        if (working[5].activeInHierarchy == true)
        {
            for (var i = 0; i <= 7; i++)
            {
                vishkaLevel(i);
            }
            //GAMEOVER
            if (level12_testBlocks.test == true)//В ЗОНЕ СМЕРТИ
            {
                // The flag is static and so survives LoadScene. Clearing it first keeps the
                // reloaded scene from being sent back again at once.
                level12_testBlocks.test = false;
                SceneManager.LoadScene(12);
            }
        }
        // Volume is re-read from PlayerPrefs every frame, so a value saved elsewhere applies right
        // away.
        AudioListener.volume = PlayerPrefs.GetFloat("Volume");
        for (int i = 0; i < Models.GActive.Length; i++)
        {
            Models.objneedshow[i].SetActive(Models.GActive[i]);
            images[i].SetActive(Models.GActive[i]);
        }//Models
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit1;
            // A click that hits nothing within 1000 units changes nothing, including any armed
            // icon selection.
            if (Physics.Raycast(ray1, out hit1, 1000))
            {
                //1 панель
                if (hit1.collider.gameObject == working[0])
                {
                    // Opens the keypad and restarts the digit count. one keeps its old value until
                    // the first digit overwrites it.
                    Models.testSoundWork = true;
                    working[1].SetActive(true);
                    working[0].SetActive(false);
                    testInt = 0;
                }
                //шкап
                if (hit1.collider.gameObject == working[2])
                {
                    // Cabinet: switches to the drop view working[5] and starts the first piece;
                    // the other pieces follow from vishkaLevel.
                    Models.testSoundWork = true;
                    working[3].SetActive(false);
                    working[4].SetActive(false);
                    working[6].SetActive(false);
                    working[5].SetActive(true);
                    vishka[0].SetActive(true);
                    //------ПОСТ ПРОЦЕССИНГ
                    if (PlayerPrefs.GetInt("bloom") == 1)
                    {
                        // Each effect on working[5] is on only when its PlayerPrefs key holds 1. A
                        // missing key reads as 0 and turns the effect off.
                        working[5].GetComponent<Bloom>().enabled = true;
                    }
                    else
                    {
                        working[5].GetComponent<Bloom>().enabled = false;
                    }
                    if (PlayerPrefs.GetInt("dof") == 1)
                    {
                        working[5].GetComponent<DepthOfField>().enabled = true;
                    }
                    else
                    {
                        working[5].GetComponent<DepthOfField>().enabled = false;
                    }
                    if (PlayerPrefs.GetInt("mb") == 1)
                    {
                        working[5].GetComponent<MotionBlur>().enabled = true;
                    }
                    else
                    {
                        working[5].GetComponent<MotionBlur>().enabled = false;
                    }
                    //------ПОСТ ПРОЦЕССИНГ
                }
                //кнопка карта
                if (hit1.collider.gameObject == working[13])
                {
                    // Each pick-up button hides itself and shows its icon: working[13] shows 17,
                    // 14 shows 18, 15 shows 19 and 16 shows 20.
                    Models.testSoundWork = true;
                    working[17].SetActive(true);
                    working[13].SetActive(false);
                }
                //кнопка моги
                if (hit1.collider.gameObject == working[14])
                {
                    Models.testSoundWork = true;
                    working[18].SetActive(true);
                    working[14].SetActive(false);
                }

                //кнопка лопата
                if (hit1.collider.gameObject == working[15])
                {
                    Models.testSoundWork = true;
                    working[19].SetActive(true);
                    working[15].SetActive(false);
                }

                //кнопка нога
                if (hit1.collider.gameObject == working[16])
                {
                    Models.testSoundWork = true;
                    working[20].SetActive(true);
                    working[16].SetActive(false);
                }

                //на каждой кнопке по источнику света
                if (hit1.collider.gameObject == working[21])
                {
                    // Each light switch hides itself and restarts the one-second countdown that
                    // brings all four back.
                    Models.testSoundWork = true;
                    working[21].SetActive(false);
                    timer = 1f;
                }
                if (hit1.collider.gameObject == working[22])
                {
                    Models.testSoundWork = true;
                    working[22].SetActive(false);
                    timer = 1f;
                }
                if (hit1.collider.gameObject == working[23])
                {
                    Models.testSoundWork = true;
                    working[23].SetActive(false);
                    timer = 1f;
                    // Only after the drop sequence has ended, which turns on working[12], does
                    // this switch reveal working[25] to [27] and play the particles on
                    // working[38].
                    if (working[12].activeInHierarchy == true)
                    {
                        working[25].SetActive(true);
                        working[26].SetActive(true);
                        working[27].SetActive(true);
                        working[38].GetComponent<ParticleSystem>().Play();
                    }
                }
                if (hit1.collider.gameObject == working[24])
                {
                    Models.testSoundWork = true;
                    working[24].SetActive(false);
                    timer = 1f;
                }

                //КНОПКИ 3Д - карта моги семья и лопата
                //1 кнопка
                if (hit1.collider.gameObject == working[28] && isKarta)
                {
                    // A card used on working[28] disarms and reveals working[29]. The else chain
                    // lets only one card outcome run per click.
                    Models.testSoundWork = true;
                    working[28].SetActive(false);
                    working[17].GetComponent<Image>().color = Color.white;
                    isKarta = false;
                    working[29].SetActive(true);
                }
                else
                //вторая кнопка
                if (hit1.collider.gameObject == working[32] && isKarta)
                {
                    // A card used on working[32] starts the walking segment. Setting timer to 10
                    // gives it about ten seconds before the countdown window ends it.
                    working[17].GetComponent<Image>().color = Color.white;
                    Models.testSoundWork = true;
                    isKarta = false;
                    working[3].SetActive(false);
                    working[4].SetActive(false);
                    working[33].SetActive(true);
                    working[34].SetActive(true);
                    working[35].SetActive(true);
                    working[36].SetActive(true);
                    working[37].SetActive(true);
                    timer = 10;
                }
                else
                //сброс кнопки
                  if (isKarta)
                {
                    // Any other hit while the card is armed disarms it with the refusal sound.
                    working[17].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isKarta = false;
                }
                if (hit1.collider.gameObject == working[27] && isMotiga)
                {
                    // The pick, armed through motiga, works only on working[27], which the third
                    // light switch reveals after the drop sequence.
                    Models.testSoundWork = true;
                    working[18].GetComponent<Image>().color = Color.white;
                    isMotiga = false;
                    working[30].SetActive(true);
                }
                else
                    if (isMotiga)
                {
                    working[18].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isMotiga = false;
                }
                if (hit1.collider.gameObject == working[30] && isSemya)
                {
                    // The foot icon used on working[30], which the pick reveals, hides the icon
                    // itself rather than only resetting its colour, and moves working[31] to a
                    // fixed spot.
                    Models.testSoundWork = true;
                    working[20].SetActive(false);
                    isSemya = false;
                    working[31].transform.position = new Vector3(82.66f, 3, -41.30544f);
                }
                else
                        if (isSemya)
                {
                    working[20].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isSemya = false;
                }
                // No branch accepts the shovel, so every hit while it is armed disarms it with the
                // refusal sound.
                if (isLopata)
                {
                    working[19].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isLopata = false;
                }
            }
        }
        //------панель------
        if (working[1].activeInHierarchy == true)
        {
            // The display refreshes every frame while the keypad is open.
            textPass.text = two.ToString();//tetxt
            // Runs every frame but decides only once three digits are in. An entry of 681 hides
            // the keypad and shows the cabinet working[2]; any other entry plays the refusal
            // sound, clears the entry and closes the keypad.
            if ((one == 681) && (testInt == 3))
            {
                Models.testSoundCraft = true;
                working[0].SetActive(false);
                working[1].SetActive(false);
                working[2].SetActive(true);
            }
            else
            {
                if (testInt == 3)
                {
                    Models.testSoundNo = true;
                    testInt = 0;
                    one = 0;
                    working[0].SetActive(true);
                    working[1].SetActive(false);
                }
            }
        }
        //------панель------
    }//Update

    /// <summary>
    /// Appends digit n: the first press sets the hundreds, the second the tens and the third the
    /// units, while two tracks the prefix for display. The third press plays no sound here, because
    /// the panel check in Update then plays the success or refusal sound.
    /// </summary>
    void btn_number(int n)
    {
        testInt++;
        if (testInt == 1)
        {
            Models.testSoundWork = true;
            one = n * 100;
            two = one / 100;
        }
        if (testInt == 2)
        {
            Models.testSoundWork = true;
            one = (one + (n * 10));
            two = one / 10;
        }
        if (testInt == 3)
        {
            one = (one + n);
            two = one;
        }
    }//btn_n

    /// <summary>
    /// Steps piece l only while it is active and still falling; the horizontal axis steers it
    /// sideways at 300 units per second while it sinks by gravity. On landing, the controller is
    /// switched off and a static collider plus Rigidbody gravity take over, then the next piece is
    /// switched on. Pieces 3, 5 and 6 use a BoxCollider and reveal extra working objects.
    /// </summary>
    void vishkaLevel(int l)
    {
        if ((vishka[l].GetComponent<CharacterController>().isGrounded == false) && (vishka[l].activeInHierarchy == true))
        {
            
            if (!vishka[l].GetComponent<CharacterController>().isGrounded)
            {
                // y restarts at zero on every airborne frame, so the downward step does not build
                // up between frames here.
                moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, 0);
                moveDirection = transform.TransformDirection(moveDirection);
                moveDirection *= 300;
            }
            moveDirection.y -= gravity * Time.deltaTime;

            vishka[l].GetComponent<CharacterController>().Move(moveDirection * Time.deltaTime);
            // Landing is judged from the Move just made, so a piece settles on the same frame it
            // touches down.
            if (vishka[l].GetComponent<CharacterController>().isGrounded)
            {
                vishka[l].GetComponent<CharacterController>().enabled = false;
                if ((l != 3) && (l != 5) && (l != 6))
                {
                    vishka[l].GetComponent<MeshCollider>().enabled = true;

                }
                else
                if ((l == 3) || (l == 5) || (l == 6))
                {
                    vishka[l].GetComponent<BoxCollider>().enabled = true;
                }
                if (l == 3)
                {
                    working[11].SetActive(true);
                }
                if (l == 5)
                {
                    working[8].SetActive(true);
                    working[7].SetActive(true);
                }
                if(l == 6) {
                    working[10].SetActive(true);
                    working[9].SetActive(true);
                }
                vishka[l].GetComponent<Rigidbody>().useGravity = true;
                // Pieces 0 to 6 hand over to the next one; piece 7 has no successor, which keeps
                // the index inside the eight-entry array.
                if (l <= 6){
                    vishka[l + 1].SetActive(true);
                }//текущий +1 

                // After the last landing, the drop view closes and the earlier views return. The
                // cabinet goes away, working[12] turns on for the third light switch, and every
                // piece is hidden.
                if (l == 7)
                {
                    working[12].SetActive(true);
                    working[3].SetActive(true);
                    working[4].SetActive(true);
                    working[6].SetActive(true);
                    working[5].SetActive(false);
                    working[2].SetActive(false);
                    for (var i = 0; i <= 7; i++)
                    {
                        vishka[i].SetActive(false);
                    }
                }//последний уровень
            }
        }//если не на земле и объект активен
    }//vishkaLevel

    /// <summary>
    /// Icon callbacks: each tints its icon green and arms its flag for the next click handled in
    /// Update.
    /// </summary>
    public void karta()
    {
        working[17].GetComponent<Image>().color = Color.green;
        isKarta = true;
    }
    public void motiga()//кирка
    {
        working[18].GetComponent<Image>().color = Color.green;
        isMotiga = true;
    }
    public void lopata()
    {
        working[19].GetComponent<Image>().color = Color.green;
        isLopata = true;
    }
    public void semya()//нога
    {
        working[20].GetComponent<Image>().color = Color.green;
        isSemya = true;
    }

    /// <summary>
    /// Digit callbacks 1 to 9 feed btn_number; this class has none for zero.
    /// </summary>
    public void btn_1()
    {
        btn_number(1);
    }
    public void btn_2()
    {
        btn_number(2);
    }
    public void btn_3()
    {
        btn_number(3);
    }
    public void btn_4()
    {
        btn_number(4);
    }
    public void btn_5()
    {
        btn_number(5);
    }
    public void btn_6()
    {
        btn_number(6);
    }
    public void btn_7()
    {
        btn_number(7);
    }
    public void btn_8()
    {
        btn_number(8);
    }
    public void btn_9()
    {

        btn_number(9);
    }
}//level12
