/*
 * Drives a NavMeshAgent in one of two modes chosen by the object's name. An object named "Thula"
 * chases the tagged Player during saved UserLevel 7 or 9. Getting 300 units away from it completes
 * the mission and raises UnlockedLevels, while touching the player after enough chase time fails
 * it. Any other object drives through the child transforms of Path as waypoints.
 * MissionCompleteNow and MissionFailedNow share the once flag, so only the first result to fire
 * changes the UI.
 */
using UnityEngine;
using UnityEngine.AI;


public class Traffic : MonoBehaviour {
    public GameObject Path;
    public NavMeshAgent Vehicle;
    [HideInInspector]
    public Transform[] waypoints;


    public bool LoopPath = true;

    public Transform Player;
	int speed = 10;
	/// <summary>
	/// Index of the waypoint being driven to; Update resets it to 0 when it equals the array
	/// length.
	/// </summary>
	public int current;
	float temp;
    /// <summary>
    /// Seconds of chase time. Only the chase branches advance it, and it is reset to 0 when the
    /// player gets away; OnCollisionStay compares it against 10 or 15.
    /// </summary>
    float tempno;
    bool once; 

	void Awake() {
        if (gameObject.name == "Thula")
        {
            Player = GameObject.FindGameObjectWithTag("Player").transform;
        }else
        {
            waypoints = new Transform[Path.transform.childCount];
            for (int k = 0; k < Path.transform.childCount; k++)
            {
                waypoints[k] = Path.transform.GetChild(k);
            }
        }
        once = false;
	}


    void Update()
    {
        if (gameObject.name == "Thula")
        {
            if(PlayerPrefs.GetInt("UserLevel") == 7) //Level 8
            {
                // The level 7 chase runs only while Controls[1] is active in the hierarchy.
                if (GameManager.instance.Controls[1].activeInHierarchy)
                {
                    Player = GameObject.FindGameObjectWithTag("Player").transform;
                    float distance = Vector3.Distance(Vehicle.GetComponent<Transform>().position, Player.position);
                    Vehicle.SetDestination(new Vector3(Player.position.x, Player.position.y, Player.position.z));
                    tempno += 1 * Time.deltaTime;
                    // The check repeats every frame while the distance stays at 300 or more, so
                    // Invoke queues MissionCompleteNow again each frame; once limits the UI change
                    // to the first call.
                    if (distance >= 300)
                    {
                        GameManager.instance.MissionTargets[49].SetActive(false);
                        GameManager.instance.MissionTargets[50].SetActive(false);
                        if (PlayerPrefs.GetInt("UnlockedLevels") < 8)
                        {
                            PlayerPrefs.SetInt("UnlockedLevels", 8);
                        }
                        GameManager.instance.CurrentObjective.text = "Cops Loosed...";
                        GameManager.instance.CurrentObjectiveCar.text = "Cops Loosed...";
                        Invoke("MissionCompleteNow", 3);
                        tempno = 0;
                    }
                }
                    
            }
            else if (PlayerPrefs.GetInt("UserLevel") == 9)
            {
                // Level 9 has no Controls check and completes at once rather than after 3 seconds,
                // raising UnlockedLevels to 10.
                Player = GameObject.FindGameObjectWithTag("Player").transform;
                float distance = Vector3.Distance(Vehicle.GetComponent<Transform>().position, Player.position);
                Vehicle.SetDestination(new Vector3(Player.position.x, Player.position.y, Player.position.z));
                tempno += 1 * Time.deltaTime;
                if (distance >= 300)
                {
                    GameManager.instance.MissionTargets[49].SetActive(false);
                    GameManager.instance.MissionTargets[50].SetActive(false);
                    if (PlayerPrefs.GetInt("UnlockedLevels") < 10)
                    {
                        PlayerPrefs.SetInt("UnlockedLevels", 10);
                    }
                    MissionCompleteNow();
                    tempno = 0;
                }
            }
                       

        }else
        {
            // Wraps an index that equals the array length before it is used to read a waypoint.
            if (current == waypoints.Length)
            {
                current = 0;
            }
            float distance = Vector3.Distance(Vehicle.GetComponent<Transform>().position, waypoints[current].position);

            // A waypoint counts as reached within 3 units. For example, at distance 2.5 from
            // waypoint 1 of 4, current becomes 2.
            if (distance > 3)
            {
                
                if (Vehicle)
                {
                    Vehicle.SetDestination(new Vector3(waypoints[current].position.x, waypoints[current].position.y, waypoints[current].position.z));
                }
            }
            else
            {
                if (current != waypoints.Length - 1)
                {
                    current = current + 1;
                }
                else
                {
                    // At the last waypoint with LoopPath off, current stays put and the agent
                    // keeps its last destination.
                    if (LoopPath)
                    {
                        current = 0;
                        Vehicle.SetDestination(new Vector3(waypoints[current].position.x, waypoints[current].position.y, waypoints[current].position.z));
                    }
                }
            }
        }
    }


    void OnCollisionStay(Collision other)
    {
        // Level 7 fails after 10 seconds of chase while touching the player; level 9 also needs
        // the player's car speed below 60 and 15 seconds.
        if(PlayerPrefs.GetInt("UserLevel") == 7)
        {
            if (tempno >= 10 && other.gameObject.tag == "Player")
            {
                MissionFailedNow();
            }
        }else if(PlayerPrefs.GetInt("UserLevel") == 9)
        {
            if (GameManager.instance.TempPlayerV1)
            {
                if (GameManager.instance.TempPlayerV1.GetComponent<RCC_CarControllerV3>().speed < 60 && tempno >= 15 && other.gameObject.tag == "Player")
                {
                    MissionFailedNow();

                }
            }
        }
        
    }

    void MissionCompleteNow()
    {
        // Hides Controls 2, 3, 4 and 6 and shows 5 before the result screen. Once is set even when
        // already true, so later calls do nothing.
        if (!once)
        {
            GameManager.instance.Controls[2].SetActive(false);
            GameManager.instance.Controls[3].SetActive(false);
            GameManager.instance.Controls[4].SetActive(false);
            GameManager.instance.Controls[6].SetActive(false);
            GameManager.instance.Controls[5].SetActive(true);
            UIManager.instance.MissionComplete();
        }
        once = true;
    }

    void MissionFailedNow()
    {
        if (!once)
        {
            GameManager.instance.Controls[2].SetActive(false);
            GameManager.instance.Controls[3].SetActive(false);
            GameManager.instance.Controls[4].SetActive(false);
            GameManager.instance.Controls[6].SetActive(false);
            GameManager.instance.Controls[5].SetActive(true);
            UIManager.instance.MissionFailed();
        }
        once = true;
    }
}
