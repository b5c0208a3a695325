using UnityEngine;

/// <summary>
/// Marks the object that draws the EKG strip; Buttons finds it by name.
/// </summary>
public class StripGenerator : MonoBehaviour
{
}
