/*
 * Spins this object about its local up axis by rotationSpeed degrees per second, independent of
 * frame rate.
 */
using UnityEngine;

public class DoorRotation : MonoBehaviour
{
    [SerializeField]
    private float rotationSpeed = 1;
    
    private void Update() 
    {
        transform.Rotate(Vector3.up, rotationSpeed * Time.deltaTime);   
    }
}
