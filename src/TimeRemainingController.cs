using UnityEngine;

// Controls the time remaining on the icon 
public class TimeRemainingController : MonoBehaviour
{
    // icon's object
    private Animator animator;
    
    // time keeper object to fetch game state
    private TimeKeeper timeKeeper;
    
    // Start is called before the first frame update
    void Start()
    {
        // get the animator component from the icon
        animator = GetComponent<Animator>();

        // find the timeKeeper object
        timeKeeper = GameObject.Find("Timer").GetComponent<TimeKeeper>();
    }

    // Update is called once per frame
    void Update()
    {
        // if the game hasn't started and it's not paused, don't show it running
        if (!TimeKeeper.gameStarted && !TimeKeeper.paused)
        {
            // stop the animator from animating
            animator.enabled = false;
        }
        else // game is running bud
        {
            // The animator also stays enabled while paused; it is disabled only when neither
            // gameStarted nor paused is set.
            animator.enabled = true;
        }
    }
}
