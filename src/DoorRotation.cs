using UnityEngine;

public class DoorRotation : MonoBehaviour
{
    [SerializeField]
    private float rotationSpeed = 1;
    
    private void Update() 
    {
        transform.Rotate(Vector3.up, 1 * rotationSpeed * Time.deltaTime);   
    }
}
