/*
 * Stops the NavMeshAgent on this object or a parent when a player vehicle, or a halted vehicle
 * ahead, stays inside its trigger, and restarts it later. OnTriggerStay sets the shared fields
 * stopped, isplayer and TempVehicle while something overlaps; Update passes them to TrafficAI,
 * which stops or resumes the agent; OnTriggerExit clears them and resumes the agent.
 */
using UnityEngine;

public class TrafficStop : MonoBehaviour {
    private float temp;
    private int tempcount;
    private bool stopped;
    private bool isplayer;
    public GameObject TempVehicle;

    // Use this for initialization
    void Start () {
        stopped = false;
        isplayer = false;
    }
	
	// Update is called once per frame
	void Update () {
        TrafficAI();
    }
    void TrafficAI()
    {
        if (stopped && isplayer)
        {
            if (GetComponentInParent<UnityEngine.AI.NavMeshAgent>())
            {
                GetComponentInParent<UnityEngine.AI.NavMeshAgent>().isStopped = true;
                // The first time traffic is blocked by the player on user level 1, the game is
                // paused and element 94 of MissionTargets is shown; saving the EnteredCar key
                // keeps this from happening again.
                if (PlayerPrefs.GetInt("UserLevel") == 1)
                {
                    if (!PlayerPrefs.HasKey("EnteredCar"))
                    {
                        Time.timeScale = 0f;
                        GameManager.instance.MissionTargets[94].SetActive(true);
                        PlayerPrefs.SetInt("EnteredCar", 1);
                        PlayerPrefs.Save();
                    }
                }
            }
        }
        else if (stopped && TempVehicle.GetComponentInParent<UnityEngine.AI.NavMeshAgent>() && TempVehicle.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().enabled)
        {
                // While the vehicle ahead is still stopped, this agent stays stopped too, so a
                // queue of cars holds behind it.
                if (TempVehicle.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().isStopped)
                {
                    gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().isStopped = true;
                }
                else
                {
                    // temp counts seconds since the last reset; temp % 5 < 1 holds in the first
                    // second of each 5-second window. Since temp starts at 0, one 0.016 s frame
                    // gives 0.016, which passes, so the agent resumes the same frame the vehicle
                    // ahead moves.
                    temp += 1f * Time.deltaTime;
                if (temp % 5f < 1f)
                {
                    if (gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>() && gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().enabled)
                    {
                        gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().isStopped = false;
                    }
                    stopped = false;
                        temp = 0f;
                    }
                }
            
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "TrafficStopPlayer")
        {
            stopped = true;
            isplayer = true;
            TempVehicle = other.gameObject;
        }else if (other.gameObject.tag == "TrafficStop")
        {
            // A TrafficStop collider whose parent is tagged Player is treated the same as the
            // player's own trigger.
            if (other.transform.parent.tag == "Player")
            {
                stopped = true;
                isplayer = true;
                TempVehicle = other.gameObject;
            }else if (other.gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>() && other.gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().isStopped)
            {
                // Behind a halted agent, this one stops only if that agent's TempVehicle has a
                // parent tagged Player.
                if(other.gameObject.GetComponent<TrafficStop>().TempVehicle.transform.parent.tag=="Player")
                {
                    stopped = true;
                    TempVehicle = other.gameObject;
                }
                else
                {
                    stopped = false;
                    TempVehicle = other.gameObject;
                }
            }
        }
        
    }
    /// <summary>
    /// Flags are cleared only when an enabled agent is found; otherwise stopped and isplayer stay
    /// set.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag=="Player")
        {
            if(gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>() && gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().enabled)
            {
                gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().isStopped = false;
                temp = 0f;
                stopped = false;
                isplayer = false;
            }
        }else if(other.gameObject.tag == "TrafficStopPlayer")
        {
            if (gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>() && gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().enabled)
            {
                gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().isStopped = false;
                temp = 0f;
                stopped = false;
                isplayer = false;
            }
        }else if (other.gameObject.tag == "TrafficStop")
        {
            // Leaving another vehicle's TrafficStop trigger does not reset isplayer.
            if (gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>() && gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().enabled)
            {
                gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().isStopped = false;
                temp = 0f;
                stopped = false;
            }
        }
    }
}
