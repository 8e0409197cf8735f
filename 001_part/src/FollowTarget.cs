using UnityEngine;

public class FollowTarget : MonoBehaviour {
    public static FollowTarget instance;
    public Transform target;
    public Vector3 offset = new Vector3(0f, 7.5f, 0f);

    private void Start() {
        instance = this;
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    /// <summary>
    /// Runs after every Update, so the player's movement this frame is already applied.
    /// </summary>
    private void LateUpdate() {
        // Destroyed objects test false in Unity, so this also re-finds a destroyed player. While no
        // active object carries the tag, the last target is kept.
        if (!target || !target.gameObject.activeInHierarchy)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player)
                target = player.transform;
        }
        if (target)
            transform.position = target.position + offset;
    }
}
