using UnityEngine;

// attach this to a button, and it will inactivate this object!
public class InactivateMe : MonoBehaviour
{
    // Inactivate the correct object
    public void Inactivate()
    {
        // Deactivates the object this script is on, hiding its children too.
        gameObject.SetActive(false);
    }
}
