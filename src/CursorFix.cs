/*
 * Makes the mouse cursor visible once, when the scene starts.
 */
using UnityEngine;

public class CursorFix : MonoBehaviour
{
    void Start(){
        Cursor.visible = true;
    }
}
