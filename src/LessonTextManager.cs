using UnityEngine;

// Can be attached to a manager object that holds all of our lessons.
public class LessonTextManager : MonoBehaviour
{
    // lesson
    public GameObject lessonPreFab;

    // clone so we can delete specifically that clone!
	public GameObject lessonClone;
    
    // Start is called before the first frame update
    void Start()
    {
    }
    
    // initialize the prefab on top of the current lesson manager
    // called from a button, the text manager will display the lesson prefab for us.
    public void ShowLesson()
    {
        // clone
        lessonClone = Instantiate(lessonPreFab, gameObject.transform.position, Quaternion.identity);
        
        // set our prefab to be a child of the display
        lessonClone.transform.SetParent(gameObject.transform, false);
    }

    /// <summary>
    /// Only the most recent clone is tracked; calling ShowLesson twice leaves the earlier clone in
    /// place, and this removes just the newest.
    /// </summary>
    public void CloseLesson()
    {
        // destroy our clone
        Destroy(lessonClone);
        Debug.Log("closelesson!");
    }
}
