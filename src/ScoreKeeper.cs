using UnityEngine;

/// <summary>
/// Marks the object that keeps the score; Buttons finds it by name.
/// </summary>
public class ScoreKeeper : MonoBehaviour
{
}
