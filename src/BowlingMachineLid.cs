/*
 * Enables the lid's BoxCollider when any collider enters this trigger, closing the lid behind it.
 */
using UnityEngine;

public class BowlingMachineLid : MonoBehaviour
{
    [SerializeField]
    private GameObject player;

    [SerializeField]
    private GameObject lid;
    private void OnTriggerEnter(Collider other) 
    {
        lid.GetComponent<BoxCollider>().enabled = true;
    }
}
