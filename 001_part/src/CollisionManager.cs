/*
 * Runs per-level mission logic from the physics callbacks of whatever object carries this
 * component. Each callback reads the saved "UserLevel" from PlayerPrefs, then branches on this
 * object's tag or name and on what touched it. Results are written into GameManager.instance
 * (MissionTargets, Controls, objective texts, the current vehicle), and a level's end goes through
 * MissionComplete or MissionFailed to UIManager, often delayed with Invoke. Per-instance progress
 * lives in tempno and once, progress shared by all instances lives in the static level4count and
 * level9, and unlocked levels and collected rings are kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
public class CollisionManager : MonoBehaviour
{
    private GameObject[] temp;
    /// <summary>
    /// Destination for the level 1 run; looked up by name on every trigger step, not assigned in
    /// the Inspector.
    /// </summary>
    private Transform Runpoint;
    /// <summary>
    /// Objects this instance drives: index 0 is the animated NavMesh character in level 1, and in
    /// level 9 every entry must have a child Animator and a child BoxCollider.
    /// </summary>
    public GameObject[] MissionObjects;
    /// <summary>
    /// Re-found by name as "FadeImage" before each use, so any Inspector value is overwritten.
    /// </summary>
    public GameObject FadeGame;
    /// <summary>
    /// Serves two uses, one per kind of object: a count of traffic hits on the level 5 Sunny cars,
    /// and the seconds spent inside a parking spot in levels 3 and 5.
    /// </summary>
    private float tempno;
    /// <summary>
    /// Per-instance latch: in level 4 it stops a parking spot from counting more than once while
    /// the car stays inside, and in DoneLevel5 it lets the completion sequence run once.
    /// </summary>
    private bool once;
    /// <summary>
    /// Static, so all parking spots in level 4 add to one total; the level completes when it
    /// reaches exactly 3.
    /// </summary>
    static public int level4count = 0;
    private float counter;
    /// <summary>
    /// Static flag set when the ComputerScan trigger fires in level 9; the FinalDoor trigger only
    /// acts once it is true, whichever instance set it.
    /// </summary>
    public static bool level9 = false;
    // Start is called before the first frame update
    void Start()
    {
        once = false;
    }
    /// <summary>
    /// Only level 5 reacts to collisions; on other levels this callback does nothing.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (PlayerPrefs.GetInt("UserLevel") == 5)
        {
            if(gameObject.name == "Sunny1")
            {
                // A traffic car hitting Sunny1 while Controls[0] is shown knocks it out: its
                // parent's NavMeshAgent and Traffic driver are switched off and its Rigidbody
                // constraints are cleared so physics can push it freely.
                if (other.gameObject.tag == "TrafficCar" && GameManager.instance.Controls[0].activeInHierarchy)
                {
                    tempno += 1;
                    GetComponentInParent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                    GetComponentInParent<Traffic>().enabled = false;
                    // MissionTargets[82] doubles as the marker that Sunny1 has been knocked out;
                    // the Player branch below reads it.
                    GameManager.instance.MissionTargets[82].SetActive(true);
                    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    Debug.LogError(tempno);
                    // tempno starts at 0, so the first hit makes it 1 and runs this block; a
                    // second hit makes it 2 and skips it.
                    if (tempno == 1)
                    {
                        this.gameObject.GetComponent<CollisionManager>().enabled = false;
                        MissionObjects[0].SetActive(true);
                        GameManager.instance.MissionTargets[31].SetActive(false);
                        GameManager.instance.MissionTargets[86].SetActive(false);
                        GameManager.instance.CurrentObjective.text = "Well Done.... Other Car has appeared on the Map";
                        GameManager.instance.CurrentObjectiveCar.text = "Well Done.... Other Car has appeared on the Map";
                    }
                }
                // Touching Sunny1 with the player before either Sunny car has been knocked out
                // (neither marker 82 nor 84 is active) fails the mission two seconds later.
                if(other.gameObject.tag == "Player")
                {
                    if(!GameManager.instance.MissionTargets[82].activeInHierarchy && !GameManager.instance.MissionTargets[84].activeInHierarchy)
                    {
                        Invoke("MissionFailed", 2f);
                    }
                    
                }
            }
            else if(gameObject.name == "Sunny2")
            {
                // Same knock-out steps as for Sunny1, but it sets marker 84, which the Sunny1
                // player check also reads.
                if (other.gameObject.tag == "TrafficCar" && GameManager.instance.Controls[0].activeInHierarchy)
                {
                    tempno += 1;
                    GetComponentInParent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                    GetComponentInParent<Traffic>().enabled = false;
                    GameManager.instance.MissionTargets[84].SetActive(true);
                    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    
                    // After the increment tempno is at least 1 on any hit, so the first traffic
                    // hit on Sunny2 stops the timer and schedules DoneLevel5 three seconds on.
                    if (tempno >= 1)
                    {
                        this.gameObject.GetComponent<CollisionManager>().enabled = false;
                        GameManager.instance.StartTimer = false;
                        GameManager.instance.MissionTargets[87].SetActive(false);
                        GameManager.instance.MissionTargets[85].SetActive(false);
                        GameManager.instance.MissionTargets[88].SetActive(false);
                        GameManager.instance.CurrentObjective.text = "Sarah: Others cant Win the Race Now ";
                        GameManager.instance.CurrentObjectiveCar.text = "Sarah: Others cant Win the Race Now";
                        // Invoke looks the method up by its name string, so renaming DoneLevel5
                        // breaks this call with no compile error.
                        Invoke("DoneLevel5", 3f);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Clears the latch only on Sunny1; Sunny2 keeps its own once, which DoneLevel5 on that
    /// instance reads.
    /// </summary>
    void OnCollisionExit(Collision other)
    {
        if(gameObject.name == "Sunny1")
        {
            once = false;
        }
    }
    /// <summary>
    /// Called on each physics step while another collider stays inside this trigger, so the work
    /// below repeats on every step until the object is destroyed, disabled or left.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        // All level branches inside this block need the Player-tagged collider; only the level 8
        // check further down runs for other colliders.
        if (other.gameObject.tag == "Player")
        {
            // The level checks are separate ifs, not else-ifs, but UserLevel holds one value, so
            // only one level branch runs, plus the vehicle entry block at the end.
            if (PlayerPrefs.GetInt("UserLevel") == 1)
            {
                if (gameObject.tag == "InEyes")
                {
                    Runpoint = GameObject.Find("Run Path").transform;
                    // Once the character's Animator has "Dead" set, it is no longer sent toward
                    // the run point.
                    if (!MissionObjects[0].GetComponent<Animator>().GetBool("Dead"))
                    {
                        MissionObjects[0].GetComponent<Animator>().SetBool("Run", true);
                        MissionObjects[0].GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(Runpoint.position);
                    }
                }
            }
            // Level 2 uses tag InEyes (seen), DisableCam (hold to disable a camera), Parked (van
            // delivered) and GarageDoor.
            if (PlayerPrefs.GetInt("UserLevel") == 2)
            {
                if (gameObject.tag == "InEyes")
                {
                    GameManager.instance.CurrentObjective.text = "Your Cover has been blown";
                    Invoke("MissionFailed", 2f);
                }
                if (gameObject.tag == "DisableCam")
                {
                    GameManager.instance.MissionTargets[74].SetActive(true);
                    gameObject.GetComponent<AudioSource>().enabled = true;
                    // MissionTargets[75]'s Image fill is read here but never set in this
                    // component; once it reaches 0.7 the camera counts as disabled and the trigger
                    // object is destroyed, which ends these steps.
                    float aud = GameManager.instance.MissionTargets[75].GetComponent<Image>().fillAmount;
                    if(aud >= 0.7f )
                    {
                        // Stores the camera's disabled state in PlayerPrefs as "DisableCamera".
                        PlayerPrefs.SetInt("DisableCamera", 1);
                        GameManager.instance.MissionTargets[74].SetActive(false);
                        Destroy(gameObject);
                        GameManager.instance.CurrentObjective.text = "Get Into Security Van";
                        GameManager.instance.CurrentObjectiveCar.text = "Get Into Security Van";
                        GameManager.instance.MissionTargets[73].SetActive(true);
                        GameManager.instance.MissionTargets[76].SetActive(true);
                    }
                }
                // Any collider whose name contains "Van" on a Parked trigger ends the level.
                if(gameObject.tag == "Parked" && other.gameObject.name.Contains("Van"))
                {
                    // Only raises UnlockedLevels, so a player who has already unlocked later
                    // levels keeps them.
                    if(PlayerPrefs.GetInt("UnlockedLevels") < 3)
                    {
                        PlayerPrefs.SetInt("UnlockedLevels", 3);
                    }
                    Invoke("MissionComplete", 3f);
                }
                if(gameObject.tag == "GarageDoor")
                {
                    // The parent Animator is enabled before the object is detached, because after
                    // detaching GetComponentInParent no longer finds the parent.
                    if(gameObject.GetComponentInParent<Animator>())
                        gameObject.GetComponentInParent<Animator>().enabled = true;
                    this.transform.parent = null;
                    Destroy(gameObject);
                }
            }
            if (PlayerPrefs.GetInt("UserLevel") == 3)
            {
                // Only a car whose name contains "Luxary" counts for level 3 parking.
                if (gameObject.tag == "Parked" && other.gameObject.name.Contains("Luxary"))
                {
                    // The car must be within 1.5 units of the spot's centre; leaving that radius
                    // resets the progress bar and the seconds held.
                    float dist = Vector3.Distance(other.transform.position, transform.position);
                    if(dist < 1.5f)
                    {
                        GameManager.instance.MissionTargets[93].SetActive(true);
                        GameManager.instance.MissionTargets[93].GetComponent<Animator>().enabled = true;
                        // tempno grows by the frame time on each step the car stays close, so it
                        // measures seconds held; if each step adds 0.02, it exceeds 4 on about the
                        // 201st step.
                        tempno += 1 * Time.deltaTime;
                        if(tempno > 4)
                        {
                            FadeGame = GameObject.Find("FadeImage");
                            FadeGame.GetComponent<Image>().enabled = true;
                            FadeGame.GetComponent<Animator>().enabled = true;
                            // GameObject.Find only returns active objects, so after the first spot
                            // hides Female_Limo, a later spot, with its own tempno, reaches the
                            // else branch and completes the level.
                            GameObject temp = GameObject.Find("Female_Limo");
                            if (temp)
                            {
                                // Passenger dropped: the targets switch to the next leg, the
                                // player can't leave the car, and the mission timer starts before
                                // this spot is removed.
                                temp.SetActive(false);
                                GameManager.instance.MissionTargets[5].SetActive(false);
                                GameManager.instance.MissionTargets[6].SetActive(true);
                                GameManager.instance.MissionTargets[7].SetActive(true);
                                GameManager.instance.MissionTargets[78].SetActive(false);
                                GameManager.instance.CurrentObjectiveCar.text = GameManager.instance.ObjectivesCar[3];
                                GameManager.instance.CanExit = false;
                                GameManager.instance.StartTimer = true;
                                GameManager.instance.MissionTargets[27].SetActive(true);
                                GameManager.instance.MissionTargets[93].SetActive(false);
                                Destroy(gameObject);
                            }
                            else
                            {
                                // No passenger left in the scene, so reaching this spot finishes
                                // level 3 and raises UnlockedLevels to 4 if it was lower.
                                gameObject.GetComponent<AudioSource>().enabled = true;
                                if(PlayerPrefs.GetInt("UnlockedLevels") < 4)
                                {
                                    PlayerPrefs.SetInt("UnlockedLevels", 4);
                                }
                                GameManager.instance.MissionTargets[93].SetActive(false);
                                Invoke("MissionComplete", 0f);
                            }

                        }
                    }
                    else
                    {
                        GameManager.instance.MissionTargets[93].GetComponent<Animator>().enabled = false;
                        GameManager.instance.MissionTargets[93].GetComponent<Image>().fillAmount = 0f;
                        GameManager.instance.MissionTargets[93].SetActive(false);
                        tempno = 0;
                    }
                }
                // Same door handling as in level 2.
                if (gameObject.tag == "GarageDoor")
                {
                    if (gameObject.GetComponentInParent<Animator>())
                        gameObject.GetComponentInParent<Animator>().enabled = true;
                    this.transform.parent = null;
                    Destroy(gameObject);
                }
            }
            if (PlayerPrefs.GetInt("UserLevel") == 4)
            {
                // In level 4 the behaviour depends on whether Controls[1] is shown; this branch
                // handles that case and the else branch below handles the other.
                if(GameManager.instance.Controls[1].activeInHierarchy)
                {
                    // The current vehicle's name picks which car's targets to use; Sunny2 is
                    // tested first, so a name containing more than one of these matches the first.
                    if(GameManager.instance.TempPlayerV1.name.Contains("Sunny2"))
                    {
                        // The door is opened and detached but, unlike levels 2 and 3, not
                        // destroyed, so it can trigger again; hiding the per-car target 10 here is
                        // what the else branch below checks.
                        if (gameObject.tag == "GarageDoor")
                        {
                            GameManager.instance.MissionTargets[96].SetActive(false);
                            if (gameObject.GetComponentInParent<Animator>())
                                gameObject.GetComponentInParent<Animator>().enabled = true;
                            this.transform.parent = null;
                            GameManager.instance.MissionTargets[10].SetActive(false);
                        }
                        // The spot only accepts the car that is currently driven, matched by name.
                        if (gameObject.tag == "Parked" && other.gameObject.name.Contains("Sunny2"))
                        {
                            GameManager.instance.CurrentObjective.text = "Park The Car & Leave The Garage";
                            GameManager.instance.CurrentObjectiveCar.text = "Park The Car & Leave The Garage";
                            GameManager.instance.MissionTargets[9].SetActive(false);
                            GameManager.instance.MissionTargets[8].SetActive(true);
                            GameManager.instance.MissionTargets[11].SetActive(true);
                            GameManager.instance.MissionTargets[12].SetActive(true);
                            // Without the once latch the shared count would rise on every physics
                            // step the car stays parked and pass 3 at once.
                            if (!once)
                            {
                                level4count++;
                                once = true;
                                // Three spots each counted once take level4count from 0 to 1, 2
                                // and 3, and only the third schedules completion two seconds
                                // later.
                                if (level4count == 3)
                                {
                                    if(PlayerPrefs.GetInt("UnlockedLevels") < 5)
                                    {
                                        PlayerPrefs.SetInt("UnlockedLevels", 5);
                                    }
                                    Invoke("MissionComplete", 2f);
                                }
                            }
                            
                        }
                    }
                    else if(GameManager.instance.TempPlayerV1.name.Contains("Sunny1"))
                    {
                        // Same steps as the Sunny2 case, using targets 14 to 17 and hiding 15 at
                        // the door.
                        if (gameObject.tag == "GarageDoor")
                        {
                            GameManager.instance.MissionTargets[96].SetActive(false);
                            if (gameObject.GetComponentInParent<Animator>())
                                gameObject.GetComponentInParent<Animator>().enabled = true;
                            this.transform.parent = null;
                            GameManager.instance.MissionTargets[15].SetActive(false);
                        }
                        if (gameObject.tag == "Parked" && other.gameObject.name.Contains("Sunny1"))
                        {
                            GameManager.instance.CurrentObjective.text = "Park The Car & Leave The Garage";
                            GameManager.instance.CurrentObjectiveCar.text = "Park The Car & Leave The Garage";
                            GameManager.instance.MissionTargets[14].SetActive(false);
                            GameManager.instance.MissionTargets[8].SetActive(true);
                            GameManager.instance.MissionTargets[16].SetActive(true);
                            GameManager.instance.MissionTargets[17].SetActive(true);
                            if (!once)
                            {
                                level4count++;
                                once = true;
                                if (level4count == 3)
                                {
                                    if (PlayerPrefs.GetInt("UnlockedLevels") < 5)
                                    {
                                        PlayerPrefs.SetInt("UnlockedLevels", 5);
                                    }
                                    Invoke("MissionComplete", 2f);
                                }
                            }
                            
                        }
                    }
                    else if (GameManager.instance.TempPlayerV1.name.Contains("Sunny3"))
                    {
                        // Same steps again for Sunny3, using targets 19 to 22 and hiding 20 at the
                        // door.
                        if (gameObject.tag == "GarageDoor")
                        {
                            GameManager.instance.MissionTargets[96].SetActive(false);
                            if (gameObject.GetComponentInParent<Animator>())
                                gameObject.GetComponentInParent<Animator>().enabled = true;
                            this.transform.parent = null;
                            GameManager.instance.MissionTargets[20].SetActive(false);
                        }
                        if (gameObject.tag == "Parked" && other.gameObject.name.Contains("Sunny3"))
                        {
                            GameManager.instance.CurrentObjective.text = "Park The Car & Leave The Garage";
                            GameManager.instance.CurrentObjectiveCar.text = "Park The Car & Leave The Garage";
                            GameManager.instance.MissionTargets[19].SetActive(false);
                            GameManager.instance.MissionTargets[8].SetActive(true);
                            GameManager.instance.MissionTargets[21].SetActive(true);
                            GameManager.instance.MissionTargets[22].SetActive(true);
                            if (!once)
                            {                                
                                level4count++;
                                once = true;
                                if (level4count == 3)
                                {
                                    if (PlayerPrefs.GetInt("UnlockedLevels") < 5)
                                    {
                                        PlayerPrefs.SetInt("UnlockedLevels", 5);
                                    }
                                    Invoke("MissionComplete", 2f);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With Controls[1] hidden, the door only reacts after the driving branch has
                    // hidden that car's target (10, 15 or 20), and it needs TempPlayerV1 to be
                    // set.
                    if(GameManager.instance.TempPlayerV1)
                    {
                        if (GameManager.instance.TempPlayerV1.name.Contains("Sunny2"))
                        {
                            if (!GameManager.instance.MissionTargets[10].activeInHierarchy && gameObject.tag == "GarageDoor" )
                            {
                                if (gameObject.GetComponentInParent<Animator>())
                                    gameObject.GetComponentInParent<Animator>().enabled = true;
                                this.transform.parent = null;
                                GameManager.instance.CurrentObjective.text = GameManager.instance.Objectives[4];
                                GameManager.instance.CurrentObjectiveCar.text = GameManager.instance.Objectives[4];
                                GameManager.instance.MissionTargets[11].SetActive(false);
                                GameManager.instance.MissionTargets[13].SetActive(false);
                                // Clears this instance's latch; a spot that was counted counts
                                // again only if its own once is cleared.
                                once = false;
                            }
                        }
                        else if (GameManager.instance.TempPlayerV1.name.Contains("Sunny1"))
                        {
                            if (!GameManager.instance.MissionTargets[15].activeInHierarchy && gameObject.tag == "GarageDoor" )
                            {
                                if (gameObject.GetComponentInParent<Animator>())
                                    gameObject.GetComponentInParent<Animator>().enabled = true;
                                this.transform.parent = null;
                                GameManager.instance.MissionTargets[16].SetActive(false);
                                GameManager.instance.MissionTargets[18].SetActive(false);
                                GameManager.instance.CurrentObjective.text = GameManager.instance.Objectives[4];
                                GameManager.instance.CurrentObjectiveCar.text = GameManager.instance.Objectives[4];
                                once = false;


                            }
                        }
                        else if (GameManager.instance.TempPlayerV1.name.Contains("Sunny3"))
                        {
                            if (!GameManager.instance.MissionTargets[20].activeInHierarchy && gameObject.tag == "GarageDoor" )
                            {
                                if (gameObject.GetComponentInParent<Animator>())
                                    gameObject.GetComponentInParent<Animator>().enabled = true;
                                this.transform.parent = null;
                                GameManager.instance.MissionTargets[21].SetActive(false);
                                GameManager.instance.MissionTargets[23].SetActive(false);
                                GameManager.instance.CurrentObjective.text = GameManager.instance.Objectives[4];
                                GameManager.instance.CurrentObjectiveCar.text = GameManager.instance.Objectives[4];
                                once = false;
                            }
                        }
                    }
                    
                }
            }
            // Same hold-to-park timer as level 3, but any Player-tagged collider counts, with no
            // name check, and the passenger looked up is Female_Racer.
            if (PlayerPrefs.GetInt("UserLevel") == 5)
            {
                if (gameObject.tag == "Parked")
                {
                    float dist = Vector3.Distance(other.transform.position, transform.position);
                    if (dist < 1.5f)
                    {
                        GameManager.instance.MissionTargets[93].SetActive(true);
                        GameManager.instance.MissionTargets[93].GetComponent<Animator>().enabled = true;
                        tempno += 1 * Time.deltaTime;
                        if (tempno > 4)
                        {
                            FadeGame = GameObject.Find("FadeImage");
                            FadeGame.GetComponent<Image>().enabled = true;
                            FadeGame.GetComponent<Animator>().enabled = true;
                            // As in level 3, after Female_Racer is hidden Find stops returning
                            // her, so the next spot reached finishes the level.
                            GameObject temp = GameObject.Find("Female_Racer");
                            if (temp)
                            {
                                temp.SetActive(false);
                                GameManager.instance.MissionTargets[25].SetActive(false);
                                GameManager.instance.MissionTargets[26].SetActive(true);
                                GameManager.instance.CurrentObjectiveCar.text = GameManager.instance.ObjectivesCar[6];
                                GameManager.instance.StartTimer = true;
                                GameManager.instance.MissionTargets[27].SetActive(true);
                                GameManager.instance.MissionTargets[28].SetActive(true);
                                GameManager.instance.MissionTargets[93].SetActive(false);
                                Destroy(gameObject);
                            }
                            else
                            {
                                if (PlayerPrefs.GetInt("UnlockedLevels") < 6)
                                {
                                    PlayerPrefs.SetInt("UnlockedLevels", 6);
                                }
                                // Called directly here rather than through Invoke, so the
                                // completion runs on this physics step.
                                MissionComplete();
                            }

                        }
                    }
                    else
                    {
                        GameManager.instance.MissionTargets[93].GetComponent<Animator>().enabled = false;
                        GameManager.instance.MissionTargets[93].GetComponent<Image>().fillAmount = 0f;
                        GameManager.instance.MissionTargets[93].SetActive(false);
                        tempno = 0;
                    }
                }
            }
            if (PlayerPrefs.GetInt("UserLevel") == 7)
            {
                // Level 7 triggers only react while Controls[1] is hidden.
                if (gameObject.tag == "DisableCam" && !GameManager.instance.Controls[1].activeInHierarchy)
                {
                    // The fill is read before the animator is enabled, so each step compares the
                    // fill left by earlier steps; "BGElectric" must exist or these lookups throw.
                    float aud = GameObject.Find("BGElectric").GetComponent<Image>().fillAmount;
                    GameObject.Find("BGElectric").GetComponent<Animator>().enabled = true;
                    if (aud >= 0.7f)
                    {
                        // Destroying the bar, this trigger and "Chest1" together ends this hold
                        // and lets the bombs be planted.
                        Destroy(GameObject.Find("BGElectric"));
                        Destroy(gameObject);
                        Destroy(GameObject.Find("Chest1"));
                        GameManager.instance.CurrentObjective.text = "Bombs Collected: Now plant them one by one";
                        GameManager.instance.CurrentObjectiveCar.text = "Bombs Collected: Now plant them one by one";
                        GameManager.instance.MissionTargets[39].SetActive(true);
                    }
                }
                // LookAt and LookAt2 are one-shot: each shows its next targets and destroys its
                // own trigger.
                if (gameObject.tag == "LookAt" && !GameManager.instance.Controls[1].activeInHierarchy)
                {
                    GameManager.instance.CurrentObjective.text = "Goto Second Location & Place Bomb There";
                    GameManager.instance.CurrentObjectiveCar.text = "Goto Second Location & Place Bomb There";
                    GameManager.instance.MissionTargets[41].SetActive(true);
                    GameManager.instance.MissionTargets[43].SetActive(true);
                    Destroy(gameObject);
                }
                if (gameObject.tag == "LookAt2" && !GameManager.instance.Controls[1].activeInHierarchy)
                {
                    GameManager.instance.CurrentObjective.text = "Bomb Planted!!! Get into Getaway Vehicle";
                    GameManager.instance.CurrentObjectiveCar.text = "Bomb Planted!!! Get into Getaway Vehicle";
                    GameManager.instance.MissionTargets[45].SetActive(true);
                    GameManager.instance.MissionTargets[46].SetActive(true);
                    GameManager.instance.MissionTargets[47].SetActive(true);
                    Destroy(gameObject);
                }
            }
            // Level 9 chain: ComputerScan sets level9, which FinalDoor needs; CamerasDisable and
            // the unnamed DisableCam triggers act on their own.
            if(PlayerPrefs.GetInt("UserLevel") == 9)
            {
                if(gameObject.tag == "InEyes")
                {
                    GameManager.instance.CurrentObjective.text = "Your Cover has been blown";
                    Invoke("MissionFailed", 2f);
                }
                if(gameObject.name == "ComputerScan")
                {
                    if (gameObject.tag == "DisableCam")
                    {
                        GameManager.instance.MissionTargets[65].SetActive(true);
                        GameManager.instance.MissionTargets[66].SetActive(true);
                        // Hiding the mesh and turning off its BoxCollider keeps the scan from
                        // firing again while the 4.9-second Invoke is pending.
                        gameObject.GetComponent<MeshRenderer>().enabled = false;
                        gameObject.GetComponent<BoxCollider>().enabled = false;
                        // Every entry must have an Animator and a BoxCollider in itself or its
                        // children, or this throws.
                        foreach(GameObject MissionObject in MissionObjects)
                        {
                            MissionObject.GetComponentInChildren<Animator>().enabled = false;
                            MissionObject.GetComponentInChildren<BoxCollider>().enabled = false;
                        }
                        // Controls 0, 2, 3 and 4 stay hidden until EnableCameraLevel92 shows them
                        // again 4.9 seconds later.
                        GameManager.instance.Controls[0].SetActive(false);
                        GameManager.instance.Controls[2].SetActive(false);
                        GameManager.instance.Controls[3].SetActive(false);
                        GameManager.instance.Controls[4].SetActive(false);
                        Invoke("EnableCameraLevel92", 4.9f);
                        level9 = true;
                    }
                }
                else if (gameObject.name == "CamerasDisable")
                {
                    // Same as ComputerScan but shows targets 63 and 64, hands off to
                    // EnableCameraLevel9, and leaves level9 unchanged.
                    if (gameObject.tag == "DisableCam")
                    {
                        gameObject.GetComponent<BoxCollider>().enabled = false;
                        gameObject.GetComponent<MeshRenderer>().enabled = false;
                        foreach (GameObject MissionObject in MissionObjects)
                        {
                            MissionObject.GetComponentInChildren<Animator>().enabled = false;
                            MissionObject.GetComponentInChildren<BoxCollider>().enabled = false;
                        }
                        GameManager.instance.Controls[0].SetActive(false);
                        GameManager.instance.Controls[2].SetActive(false);
                        GameManager.instance.Controls[3].SetActive(false);
                        GameManager.instance.Controls[4].SetActive(false);
                        GameManager.instance.MissionTargets[63].SetActive(true);
                        GameManager.instance.MissionTargets[64].SetActive(true);
                        Invoke("EnableCameraLevel9", 4.9f);

                    }
                }
                else if (gameObject.name == "FinalDoor")
                {
                    // Until ComputerScan has run, the door only shows a hint and never schedules
                    // the cops.
                    if(level9)
                    {
                        if (gameObject.tag == "DisableCam")
                        {
                            FadeGame = GameObject.Find("FadeImage");
                            FadeGame.GetComponent<Image>().enabled = true;
                            FadeGame.GetComponent<Animator>().enabled = true;
                            if(!GameManager.instance.Controls[1].activeInHierarchy)
                            {
                                // Moves target 62 to target 67's position, only when Controls[1]
                                // is hidden.
                                GameManager.instance.MissionTargets[62].transform.position = new Vector3(GameManager.instance.MissionTargets[67].transform.position.x, GameManager.instance.MissionTargets[67].transform.position.y, GameManager.instance.MissionTargets[67].transform.position.z);

                                Debug.LogError("InsideCode");
                            }
                            GameManager.instance.CurrentObjective.text = "Loose the Cops";
                            GameManager.instance.CurrentObjectiveCar.text = "Loose the Cops";
                            // EnableCops runs ten seconds later; the trigger is not destroyed, so
                            // each further step while the player stays can schedule it again.
                            Invoke("EnableCops", 10f);
                        }
                    }
                    else
                    {
                        GameManager.instance.CurrentObjective.text = "Complete the Task First";
                    }
                }
                else if (gameObject.tag == "DisableCam")
                {
                    // Any other DisableCam object in level 9 fades the screen, places target 62 at
                    // target 60 when Controls[1] is hidden, and destroys itself.
                    FadeGame = GameObject.Find("FadeImage");
                    FadeGame.GetComponent<Image>().enabled = true;
                    FadeGame.GetComponent<Animator>().enabled = true;
                    if (!GameManager.instance.Controls[1].activeInHierarchy)
                    {
                        GameManager.instance.MissionTargets[61].SetActive(true);
                        GameManager.instance.MissionTargets[62].transform.position = new Vector3(GameManager.instance.MissionTargets[60].transform.position.x, GameManager.instance.MissionTargets[60].transform.position.y, GameManager.instance.MissionTargets[60].transform.position.z);
                    }
                    GameManager.instance.CurrentObjective.text = "Find & Hack the computer to Erase all evidence.";

                    Destroy(gameObject);
                }
            }
            if (PlayerPrefs.GetInt("UserLevel") == 10)
            {
                // In level 10 the DisableCam, Ring and End tags are tested in that order, so one
                // object follows one branch only.
                if (gameObject.tag == "DisableCam")
                {
                    GameManager.instance.MissionTargets[70].SetActive(true);
                    GameManager.instance.CurrentObjective.text = " Get Into the Vehicle";
                    Destroy(gameObject);
                }
                else if (gameObject.tag == "Ring")
                {
                   // Rings only count while the current vehicle is named exactly "Rhino"; from any
                   // other vehicle the ring stays.
                   if(GameManager.instance.TempPlayerV1 && GameManager.instance.TempPlayerV1.name == "Rhino")
                    {
                        // RingsCount is kept in PlayerPrefs and is not reset here; a count of 4
                        // becomes 5 on this ring, which shows target 72.
                        PlayerPrefs.SetInt("RingsCount", PlayerPrefs.GetInt("RingsCount") + 1);
                        if(PlayerPrefs.GetInt("RingsCount") == 5)
                        {
                            GameManager.instance.MissionTargets[72].SetActive(true);
                        }
                        Destroy(gameObject);
                    }
                }
                else if(gameObject.tag == "End")
                {
                    // The End trigger completes level 10 only when the stored count is exactly 5.
                    if(PlayerPrefs.GetInt("RingsCount") == 5)
                    {
                        MissionComplete();
                    }
                }
            }
            // A trigger with none of the mission tags counts as a vehicle entry point, but only
            // while GameManager.picked is false.
            if (!GameManager.instance.picked && gameObject.tag != "DisableCam" && gameObject.tag != "GarageDoor" && gameObject.tag != "Parked" && gameObject.tag != "LookAt" && gameObject.tag != "LookAt2" && gameObject.tag != "InEyes" && gameObject.tag != "Ring" && gameObject.tag != "End")
            {
				if (PlayerPrefs.GetInt ("UserLevel") == 1) {
					// HasKey makes this run once per PlayerPrefs store: the game is paused with
					// Time.timeScale 0 and target 94 is shown, and the key is saved straight away
					// so the pause is not shown again.
					if (!PlayerPrefs.HasKey ("EnteredCar")) {
						Time.timeScale = 0f;
						GameManager.instance.MissionTargets [94].SetActive (true);
						PlayerPrefs.SetInt ("EnteredCar", 1);
						PlayerPrefs.Save ();
					}
				}
                
                // The entry trigger must be a child of the vehicle; the parent becomes
                // TempPlayerV1 and this trigger object TempPlayerV2.
                GameManager.instance.TempPlayerV1 = gameObject.transform.parent.gameObject;
                GameManager.instance.TempVehicleTires = GameManager.instance.TempPlayerV1.transform;
                GameManager.instance.TempPlayerV2 = this.gameObject;
                GameManager.instance.GetInButton.SetActive(true);
            }
        }
        // Checked for any collider, not only the player: in level 8, WitnessCar inside this
        // trigger fails the mission at once, on every step it stays.
        if(PlayerPrefs.GetInt("UserLevel") == 8)
        {
            if (other.gameObject.name == "WitnessCar")
            {
                MissionFailed();
            }
        }
    }
    /// <summary>
    /// Invoked ten seconds after the level 9 FinalDoor trigger.
    /// </summary>
    void EnableCops()
    {
        GameManager.instance.MissionTargets[68].SetActive(true);
        GameManager.instance.MissionTargets[69].SetActive(true);
    }
    /// <summary>
    /// Pairs with the vehicle entry block, which shows the get-in button while the player stays
    /// inside.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameManager.instance.GetInButton.SetActive(false);
        }
    }
    /// <summary>
    /// Runs 4.9 seconds after CamerasDisable: shows Controls 0, 2, 3 and 4 again, hides
    /// Controls[1], and hides targets 63, 64, 101 and 102.
    /// </summary>
    void EnableCameraLevel9()
    {
        GameManager.instance.Controls[0].SetActive(true);
        GameManager.instance.Controls[1].SetActive(false);
        GameManager.instance.Controls[2].SetActive(true);
        GameManager.instance.Controls[3].SetActive(true);
        GameManager.instance.Controls[4].SetActive(true);
        GameManager.instance.MissionTargets[63].SetActive(false);
        GameManager.instance.MissionTargets[64].SetActive(false);
        GameManager.instance.MissionTargets[101].SetActive(false);
        GameManager.instance.MissionTargets[102].SetActive(false);
    }
    /// <summary>
    /// Undoes the ComputerScan step in the same way, hiding targets 65, 66 and 103 instead.
    /// </summary>
    void EnableCameraLevel92()
    {
        GameManager.instance.Controls[0].SetActive(true);
        GameManager.instance.Controls[1].SetActive(false);
        GameManager.instance.Controls[2].SetActive(true);
        GameManager.instance.Controls[3].SetActive(true);
        GameManager.instance.Controls[4].SetActive(true);
        GameManager.instance.MissionTargets[65].SetActive(false);
        GameManager.instance.MissionTargets[66].SetActive(false);
        GameManager.instance.MissionTargets[103].SetActive(false);
    }
    /// <summary>
    /// Public, and used by name through Invoke in this class; MissionFailed below differs only in
    /// the UIManager call it ends with.
    /// </summary>
    public void MissionComplete()
    {
        GameManager.instance.Controls[2].SetActive(false);
        GameManager.instance.Controls[3].SetActive(false);
        GameManager.instance.Controls[4].SetActive(false);
        GameManager.instance.Controls[6].SetActive(false);
        GameManager.instance.Controls[5].SetActive(true);
        // The Controls swap runs first, then UIManager.instance shows the result.
        UIManager.instance.MissionComplete();
    }
    /// <summary>
    /// Reached through Invoke by name in levels 2, 5 and 9, and called directly in level 8.
    /// </summary>
    void MissionFailed()
    {
        GameManager.instance.Controls[2].SetActive(false);
        GameManager.instance.Controls[3].SetActive(false);
        GameManager.instance.Controls[4].SetActive(false);
        GameManager.instance.Controls[6].SetActive(false);
        GameManager.instance.Controls[5].SetActive(true);
        UIManager.instance.MissionFailed();
    }
    void DoneLevel5()
    {
        // Runs only on the first call for this instance.
        if(!once)
        {
            GameManager.instance.Controls[2].SetActive(false);
            GameManager.instance.Controls[3].SetActive(false);
            GameManager.instance.Controls[4].SetActive(false);
            GameManager.instance.Controls[6].SetActive(false);
            GameManager.instance.MissionTargets[30].SetActive(true);
            if (PlayerPrefs.GetInt("UnlockedLevels") < 6)
            {
                PlayerPrefs.SetInt("UnlockedLevels", 6);
            }
            Invoke("MissionComplete", 5f);
        }
            // Set outside the if, so once is true after the first call and any later call skips
            // the sequence.
            once = true;
    }
}
