/*
 * While the player stays inside this trigger, enables this area's traffic and deactivates each
 * object in OtherAreas on every physics step.
 */
using UnityEngine;

public class TrafficActivator : MonoBehaviour {

    public GameObject TrafficofArea;
    public GameObject[] OtherAreas;
    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            TrafficofArea.SetActive(true);
            foreach(GameObject go in OtherAreas)
            {
                go.SetActive(false);
            }
        }
    }
}
