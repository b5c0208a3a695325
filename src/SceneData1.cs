/*
 * Drives a six-step lesson on a PacerController. The t1 to t6 strings state the tasks, the hint
 * methods point at controls and the win methods test the controller's state. PreLesson1 switches
 * the pacer off and finds the impulse graphic that TaskCompleted1 shows and TaskCompleted5 hides,
 * so it must run before either of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneData1 : LessonManager { 
    private GameObject pacerImpulseGraphic;

    public string t1 = "1. Turn the pacer on.";
    public string t2 = "2. Turn Atrial pacing off (amp -> 0).";
    public string t3 = "3. Turn Ventricular pacing off (amp -> 0).";
    public string t4 = "4. Turn A & V pacing back ON.";
    public string t5 = "5. Turn the rate down to 40.";
    public string t6 = "6. Turn pacer OFF.";

    public int exitLess = 7;

    protected override void Start() {
        base.Start();
    }

    public void hint1() {
        ActivateGameObject("Canvas", onButtonHint);
    }
    
    public void hint2() {
        ActivateGameObject("AOutput", DownKnobHint);
    }

    public void hint3() {
        ActivateGameObject("VOutput", DownKnobHint);
    }
    public void hint4() {
        ActivateGameObject("AOutput", UpKnobHint);
        ActivateGameObject("VOutput", UpKnobHint);
    }

    public void hint5() { //turn rate down
        ActivateGameObject("Rate", DownKnobHint);
    }

    public void hint6() { 
        ActivateGameObject("Canvas", offButtonHint);
    }

// Called at scene instantiation
    public void PreLesson1() {
        // The prefab's tag decides how the pacer is switched off: Selnoza and m5392 use their off
        // button, Reocor gets a rate of 0.
        if (pacerController.pacerBox.tag == "Selnoza" ||
            pacerController.pacerBox.tag == "m5392") {

            Debug.Log(medTOffButton);
            medTOffButton.OffButtonPressed();
        } else if (pacerController.pacerBox.tag == "Reocor") {
            // Reocor is switched off through the rate alone; KnobChanged then reports OFF because
            // ModeDetect returns OFF for any zero rate.
            pacerController.pacerRate = 0;
            pacerController.KnobChanged();
        }

        pacerImpulseGraphic = FindObject("Canvas", "PacerImpulseGraphic");
        if (!pacerImpulseGraphic) { Debug.Log("Pacer Impulse Graphic not found"); }
    }

    public void PreLesson2() {}
    public void PreLesson3() {}
    public void PreLesson4(){}
    public void PreLesson5() {}
    public void PreLesson6() {}
    
// Called at task completion
    public void TaskCompleted1() {
        if (pacerController.pacerBox.tag == "Reocor") {
            // A rate of 80 is restored for Reocor only, and KnobChanged makes the mode reflect the
            // current outputs again.
            pacerController.pacerRate = 80;
            pacerController.KnobChanged();
        }
        pacerImpulseGraphic.SetActive(true);
    }

    public void TaskCompleted2() {}
    public void TaskCompleted3() {}
    public void TaskCompleted4() {}

    public void TaskCompleted5() {
        pacerImpulseGraphic.SetActive(false);
    }

    public void TaskCompleted6() { }

    // WIN
    public bool win1() {
        // This reads modeDetected, which changes only when KnobChanged runs, not when a knob
        // handler sets a value.
        if (pacerController.modeDetected != PacerController.Mode.OFF) {
            return true;
        } 
        return false;
    }

    public bool win2() {
        // The exact float comparison works because a knob at its low end yields exactly the slider
        // minimum, provided aOutputMin is 0.
        if (pacerController.aOutput == 0) {
            return true;
        }
        return false;
    }

    public bool win3() {
        if (pacerController.vOutput == 0) {
            return true;
        }
        return false;
    }
        public bool win4() {
        if ( (pacerController.vOutput > 0) &&
             (pacerController.aOutput > 0) ) {
            return true;
        }
        return false;
    }

    public bool win5() {
        // Any rate at or below 40 passes, not only 40 itself.
        if (pacerController.pacerRate <= 40) {
            return true;
        }
        return false;
    }

    public bool win6() {
        if (pacerController.modeDetected == PacerController.Mode.OFF) {
            return true;
        }
        return false;
    }
}
