/*
 * Orbits this object around a target from mouse input. Each LateUpdate it turns yaw and pitch from
 * eased mouse axes, clamps pitch between yMinLimit and yMaxLimit, and places the object distance
 * units behind the target along the resulting view direction. Update spins it 25 degrees a frame
 * about Y, which only shows while target is unset, because LateUpdate otherwise overwrites the
 * rotation.
 */
using UnityEngine;

public class RCCCameraOrbit : MonoBehaviour {
    public Transform target;
    private float x = 0f, y = 0f, xAxis = 0.0f, yAxis = 0.0f;
    public float distance = 10.0f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public float yMinLimit = -20;
    public float yMaxLimit = 80;
    void Start (){
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }
    void Update(){
        transform.Rotate (0, 25 , 0);
    }
    void LateUpdate(){
        if(target) {
            // Eases each axis toward the raw mouse value by at most 0.5 per frame; a jump from 0 to
            // 2 takes four frames.
            xAxis = Mathf.Clamp(Input.GetAxis("Mouse X"), xAxis - .5f, xAxis + .5f);
            yAxis = Mathf.Clamp(Input.GetAxis("Mouse Y"), yAxis - .5f, yAxis + .5f);
            // The step is a fixed 0.02 factor, not frame time: with xSpeed 250 and an eased axis
            // of 1, yaw grows by 250 × 0.02 = 5 degrees per frame.
            x += xAxis * xSpeed * .02f;
            y -= yAxis * ySpeed * .02f;
            y = ClampAngle(y, yMinLimit, yMaxLimit);
            Quaternion rotation = Quaternion.Euler(y, x, 0);
            Vector3 origin = rotation * new Vector3(0f, 0f, -distance) + target.position ;
            transform.rotation = rotation;
            transform.position = origin;
        }
    }
    static float ClampAngle (float angle, float min, float max){
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp (angle, min, max);
    }
    public void ChangeCamera(GameObject obj){
        obj.GetComponent<RCCCameraOrbit>().enabled = !obj.GetComponent<RCCCameraOrbit> ().enabled;
    }
}
