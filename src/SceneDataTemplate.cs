/*
 * Empty skeleton of the lesson layout: step strings hold only number prefixes, the hint, PreLesson
 * and TaskCompleted methods do nothing, every win check returns false, and Start only defers to
 * LessonManager.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI.Extensions;
using UnityEngine.Events;
using UnityEngine.UI;

public class SceneDataTemplate : LessonManager
{
    /// <summary>
    /// Each step string carries only its number prefix, and t5 and t6 start empty.
    /// </summary>
    public string t1 = "1. ";
    public string t2 = "2. ";
    public string t3 = "3. ";
    public string t4 = "4. ";
    public string t5 = string.Empty;
    public string t6 = string.Empty;
    /// <summary>
    /// exitLess starts at 5, the same value SceneData3 uses.
    /// </summary>
    public int exitLess = 5;

    protected override void Start()
    {
        base.Start();
    }

    public void hint1()
    {

    }

    public void hint2()
    {
    }

    public void hint3()
    {
    }

    public void hint4()
    {
    }
    public void hint5()
    {
    }
    public void hint6()
    {
    }

    public void PreLesson1()
    {
    }

    public void PreLesson2()
    {
    }

    public void PreLesson3()
    {
    }

    public void PreLesson4()
    {
    }

    public void PreLesson5()
    {
    }

    public void TaskCompleted1()
    {
    }
    public void TaskCompleted2()
    {  
    }
    public void TaskCompleted3()
    {
    }
    public void TaskCompleted4()
    {
    }
    public void TaskCompleted5()
    {
    }
    public void TaskCompleted6()
    {
    }

    /// <summary>
    /// All six win checks return false, so no step passes until they are filled in.
    /// </summary>
    public bool win1()
    {
        return false;
    }

    public bool win2()
    {
        return false;
    }

    public bool win3()
    {
        return false;
    }
    public bool win4()
    {
        
        return false;
    }
    public bool win5()
    {
       return false;
    }
    public bool win6()
    {
       return false;
    }
}
