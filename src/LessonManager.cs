using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a lesson's numbered steps. The subclass holds them as plain public members found by name:
/// step n shows tn, calls PreLessonn, then waits until winn is true, calls TaskCompletedn and moves on,
/// until the step reaches the subclass's exitLess. hintn gives the step's hint.
/// </summary>
public class LessonManager : MonoBehaviour
{
    // hint prefabs, shown by ActivateGameObject
    public GameObject UpKnobHint;
    public GameObject DownKnobHint;
    public GameObject onButtonHint;
    public GameObject offButtonHint;
    public GameObject selectButtonHint;
    public GameObject DownButtonHint5392;

    protected PacerController pacerController;
    protected EKGTest ekg;
    // the off button of Selnoza and m5392; null on Reocor
    protected MedTOffButton medTOffButton;
    protected Button hintButton;
    protected Text hintButtonText;
    private TextMeshProUGUI taskText;

    // the current step
    private int step = 1;
    // the hints shown during the current step
    private List<GameObject> hints = new List<GameObject>();

    // Start is called before the first frame update
    protected virtual void Start()
    {
        pacerController = FindObjectOfType<PacerController>();
        ekg = FindObjectOfType<EKGTest>();
        medTOffButton = FindObjectOfType<MedTOffButton>();
        GameObject hintButtonObject = GameObject.Find("HintButton");
        hintButton = hintButtonObject.GetComponent<Button>();
        hintButtonText = hintButtonObject.GetComponent<Text>();
        taskText = GameObject.Find("TaskText").GetComponent<TextMeshProUGUI>();
        BeginStep();
    }

    // Update is called once per frame
    void Update()
    {
        if (step >= ExitLess()) { return; }
        // Mode detection runs only when called from outside PacerController, so it goes before the
        // win check.
        pacerController.KnobChanged();
        if ((bool)CallStep("win")) { CompleteStep(); }
    }

    // wired to the hint button
    public void ShowHint()
    {
        CallStep("hint");
    }

    // instantiates the hint under the active object of that name, until the step completes
    protected void ActivateGameObject(string parentName, GameObject hint)
    {
        Transform parent = GameObject.Find(parentName).transform;
        GameObject hintClone = Instantiate(hint, parent.position, Quaternion.identity);
        hintClone.transform.SetParent(parent);
        hints.Add(hintClone);
    }

    // the descendant of that name under the named parent, inactive ones included, or null
    protected GameObject FindObject(string parentName, string name)
    {
        return FindChild(GameObject.Find(parentName).transform, name);
    }

    private GameObject FindChild(Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            GameObject found = child.name == name ? child.gameObject : FindChild(child, name);
            if (found) { return found; }
        }
        return null;
    }

    // opens the quiz box; a press on the correct answer shows the validate text and completes the step
    protected void DisplayQuizBox(string question, string validate, string answer0, string answer1, string answer2, string correctButton)
    {
        FindObject("Canvas", "QuizBox").SetActive(true);
        Text quizText = GameObject.Find("QuizText").GetComponent<Text>();
        quizText.text = question;

        string[] answers = { answer0, answer1, answer2 };
        Button[] answerButtons = new Button[answers.Length];
        for (int i = 0; i < answers.Length; i++)
        {
            GameObject answerObject = GameObject.Find("AnswerButton" + i);
            answerObject.GetComponent<Text>().text = answers[i];
            answerButtons[i] = answerObject.GetComponent<Button>();
            // clears the answers of an earlier quiz
            answerButtons[i].onClick.RemoveAllListeners();
        }

        GameObject.Find(correctButton).GetComponent<Button>().onClick.AddListener(() => {
            quizText.text = validate;
            foreach (Button answerButton in answerButtons) { answerButton.onClick.RemoveAllListeners(); }
            CompleteStep();
        });
    }

    // shows the step's text and sets it up, or says that the lesson is complete
    private void BeginStep()
    {
        if (step >= ExitLess())
        {
            taskText.text = "Lesson complete!";
            return;
        }
        taskText.text = (string)GetType().GetField("t" + step).GetValue(this);
        CallStep("PreLesson");
    }

    private void CompleteStep()
    {
        CallStep("TaskCompleted");
        foreach (GameObject hint in hints) { Destroy(hint); }
        hints.Clear();
        step++;
        BeginStep();
    }

    private int ExitLess()
    {
        return (int)GetType().GetField("exitLess").GetValue(this);
    }

    // calls the subclass's method of that name for the current step, if it has one
    private object CallStep(string method)
    {
        return GetType().GetMethod(method + step)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
