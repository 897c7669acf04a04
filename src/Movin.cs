/*
 * Moves a vehicle forward at a constant speed while turning it toward the current waypoint, which
 * is the child of waypoints at index i. It also spins the four wheels in proportion to speed.
 * Entering a trigger tagged "Traffic 1" advances i, enables cam when i reaches 3, and sets i back
 * to 0 after the last waypoint.
 */
using UnityEngine;

public class Movin : MonoBehaviour
{


    static int count = 0;
    public float speed;
    public Transform waypoints;
    public Transform cam;
    public int i;

    float rotation_speed = 1500.0f;
    public float wheel_rotation_speed;
    public Transform[] wheels;

    bool flag;

    void Start()
    {
        print("waypoints childs count Traffic " + waypoints.childCount);
        i = 0;
    }

    void Update()
    {

        transform.Translate(Vector3.forward * Time.deltaTime * speed);

        // Caps turning at 2 radians per second of frame time, so a sudden change of waypoint is
        // taken as a curve rather than a snap.
        float step = 2 * Time.deltaTime;

        Vector3 targetDir = waypoints.GetChild(i).position - transform.position;

        Vector3 newDir = Vector3.RotateTowards(transform.forward,
            targetDir, step, 100.0f);

        transform.rotation = Quaternion.LookRotation(newDir);



        // wheels must hold at least four entries, since all four indexes are used every frame.
        wheels[0].transform.Rotate(speed * wheel_rotation_speed * Time.deltaTime, 0f, 0f);

        wheels[1].transform.Rotate(speed*wheel_rotation_speed * Time.deltaTime, 0f, 0f);

        wheels[2].transform.Rotate(speed * wheel_rotation_speed * Time.deltaTime, 0f, 0f);

        wheels[3].transform.Rotate(speed * wheel_rotation_speed * Time.deltaTime, 0f, 0f);
    }

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Traffic 1")
        {
            i++;

            if(i==3)
            {
                cam.gameObject.SetActive(true);
            }

            print("traffic " + i);

            
                

            // The wrap check comes after the increment, so i never equals childCount when Update
            // calls GetChild(i). With 5 waypoints, i goes 1, 2, 3, 4, then 0.
            if (waypoints.childCount == i)
            {
                i = 0;
            }


           
        }
    }
}
