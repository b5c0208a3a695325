using UnityEngine;

// can be attached to a button to destroy an object where the button is attached
// it can destroy an app, an image prefab, or a panel ¯\_(ツ)_/¯
public class DestroyObject : MonoBehaviour
{
    // manager to grab clicked lesson from
    private LessonTextManager lessonTextManager;

    private void Start()
    {
        // Every instance finds the same manager, so DestroyMe removes the clone it last showed,
        // not necessarily the object holding this script.
        lessonTextManager = GameObject.Find("LessonTextManager").GetComponent<LessonTextManager>();
    }

    // when this function is called, we want to destroy through the lesson text manager
    // because for some reason, calling Destroy from inside the script on itself doesn't work
    // so it's less code anyways.
    public void DestroyMe()
    {
        // destroys the lesson clone held by the lesson text manager.
        Destroy(lessonTextManager.lessonClone);
    }
}
