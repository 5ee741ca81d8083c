/*
 * An empty MonoBehaviour with no fields, methods or behavior of its own.
 */
using UnityEngine;

public class PotionControl : MonoBehaviour
{
    
}
