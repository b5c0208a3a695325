using UnityEngine;

/// <summary>
/// Holds no behaviour; it only lets the component be attached.
/// </summary>
public class PacerMode : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
