using UnityEngine;

public class LookAtPlayer : MonoBehaviour {
    public static LookAtPlayer instance;
    public Transform TargetMission;

    private void Start() {
        instance = this;
        TargetMission = GameObject.FindGameObjectWithTag("Player").transform;
    }

    /// <summary>
    /// Faces the player each frame; ExitCar clears TargetMission, so it is found again here.
    /// </summary>
    private void LateUpdate() {
        if (!TargetMission || !TargetMission.gameObject.activeInHierarchy)
        {
            TargetMission = GameObject.FindGameObjectWithTag("Player").transform;
        }
        transform.LookAt(TargetMission);
    }
}
