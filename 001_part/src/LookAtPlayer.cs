using UnityEngine;

public class LookAtPlayer : MonoBehaviour {
    public static LookAtPlayer instance;
    public Transform TargetMission;

    private void Start() {
        instance = this;
        TargetMission = GameObject.FindGameObjectWithTag("Player").transform;
    }

    /// <summary>
    /// Faces the player each frame; ExitCar clears TargetMission, so it is found again here. While
    /// no active object carries the tag, the last target is kept.
    /// </summary>
    private void LateUpdate() {
        if (!TargetMission || !TargetMission.gameObject.activeInHierarchy)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player)
                TargetMission = player.transform;
        }
        if (TargetMission)
            transform.LookAt(TargetMission);
    }
}
