/*
 * Holds a single public life value, read from the police object.
 */
using UnityEngine;

public class Controler : MonoBehaviour
{
    public int life;
}
