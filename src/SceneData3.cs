/*
 * Runs a pacing lesson that has the user set atrial and then ventricular sensitivity, with the
 * steps described in the t1–t4 strings. The hint methods highlight the control that fits the pacer
 * box's tag. PreLesson2 and PreLesson4 turn the hint button into a "Ready!" button that opens a
 * three-choice quiz. PreLesson3 turns it back into a hint button, then resets the knobs and pacer
 * values before the ventricular part. win1 and win3 report success from the EKG's atrial or
 * ventricular sensing flag, and every other win check returns false.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI.Extensions;
using UnityEngine.Events;
using UnityEngine.UI;

public class SceneData3 : LessonManager
{
    /// <summary>
    /// These three knob fields are assigned only in PreLesson3, so they stay null before it runs.
    /// </summary>
    private UI_Knob aOutputKnob;
    private UI_Knob vOutputKnob;
    private UI_Knob senseKnob;
    
    public string t1 = "1. Adjust the atrial sensitivity until the pacer only fires when the HR is below 40.";
    public string t2 = "2. Press 'Ready' when you have determined the A-sensitivity required to pace appropriately.";
    public string t3 = "3. Adjust the ventricular sensitivity until the pacer only fires when the HR is below 40.";
    public string t4 = "4. Press 'Ready' when you have determined the V-sensitivity required to pace appropriately.";
    /// <summary>
    /// t5 and t6 are empty, so this lesson describes only four steps.
    /// </summary>
    public string t5 = string.Empty;
    public string t6 = string.Empty;
    public int exitLess = 5;

    protected override void Start()
    {
        base.Start();
    }

    public void hint1()
    {
        // The "Selnoza" and "m5392" tags share one "Sensitivity" control, so no separate atrial
        // knob exists for them; any other tag points at "ASenseKnob".
        if(pacerController.pacerBox.tag == "Selnoza" || pacerController.pacerBox.tag == "m5392") 
        {
            ActivateGameObject("Sensitivity", DownKnobHint);
        }
        else 
        {
            ActivateGameObject("ASenseKnob", DownKnobHint);
        }
    }

    public void hint2()
    {
    }

    public void hint3()
    {
        // "Selnoza" adds a select-button hint and "m5392" a down-button hint, each alongside the
        // shared sensitivity knob hint; any other tag has its own "VSenseKnob".
        if(pacerController.pacerBox.tag == "Selnoza") 
        {
            ActivateGameObject("Buttons", selectButtonHint);
            ActivateGameObject("Sensitivity", DownKnobHint);
        }
        else if (pacerController.pacerBox.tag == "m5392") 
        {
            ActivateGameObject("Buttons", DownButtonHint5392);
            ActivateGameObject("Sensitivity", DownKnobHint);
        }
        else 
        {
            ActivateGameObject("VSenseKnob", DownKnobHint);
        }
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
        hintButtonText.text = "Ready!";
        string question = "A-sensitivity appropriate for this patient is:";
        string validate = "Good Job! An atrial sensitivity of less than 3mA will avoid over pacing this patient.";
        // The delegate captures question and validate, and this listener stays attached until
        // PreLesson3 clears it. The correct "<3mA" answer is the first option, and the last
        // argument differs from PreLesson4's.
        hintButton.onClick.AddListener(delegate { DisplayQuizBox(question, validate, "<3mA", "6mA", "12mA", "AnswerButton0"); });
    }

    public void PreLesson3()
    {
        
        hintButtonText.text = "Hint";
        // Drops the quiz listener from PreLesson2, so pressing Hint no longer reopens the atrial
        // quiz.
        hintButton.onClick.RemoveAllListeners();
        //find display values to change them
        aOutputKnob = GameObject.Find("AOutputKnob").GetComponent<UI_Knob>();
        if(!aOutputKnob) { Debug.Log("no A-output knob found"); }
        vOutputKnob = GameObject.Find("VOutputKnob").GetComponent<UI_Knob>();
        if(!vOutputKnob) { Debug.Log("no V-output knob found"); }

        // Both branches set vSensitivity to 10 and then position the knob from a tag; they differ
        // only in the object and tag name.
        if(pacerController.pacerBox.tag == "Selnoza" || pacerController.pacerBox.tag == "m5392") {
            senseKnob = GameObject.Find("SenseKnob").GetComponent<UI_Knob>();
            if(!senseKnob) { Debug.Log("no sense knob found"); }

            pacerController.vSensitivity = 10;
            senseKnob.SetFirstAngleFromTag("SenseKnob");
        }
        else {
             //find display values to change them
            senseKnob = GameObject.Find("VSenseKnob").GetComponent<UI_Knob>();
            if(!senseKnob) { Debug.Log("no sense knob found"); }

            pacerController.vSensitivity = 10;
            senseKnob.SetFirstAngleFromTag("VSenseKnob");
        }

        // Atrial output is zeroed and ventricular output set to 10 for the ventricular part, each
        // followed by positioning its knob.
        pacerController.aOutput = 0;
        aOutputKnob.SetFirstAngleFromTag("AOutput");
        pacerController.vOutput = 10;
        vOutputKnob.SetFirstAngleFromTag("VOutput");

    }

    public void PreLesson4()
    {
        hintButtonText.text = "Ready!";
        string question = "V-sensitivity appropriate for this patient is:";
        string validate = "Good Job! A ventricular sensitivity of less than 5mA will avoid over pacing this patient.";
        // Unlike PreLesson2, "<5mA" is the correct choice here, and it sits second.
        hintButton.onClick.AddListener(delegate { DisplayQuizBox(question, validate, "<3mA", "<5mA", "12mA", "AnswerButton1"); });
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

    public bool win1()
    {
        // Passes as soon as the EKG reports atrial sensing, regardless of the sensitivity value
        // chosen.
        if(ekg.aSensing) {
            return true;
        }
        return false;
    }

    public bool win2()
    {
        // Returns false unconditionally, so this check never passes.
        return false;
    }

    public bool win3()
    {
        if(ekg.vSensing) {
            return true;
        }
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
