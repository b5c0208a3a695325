/*
 * Runs a capture-threshold lesson. Tasks 1 and 2 pass when the EKG reports atrial or ventricular
 * capture. Tasks 3 and 4 relabel the hint button as Ready and make it open a quiz on the amplitude
 * that was needed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneData2 : LessonManager {

    public string t1 = "1. Turn up A-output until P waves are captured, note the amplitude required to capture.";
    public string t2 = "2. Turn up V-output until QRS complexes are captured, note the amplitude required to capture.";
    public string t3 = "3. Press 'READY' when you have determined amplitude required to capture P waves.";
    public string t4 = "4. Press 'READY' when you have determined amplitude required to capture QRS complexes.";
    public string t5 = string.Empty;
    public string t6 = string.Empty;

    public int exitLess = 5;

    protected override void Start() {
        base.Start();
    }

    public void hint1() {
        ActivateGameObject("AOutput", UpKnobHint);
    }

    public void hint2() {
       ActivateGameObject("VOutput", UpKnobHint);
    }

    public void hint3() {}

    public void hint4() {}

    public void hint5() {}

    public void hint6() {}

    public void PreLesson1() {}

    public void PreLesson2() {}

    public void PreLesson3() {
        hintButtonText.text = "Ready!";
        string question = "A-amplitude threshold for capturing P-waves in this case is";
        string validate = "Good Job! it took approx. 5mA to capture P waves in this patient";
        // Each press of the relabelled button calls DisplayQuizBox again with these captured
        // strings, and the listener stays until PreLesson4 removes it.
        hintButton.onClick.AddListener(() => DisplayQuizBox(question, validate, "1mA", "5mA", "15mA", "AnswerButton1"));
    }

    public void PreLesson4() {
        hintButtonText.text = "Ready!";
        string question = "V-amplitude threshold for capturing QRS complexes in this case is";
        string validate = " Good Job! it took approx. 8mA to capture QRS complexes for this patient.";
        // Clears the A-amplitude quiz added in PreLesson3, so the Ready button opens only this one.
        hintButton.onClick.RemoveAllListeners();
        // The lambda captures this method's own question and validate strings, so later presses
        // show the ventricular quiz.
        hintButton.onClick.AddListener(() => DisplayQuizBox(question, validate, "1mA", "8mA", "25mA", "AnswerButton1"));
    }

    public void PreLesson5() {}

    public void TaskCompleted1() {}
    public void TaskCompleted2() {}
    public void TaskCompleted3() {}
   
    public void TaskCompleted4() {}
    public void TaskCompleted5() {}
    public void TaskCompleted6() {}

    public bool win1() {
        // The check looks only at ekg.aCapture, not at aOutput, so any output setting that
        // produces capture passes.
        if (ekg.aCapture) { return true; } else { return false; }
    }

    public bool win2() {
        // Likewise, only ekg.vCapture is read, whatever vOutput is.
        if (ekg.vCapture) { return true; } else { return false; }
    }

    public bool win3() {
        // This returns false on every call, as do the win checks for tasks 4 to 6.
        return false;
    }

    public bool win4() {
        return false;
    }

    public bool win5() {
        return false;
    }

    public bool win6() {
        return false;
    }
}
