// Stand-in for the game's Unity scenes and prefabs: builds the named objects that the scripts look up,
// with their components, Inspector values and Inspector wiring (persistent listeners). Art is left out:
// hints and validation icons are blank objects.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Each load builds its objects detached, with Child and Add, and hands only the roots to
/// Player.LoadScene, which destroys the previous scene and wakes the new one. The three pacer
/// prefabs are made once and shared, so the menu's selectors and every lesson's PacerController
/// hold the same prefab objects, and Pacer runs again for each copy that Instantiate builds.
/// LoadLesson gives the lesson scene three roots: the StripGenerator object, which also carries
/// EKGTest; the LessonManager object of the given class, whose hint prefab fields are set by name
/// through reflection; and the Canvas holding the UI.
/// </summary>
public static class Scenes
{
    // the pacer prefabs, shared by every scene
    public static readonly GameObject Selnoza = Prefab("Selnoza", () => Pacer("Selnoza", "SelectButton"));
    public static readonly GameObject Reocor = Prefab("Reocor", () => Pacer("Reocor"));
    public static readonly GameObject m5392 = Prefab("m5392", () => Pacer("m5392", "UpButton", "DownButton"));

    /// <summary>The menu: a button for each pacer, tagged with its name.</summary>
    public static void LoadMenu()
    {
        Player.LoadScene(new[] { "Selnoza", "Reocor", "m5392" }.Select(name => {
            PacerSelectorButton selector = Add<PacerSelectorButton>(null, name);
            selector.tag = name;
            selector.gameObject.AddComponent<Button>();
            selector.selnoza = Selnoza;
            selector.reocor = Reocor;
            selector.m5392 = m5392;
            return selector.gameObject;
        }).ToArray());
    }

    /// <summary>A lesson scene, run by that lesson class.</summary>
    public static void LoadLesson(Type lessonClass)
    {
        EKGTest ekg = Add<EKGTest>(null, "StripGenerator");
        ekg.gameObject.AddComponent<StripGenerator>();
        (ekg.saNodeRate, ekg.vEscapeRate, ekg.aThreshold, ekg.vThreshold, ekg.aAmplitude, ekg.vAmplitude) = (60, 40, 5, 8, 3, 5);

        LessonManager lesson = (LessonManager)new GameObject("LessonManager").AddComponent(lessonClass);
        foreach (string hint in new[] { "UpKnobHint", "DownKnobHint", "onButtonHint", "offButtonHint", "selectButtonHint", "DownButtonHint5392" })
        {
            typeof(LessonManager).GetField(hint).SetValue(lesson, Prefab(hint, () => new GameObject(hint)));
        }

        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        PacerController pacerController = Add<PacerController>(canvas, "PacerController");
        (pacerController.Selnoza, pacerController.Reocor, pacerController.m5392) = (Selnoza, Reocor, m5392);
        (pacerController.pacerRate, pacerController.aOutput, pacerController.vOutput) = (80, 2, 2);
        (pacerController.aSensitivity, pacerController.vSensitivity) = (5, 10);
        foreach (string text in new[] { "ModeText", "PacerRateTextIndicator", "AOutputTextIndicator", "VOutputTextIndicator", "ASenseTextIndicator",
                                        "VSenseTextIndicator", "PaceAIndicateText", "PaceVIndicateText", "SenseAIndicateText", "SenseVIndicateText" })
        {
            Add<Text>(canvas, text);
        }
        AddSlider(canvas, "PacerRateSlider", 30, 100, 80);
        AddSlider(canvas, "AOutputSlider", 0, 20, 2);
        AddSlider(canvas, "VOutputSlider", 0, 25, 2);
        AddSlider(canvas, "ASenseSlider", 0, 10, 5);
        AddSlider(canvas, "VSenseSlider", 0, 20, 10);
        AddSlider(canvas, "Slider", 0.5f, 2, 1.6f).onValueChanged.AddPersistentListener(value => pacerController.ScalePacer());

        PacerImpulseGraphic impulseGraphic = Add<PacerImpulseGraphic>(canvas, "PacerImpulseGraphic");
        impulseGraphic.AGroup = Child(impulseGraphic.gameObject, "AGroup");
        impulseGraphic.VGroup = Child(impulseGraphic.gameObject, "VGroup");
        impulseGraphic.gameObject.SetActive(false);

        PauseButton pauseButton = Add<PauseButton>(canvas, "PauseButton");
        pauseButton.gameObject.AddComponent<Button>().onClick.AddPersistentListener(pauseButton.PauseButtonPressed);

        Add<TextMeshProUGUI>(canvas, "TaskText");
        Button hintButton = Add<Button>(canvas, "HintButton");
        hintButton.gameObject.AddComponent<Text>();
        hintButton.onClick.AddPersistentListener(lesson.ShowHint);

        InactivateMe quizBox = Add<InactivateMe>(canvas, "QuizBox");
        Add<Text>(quizBox.gameObject, "QuizText");
        for (int i = 0; i < 3; i++) { Add<Button>(quizBox.gameObject, "AnswerButton" + i).gameObject.AddComponent<Text>(); }
        Add<Button>(quizBox.gameObject, "CloseQuizButton").onClick.AddPersistentListener(quizBox.Inactivate);
        quizBox.gameObject.SetActive(false);

        HeartControls heartControls = Add<HeartControls>(canvas, "HeartControls");
        GameObject heart = heartControls.gameObject;
        foreach (string text in new[] { "HRText", "VEscapeText", "AThresholdText", "VThresholdText", "AAmpText", "VAmpText" }) { Add<Text>(heart, text); }
        AddSlider(heart, "HR_Slider", 20, 200, ekg.saNodeRate).onValueChanged.AddPersistentListener(value => heartControls.UpdateHR());
        AddSlider(heart, "VEscapeSlider", 0, 100, ekg.vEscapeRate).onValueChanged.AddPersistentListener(value => heartControls.UpdateVEscape());
        AddSlider(heart, "AThresholdSlider", 0, 20, ekg.aThreshold).onValueChanged.AddPersistentListener(value => heartControls.UpdateThresholds());
        AddSlider(heart, "VThresholdSlider", 0, 25, ekg.vThreshold).onValueChanged.AddPersistentListener(value => heartControls.UpdateThresholds());
        AddSlider(heart, "AAmpSlider", 0, 10, ekg.aAmplitude).onValueChanged.AddPersistentListener(value => heartControls.UpdateAmps());
        AddSlider(heart, "VAmpSlider", 0, 20, ekg.vAmplitude).onValueChanged.AddPersistentListener(value => heartControls.UpdateAmps());
        Add<Toggle>(heart, "3rdDegreeToggle").onValueChanged.AddPersistentListener(on => heartControls.UpdateToggle());

        LessonTextManager lessonTextManager = Add<LessonTextManager>(canvas, "LessonTextManager");
        lessonTextManager.lessonPreFab = Prefab("LessonPanel", () => {
            GameObject panel = new GameObject("LessonPanel");
            DestroyObject closeButton = Add<DestroyObject>(panel, "CloseButton");
            closeButton.gameObject.AddComponent<Button>().onClick.AddPersistentListener(closeButton.DestroyMe);
            return panel;
        });
        Add<Button>(canvas, "LessonButton").onClick.AddPersistentListener(lessonTextManager.ShowLesson);

        Add<ValidationSpawner>(canvas, "Validation Spawner").validation =
            new[] { "ValidationCorrect", "ValidationWrong" }.Select(name => Prefab(name, () => new GameObject(name))).ToArray();
        Add<TimeKeeper>(canvas, "Timer");
        Add<TimeRemainingController>(canvas, "TimeIcon").gameObject.AddComponent<Animator>();
        Add<ScoreKeeper>(canvas, "ScoreKeeper");
        Add<Buttons>(canvas, "StripButtons");

        Player.LoadScene(canvas, ekg.gameObject, lesson.gameObject);
    }

    // a pacer: Selnoza and m5392 share one Sensitivity knob chosen by their select buttons; Reocor has
    // separate sense knobs and a mode knob
    private static GameObject Pacer(string tag, params string[] selectButtons)
    {
        GameObject pacer = new GameObject(tag) { tag = tag };
        Add<UI_Knob>(Child(pacer, "Rate"), "PacerRateKnob").transform.position = new Vector3(100, 0);
        Add<UI_Knob>(Child(pacer, "AOutput"), "AOutputKnob");
        Add<UI_Knob>(Child(pacer, "VOutput"), "VOutputKnob");
        if (tag == "Reocor")
        {
            foreach (string knob in new[] { "ASenseKnob", "VSenseKnob", "Mode" }) { Add<UI_Knob>(pacer, knob); }
            return pacer;
        }
        Add<UI_Knob>(Child(pacer, "Sensitivity"), "SenseKnob");
        GameObject buttons = Child(pacer, "Buttons");
        GameObject aSenseCoverPanel = Child(pacer, "ASenseCoverPanel");
        GameObject vSenseCoverPanel = Child(pacer, "VSenseCoverPanel");
        aSenseCoverPanel.SetActive(false);
        foreach (string name in selectButtons)
        {
            Med5388SelectButton selectButton = Add<Med5388SelectButton>(buttons, name);
            selectButton.gameObject.AddComponent<Button>();
            (selectButton.aSenseCoverPanel, selectButton.vSenseCoverPanel) = (aSenseCoverPanel, vSenseCoverPanel);
        }
        Add<MedTOffButton>(buttons, "OffButton").gameObject.AddComponent<Button>();
        return pacer;
    }

    // a prefab: kept out of the scene, and built afresh for each copy
    private static GameObject Prefab(string name, Func<GameObject> build)
    {
        return new GameObject(name) { build = build };
    }

    // a new object of that name under the parent
    private static GameObject Child(GameObject parent, string name)
    {
        GameObject gameObject = new GameObject(name);
        if (parent) { gameObject.transform.SetParent(parent.transform); }
        return gameObject;
    }

    // a new object of that name under the parent, with that component
    private static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    private static Slider AddSlider(GameObject parent, string name, float minValue, float maxValue, float value)
    {
        Slider slider = Add<Slider>(parent, name);
        (slider.minValue, slider.maxValue, slider.value) = (minValue, maxValue, value);
        return slider;
    }
}
