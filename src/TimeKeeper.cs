using UnityEngine;

// Keeps the game state that the time icon shows, on the "Timer" object
public class TimeKeeper : MonoBehaviour
{
    // set once the timer has started with its scene
    public static bool gameStarted;

    // set while the game is paused
    public static bool paused;

    // Start is called before the first frame update
    void Start()
    {
        // the game starts with the timer
        gameStarted = true;
    }
}
