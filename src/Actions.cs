/*
 * Holds one static counter, deadCounter, shared by every instance and scene.
 */
using UnityEngine;

public class Actions : MonoBehaviour
{
    public static int deadCounter;
}
