/*
 * Drives the game through Host: each test starts a chosen pacer model and lesson, then feeds text
 * commands such as knob turns, clicks, slider and toggle moves, waits and messages. It then checks
 * the pacer, heart, texts and scene objects that result. Small helpers read values straight from
 * the current scene by object name or type, so every assertion sees the state after the latest
 * command. Most tests begin with Host.Start, which the asserts show resets earlier state such as
 * heart values. TimeKeeper flags are static, so tests set and reset them by hand.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

// The stand-in holds one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's features, played as the example host plays them: the menu click, then commands on the
/// stand-in lesson scene, each followed by a frame.
/// </summary>
public class GameTests
{
    /// <summary>
    /// These helpers look the object up again on every read, so a value comes from whatever scene
    /// is loaded at that moment, never from one cached by an earlier test.
    /// </summary>
    private static PacerController Pacer => UnityEngine.Object.FindObjectOfType<PacerController>();
    private static EKGTest Heart => UnityEngine.Object.FindObjectOfType<EKGTest>();
    private static string Task => GameObject.Find("TaskText").GetComponent<TextMeshProUGUI>().text;
    private static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;
    private static float SliderOf(string name) => GameObject.Find(name).GetComponent<Slider>().value;
    private static float KnobOf(string name) => GameObject.Find(name).GetComponent<UI_Knob>().knobValue;
    /// <summary>
    /// An object that GameObject.Find cannot return, whether hidden or destroyed, counts as not
    /// shown; that is how the tests check that hints, panels and markers went away.
    /// </summary>
    private static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Commands run strictly in the given order, so a later knob or click sees the state the
    /// earlier ones left.
    /// </summary>
    private static void Run(params string[] lines)
    {
        foreach (string line in lines) { Host.Execute(line); }
    }

    [Theory]
    [InlineData("Reocor", "Reocor")]
    [InlineData("m5392", "m5392")]
    [InlineData("no such button", "Selnoza")]
    public void TheMenuChoiceIsBuiltScaledUnderTheCanvas(string button, string tag)
    {
        // The third case shows that a button name the menu does not know still builds the Selnoza
        // pacer.
        Host.Start(button, "Template");
        Assert.Equal(tag, Pacer.pacerBox.tag);
        // The built pacer must hang directly under the controller's own transform, at a scale of
        // 1.6.
        Assert.Same(Pacer.transform, Pacer.pacerBox.transform.parent);
        Assert.Equal(1.6f, Pacer.pacerBox.transform.localScale.x);
    }

    [Fact]
    public void RateAndOutputKnobsSetTheValuesSlidersAndTexts()
    {
        Host.Start("Selnoza", "Template");
        Run("knob PacerRateKnob 0.5", "knob AOutputKnob 0.25", "knob VOutputKnob 0.2");
        // Each tuple checks that the controller's field, its slider and its text indicator agree:
        // rate knob 0.5 gives 65, A output knob 0.25 gives 5, and V output knob 0.2 also gives 5.
        Assert.Equal((65, 65f, "65"), (Pacer.pacerRate, SliderOf("PacerRateSlider"), TextOf("PacerRateTextIndicator")));
        Assert.Equal((5f, 5f, "5"), (Pacer.aOutput, SliderOf("AOutputSlider"), TextOf("AOutputTextIndicator")));
        Assert.Equal((5f, 5f, "5"), (Pacer.vOutput, SliderOf("VOutputSlider"), TextOf("VOutputTextIndicator")));
    }

    [Theory]
    [InlineData("Selnoza", "SelectButton")]
    [InlineData("m5392", "DownButton")]
    public void TheSelectButtonMovesTheSensitivityKnobBetweenAAndV(string pacer, string selectButton)
    {
        Host.Start(pacer, "Template");
        // Before any select click the shared knob drives A: 0.2 gives an A sensitivity of 2, while
        // V keeps 10.
        Run("knob SenseKnob 0.2");
        Assert.Equal((2f, 10f, "2"), (Pacer.aSensitivity, Pacer.vSensitivity, TextOf("ASenseTextIndicator")));
        // After one click the same knob drives V instead (0.25 gives 5), and the A cover panel
        // shows over the unused side; a second click returns it to A, where 0.4 gives 4 and V
        // keeps 5.
        Run($"click {selectButton}", "knob SenseKnob 0.25");
        Assert.Equal((2f, 5f, "5"), (Pacer.aSensitivity, Pacer.vSensitivity, TextOf("VSenseTextIndicator")));
        Assert.Equal((true, false), (Shown("ASenseCoverPanel"), Shown("VSenseCoverPanel")));
        Run($"click {selectButton}", "knob SenseKnob 0.4");
        Assert.Equal((4f, 5f), (Pacer.aSensitivity, Pacer.vSensitivity));
    }

    [Fact]
    public void ReocorHasSeparateSenseKnobs()
    {
        Host.Start("Reocor", "Template");
        // With two knobs, 0.3 gives an A sensitivity of 3 and 0.1 gives a V sensitivity of 2.
        Run("knob ASenseKnob 0.3", "knob VSenseKnob 0.1");
        Assert.Equal((3f, 2f), (Pacer.aSensitivity, Pacer.vSensitivity));
        Assert.Equal((3f, 2f), (SliderOf("ASenseSlider"), SliderOf("VSenseSlider")));
    }

    [Theory]
    [InlineData(0, 0, 0, 0, "OFF")]
    [InlineData(0.5, 0, 0.5, 0, "OFF")]
    [InlineData(0, 0.5, 0, 0, "AOO")]
    [InlineData(0.5, 0.5, 0.5, 0, "AAI")]
    [InlineData(0, 0, 0, 0.5, "VOO")]
    [InlineData(0, 0, 0.5, 0.5, "VVI")]
    [InlineData(0.5, 0, 0.5, 0.5, "VDD")]
    [InlineData(0.5, 0.5, 0, 0.5, "DOO")]
    [InlineData(0.5, 0.5, 0.5, 0.5, "DDD")]
    [InlineData(0, 0.5, 0.5, 0.5, "DVI")]
    public void KnobChangedShowsTheModeAndTurnsReocorsModeKnob(float aSense, float aOutput, float vSense, float vOutput, string mode)
    {
        Host.Start("Reocor", "Template");
        // Each row sets the four knobs to 0 or 0.5 and names the mode expected. For example, A
        // output plus V sense and V output, with A sensing off, should read DVI.
        Run($"knob ASenseKnob {aSense}", $"knob AOutputKnob {aOutput}", $"knob VSenseKnob {vSense}", $"knob VOutputKnob {vOutput}");
        Assert.Equal(mode, TextOf("ModeText"));
        // The mode knob is compared with ValueFromMode rather than a fixed number, so the test
        // holds whatever positions that method assigns.
        Assert.Equal(Pacer.ValueFromMode(Enum.Parse<PacerController.Mode>(mode)), KnobOf("Mode"));
    }

    [Fact]
    public void PaceAndSenseIndicatorsShowWhileOutputOrSensingIsOn()
    {
        Host.Start("Selnoza", "Template");
        Assert.True(Shown("PaceAIndicateText") && Shown("PaceVIndicateText") && Shown("SenseAIndicateText") && Shown("SenseVIndicateText"));
        // An A output of 0 and the sense knob at its top end should hide both A indicators, while
        // the V pace indicator stays.
        Run("knob AOutputKnob 0", "knob SenseKnob 1");
        Assert.Equal((false, false, true), (Shown("PaceAIndicateText"), Shown("SenseAIndicateText"), Shown("PaceVIndicateText")));
    }

    [Fact]
    public void ImpulseGroupsShowOnlyWhileTheirOutputIsAboveZero()
    {
        Host.Start("Selnoza", "1");
        // lesson 1 shows the impulse graphic once the pacer is turned on
        Run("knob PacerRateKnob 0.5", "knob AOutputKnob 0");
        // With the A output at 0 only the V impulse group remains.
        Assert.Equal((false, true), (Shown("AGroup"), Shown("VGroup")));
        Run("knob AOutputKnob 0.5");
        Assert.True(Shown("AGroup"));
    }

    [Fact]
    public void PauseTurnsThePacerOffForFiveSeconds()
    {
        Host.Start("Selnoza", "Template");
        // Pausing sets mode OFF. At 4.9 seconds the rate is still 0, and the extra 0.1 reaches the
        // five-second mark, where rate 80 and mode DDD come back.
        Run("click PauseButton", "click PauseButton");
        Assert.Equal("OFF", TextOf("ModeText"));
        Run("wait 4.9");
        Assert.Equal(0, Pacer.pacerRate);
        Run("wait 0.1");
        Assert.Equal((80, "DDD"), (Pacer.pacerRate, TextOf("ModeText")));
    }

    [Fact]
    public void TheScaleSliderScalesThePacer()
    {
        Host.Start("Selnoza", "Template");
        Run("slider Slider 1.2");
        // The slider's 1.2 replaces the 1.6 scale the pacer is built with.
        Assert.Equal(1.2f, Pacer.pacerBox.transform.localScale.y);
    }

    [Fact]
    public void HeartControlsSetTheHeartAndTheirTexts()
    {
        // heart values other than the sliders' own survive Start
        Scenes.LoadLesson(typeof(SceneDataTemplate));
        (Heart.aThreshold, Heart.vThreshold, Heart.aAmplitude, Heart.vAmplitude) = (7, 12, 4, 9);
        // A bare frame, run before any Host.Start, must leave the four hand-set heart values as
        // they are.
        Player.Frame();
        Assert.Equal((7, 12, 4, 9), (Heart.aThreshold, Heart.vThreshold, Heart.aAmplitude, Heart.vAmplitude));
        Host.Start("Selnoza", "Template");
        Assert.Equal("60", TextOf("HRText"));
        // A threshold of 7.5 is stored on the heart as 7 while its text shows 7.5. The V threshold
        // and A amplitude read 8 and 3 again, not the 12 and 4 set above, because Host.Start reset
        // them.
        Run("slider HR_Slider 90", "slider VEscapeSlider 30", "slider AThresholdSlider 7.5", "slider VAmpSlider 12", "toggle 3rdDegreeToggle on");
        Assert.Equal((90, 30, 7, 8, 3, 12), (Heart.saNodeRate, Heart.vEscapeRate, Heart.aThreshold, Heart.vThreshold, Heart.aAmplitude, Heart.vAmplitude));
        Assert.Equal(("90", "7.5", "12"), (TextOf("HRText"), TextOf("AThresholdText"), TextOf("VAmpText")));
        Assert.True(Heart.thirdDegreeBlock);
    }

    [Fact]
    public void TheHeartReportsCaptureAtThresholdAndSensingBelowAmplitude()
    {
        Host.Start("Selnoza", "Template");
        // outputs of 2 are below the thresholds of 5 and 8; sensitivities of 5 and 10 are above the amplitudes of 3 and 5
        Assert.Equal((false, false, false, false), (Heart.aCapture, Heart.vCapture, Heart.aSensing, Heart.vSensing));
        // These knob settings put the outputs exactly at the thresholds of 5 and 8, so capture
        // holds at equality. The sense knob at 0.1 drops the A sensitivity below the amplitude of
        // 3.
        Run("knob AOutputKnob 0.25", "knob VOutputKnob 0.32", "knob SenseKnob 0.1");
        Assert.Equal((true, true, true), (Heart.aCapture, Heart.vCapture, Heart.aSensing));
        // Turning the pacer off clears both capture flags.
        Run("click OffButton");
        Assert.Equal((false, false), (Heart.aCapture, Heart.vCapture));
    }

    [Fact]
    public void TheOffButtonTurnsThePacerOff()
    {
        Host.Start("m5392", "Template");
        // The Template lesson starts m5392 pacing in DDD.
        Assert.Equal("DDD", TextOf("ModeText"));
        Run("click OffButton");
        Assert.Equal((0, "OFF"), (Pacer.pacerRate, TextOf("ModeText")));
    }

    [Fact]
    public void Lesson1PlaysToItsEndOnSelnoza()
    {
        Host.Start("Selnoza", "1");
        // Lesson 1 starts with the pacer off and its first task shown.
        Assert.Equal(("1. Turn the pacer on.", "OFF"), (Task, TextOf("ModeText")));
        Run("click HintButton");
        Assert.True(Shown("onButtonHint(Clone)"));
        // Turning the rate up moves on to task 2, removes the hint clone and shows the impulse
        // graphic.
        Run("knob PacerRateKnob 0.5");
        Assert.StartsWith("2.", Task);
        Assert.Equal((false, true), (Shown("onButtonHint(Clone)"), Shown("PacerImpulseGraphic")));
        // Dropping both outputs to 0 and raising them to 0.3 walks the lesson through to task 5.
        Run("knob AOutputKnob 0", "knob VOutputKnob 0", "knob AOutputKnob 0.3", "knob VOutputKnob 0.3");
        Assert.StartsWith("5.", Task);
        Run("knob PacerRateKnob 0.1");
        Assert.False(Shown("PacerImpulseGraphic"));
        Run("click OffButton");
        Assert.Equal("Lesson complete!", Task);
    }

    [Fact]
    public void Lesson1TurnsReocorOffByItsRateAndBackOnAt80()
    {
        // In lesson 1 Reocor starts with rate 0, and its rate knob at 0.5 gives 80, not the 65
        // seen on Selnoza in Template.
        Host.Start("Reocor", "1");
        Assert.Equal((0, "OFF"), (Pacer.pacerRate, TextOf("ModeText")));
        Run("knob PacerRateKnob 0.5");
        Assert.Equal(80, Pacer.pacerRate);
        Assert.StartsWith("2.", Task);
    }

    [Fact]
    public void Lesson2CompletesItsQuizzesOnlyOnTheRightAnswer()
    {
        Host.Start("Selnoza", "2");
        // Outputs at the capture thresholds finish the first steps and open the task 3 quiz, whose
        // hint button reads Ready!.
        Run("knob AOutputKnob 0.25", "knob VOutputKnob 0.32");
        Assert.StartsWith("3.", Task);
        Assert.Equal("Ready!", TextOf("HintButton"));
        // A wrong answer keeps task 3 and shows an explanatory quiz text; only answer 1 advances.
        Run("click HintButton", "click AnswerButton0");
        Assert.StartsWith("3.", Task);
        Assert.StartsWith("A-amplitude", TextOf("QuizText"));
        Run("click AnswerButton1");
        Assert.StartsWith("4.", Task);
        Assert.Contains("5mA", TextOf("QuizText"));
        // Task 4's quiz also takes answer 1 and ends the lesson; its text names the V threshold of
        // 8mA.
        Run("click HintButton", "click AnswerButton1");
        Assert.Equal("Lesson complete!", Task);
        Assert.Contains("8mA", TextOf("QuizText"));
        Run("click CloseQuizButton");
        Assert.False(Shown("QuizBox"));
    }

    [Fact]
    public void Lesson3PlaysToItsEndOnSelnoza()
    {
        Host.Start("Selnoza", "3");
        Run("click HintButton");
        // The hint clone is parented under the object named Sensitivity.
        Assert.Equal("Sensitivity", GameObject.Find("DownKnobHint(Clone)").transform.parent.name);
        Run("knob SenseKnob 0.2", "click HintButton", "click AnswerButton0");
        Assert.StartsWith("3.", Task);
        // PreLesson3 presets V sensitivity 10, A output 0 and V output 10 on the knobs
        Assert.Equal((0.5f, 0f, 0.4f), (KnobOf("SenseKnob"), KnobOf("AOutputKnob"), KnobOf("VOutputKnob")));
        Run("click HintButton");
        Assert.True(Shown("selectButtonHint(Clone)"));
        // The hint on task 3 spawns the select-button hint, and the quiz text now starts with
        // praise.
        Assert.StartsWith("Good Job!", TextOf("QuizText"));
        Run("click SelectButton", "knob SenseKnob 0.2", "click HintButton", "click AnswerButton1");
        Assert.Equal("Lesson complete!", Task);
    }

    [Fact]
    public void TheTemplateLessonStaysAtItsFirstStep()
    {
        Host.Start("Selnoza", "Template");
        // The Template lesson never advances, even at full rate after a second.
        Run("knob PacerRateKnob 1", "wait 1");
        Assert.Equal("1. ", Task);
    }

    [Fact]
    public void TheLessonPanelShowsAndCloses()
    {
        Host.Start("Selnoza", "Template");
        Run("click LessonButton");
        Assert.Equal("LessonTextManager", GameObject.Find("LessonPanel(Clone)").transform.parent.name);
        Run("click CloseButton");
        Assert.False(Shown("LessonPanel(Clone)"));
        // The CloseLesson message closes the panel just as the close button does.
        Run("click LessonButton", "send CloseLesson");
        Assert.False(Shown("LessonPanel(Clone)"));
    }

    [Fact]
    public void AValidationMarkerVanishesAfterSevenTenthsOfASecond()
    {
        Host.Start("Selnoza", "Template");
        // The argument 1 here gives the ValidationWrong clone, spawned under the validation
        // spawner.
        Run("send ShowValidation 1");
        Assert.Equal("Validation Spawner", GameObject.Find("ValidationWrong(Clone)").transform.parent.name);
        // The marker is still there at 0.6 seconds and gone once 0.7 have passed.
        Run("wait 0.6");
        Assert.True(Shown("ValidationWrong(Clone)"));
        Run("wait 0.1");
        Assert.False(Shown("ValidationWrong(Clone)"));
    }

    [Fact]
    public void TheTimeIconAnimatesOnlyWhileTheGameHasStartedOrIsPaused()
    {
        // gameStarted is static and carries over from earlier tests, so it is cleared first to
        // prove Host.Start sets it.
        TimeKeeper.gameStarted = false;
        Host.Start("Selnoza", "Template");
        Animator icon = GameObject.Find("TimeIcon").GetComponent<Animator>();
        Assert.True(TimeKeeper.gameStarted && icon.enabled);
        // The icon follows the flags on the next frame: off when neither flag holds, back on when
        // only paused is set.
        TimeKeeper.gameStarted = false;
        Player.Frame();
        Assert.False(icon.enabled);
        TimeKeeper.paused = true;
        Player.Frame();
        // Paused is cleared before the assert so the static flag does not leak into later tests.
        TimeKeeper.paused = false;
        Assert.True(icon.enabled);
    }

    [Fact]
    public void FakeClicksDragsTheRateKnobAtItsStart()
    {
        Host.Start("Selnoza", "Template");
        Run("add FakeClicks");
        // the pointer sweeps 45 degrees clockwise around the knob: an eighth of its range
        Assert.Equal(0.125, KnobOf("PacerRateKnob"), 3);
        // A knob value of 0.125 gives a rate of 38.
        Assert.Equal(38, Pacer.pacerRate);
    }

    [Fact]
    public void TestingLogsTheTaxSavedByADonation()
    {
        Host.Start("Selnoza", "Template");
        // Console output is captured for the command and restored in finally, so a failing command
        // cannot leave later tests writing into this log.
        TextWriter output = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { Run("send Testing"); }
        finally { Console.SetOut(output); }
        Assert.Matches(@"SAVINGS W/ 40 donated = 5\.55", log.ToString());
        // DoTax(40, 85) must give 5.55 to two places, the same amount the Testing message logs for
        // 40 donated.
        Assert.Equal(5.55, UnityEngine.Object.FindObjectOfType<PauseButton>().DoTax(40, 85), 2);
    }

    [Fact]
    public void ButtonsFindsTheSpawnerAndStripGenerator()
    {
        Host.Start("Selnoza", "Template");
        Buttons buttons = UnityEngine.Object.FindObjectOfType<Buttons>();
        // The Buttons component's fields must point at the scene objects with these names after
        // start.
        Assert.Equal(("Validation Spawner", "StripGenerator"), (buttons.validationSpawner.name, buttons.stripGenerator.name));
    }
}
