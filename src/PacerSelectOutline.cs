using UnityEngine;
using UnityEngine.UI;

public class PacerSelectOutline : MonoBehaviour
{
    /// <summary>
    /// Declared but never assigned.
    /// </summary>
    private GameObject selectedPacer;

    // Start is called before the first frame update
    void Start()
    {
        
    }
}
