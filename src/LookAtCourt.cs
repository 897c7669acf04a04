/*
 * Turns this object every frame to face the scene object named "Neon Parking Path", which Start
 * finds once.
 */
using UnityEngine;

public class LookAtCourt : MonoBehaviour {
    private Transform court;
    // Use this for initialization
    void Start()
    {
        court = GameObject.Find("Neon Parking Path").transform;
    }

    void Update()
    {
        transform.LookAt(court);
    }
}
