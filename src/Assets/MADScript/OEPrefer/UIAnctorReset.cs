/*
 * Switches on the UIAnchor on the same object at Start, so the object needs one.
 */
using UnityEngine;

public class UIAnctorReset : MonoBehaviour
{
    void Start()
    {
        this.GetComponent<UIAnchor>().enabled = true;
    }
}
