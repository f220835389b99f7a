/*
 * Spins this object about its local forward axis at rotationSpeed degrees per second; the default
 * of 1 turns it one degree per second.
 */
using UnityEngine;

public class FanRotation : MonoBehaviour
{
    [SerializeField]
    private float rotationSpeed = 1f;
    
    private void Update()
    {
        transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime);
    }
}
