/*
 * Holds a single public depth value, set in the Inspector.
 */
using UnityEngine;

public class CamPos : MonoBehaviour
{
    public float deep;
}
