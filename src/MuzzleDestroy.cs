using UnityEngine;

public class MuzzleDestroy : MonoBehaviour
{

    public float time = 0f;

    // Update is called once per frame
    void Update()
    {
        time = time + Time.deltaTime;

        // Removes the flash after 0.3 s of scaled time. A preset time shortens this.
        if (time > 0.3)
        {
            Destroy(gameObject);
        }
    }
}
