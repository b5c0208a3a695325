/*
 * Builds the chosen pacer prefab under this object and wires its knobs to handlers. Each handler
 * maps a knob's 0 to 1 value onto a slider's range and keeps the rate, output and sensitivity
 * values in public fields that other scripts read and write. Awake must run first: it instantiates
 * the prefab, finds the named controls and copies the slider limits that every knob conversion
 * uses. Start and later calls to KnobChanged turn the four output and sensitivity values plus the
 * rate into a Mode, show it as text and, on Reocor, turn the mode knob to match. Update sets the
 * pace and sense indicators every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UI = UnityEngine.UI;

public class PacerController : MonoBehaviour
{
    /// <summary>
    /// These are the modes ModeDetect can report, and ValueFromMode gives each one a Reocor
    /// mode-knob position.
    /// </summary>
    public enum Mode
    {
        AOO,
        AAI,
        VOO,
        VVI,
        VVT,
        VDD,
        DOO,
        DDD,
        DVI,
        OFF
    };

    /// <summary>
    /// These prefab references are set in the inspector. Awake compares the static pacer against
    /// them by reference, so a chosen prefab gets its matching controls only when it is the same
    /// object assigned here.
    /// </summary>
    public GameObject Selnoza;
    public GameObject Reocor;
    public GameObject m5392;
    /// <summary>
    /// Static so the choice made by PacerSelectorButton outlives the scene load; when nothing has
    /// been chosen, Awake falls back to Selnoza.
    /// </summary>
    public static GameObject pacer;

    public GameObject pacerBox;

    private Canvas canvas;
    
    private Slider pacerRateSlider;
    private UI.Extensions.UI_Knob pacerRateKnob;

    private UI.Extensions.UI_Knob aOutputKnob;
    private Slider aOutputSlider;

    private UI.Extensions.UI_Knob vOutputKnob;
    private Slider vOutputSlider;
    
    private UI.Extensions.UI_Knob senseKnob;

    private UI.Extensions.UI_Knob aSenseKnob;
    private UI.Extensions.UI_Knob vSenseKnob;
    private Slider aSenseSlider;
    private Slider vSenseSlider;

    public UI.Extensions.UI_Knob modeKnob;

    private Med5388SelectButton selectbutton;
    private Med5388SelectButton upButton5392;
    private Med5388SelectButton downButton5392;

    EKGTest ekgTest;

    private GameObject paceAIndicateText;
    private GameObject paceVIndicateText;
    private GameObject senseAIndicateText;
    private GameObject senseVIndicateText;

    public Mode modeDetected;

    private Text ModeText;
    

    /// <summary>
    /// The Range attributes only limit inspector editing; at run time the knob handlers set these
    /// values from the slider limits instead.
    /// </summary>
    [Range(30,100)]
    public int pacerRate;
    [Range(0,20)]
    public float aOutput;
    [Range(0,25)]
    public float vOutput;
    [Range(0,10)]
    public float aSensitivity;
    [Range(0,20)]
    public float vSensitivity;

    private Text pacerRateText;
    private Text aOutputText;
    private Text vOutputText;
    private Text aSenseText;
    private Text vSenseText;

    /// <summary>
    /// Awake overwrites these with the matching slider's minValue and maxValue, so values typed
    /// here in the inspector do not survive play start.
    /// </summary>
    public float rateMin;
    public float rateMax;
    public float aOutputMin;
    public float aOutputMax;
    public float vOutputMin;
    public float vOutputMax;
    public float aSenseMin;
    public float aSenseMax;
    public float vSenseMin;
    public float vSenseMax;

    private bool gameStarted;

    void Awake() {
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        if (pacer == null) { 
            pacer = Selnoza; 
        }
        // The prefab is instantiated before any GameObject.Find below, because controls such as
        // ASenseKnob are looked up by name and Find only sees active objects already in the scene.
        CreatePacer(pacer);

        // At most one of these three branches runs. A pacer that matches none of them leaves
        // senseKnob, selectbutton and the A/V sense knobs null, while the lookups below still run.
        if (pacer == Reocor) { 
            aSenseKnob = GameObject.Find("ASenseKnob").GetComponent<UI.Extensions.UI_Knob>();
            // The knob's own value argument is ignored; each handler reads knobValue from the
            // stored knob instead.
            aSenseKnob.OnValueChanged.AddListener((a) => KnobASenseValue());
            vSenseKnob = GameObject.Find("VSenseKnob").GetComponent<UI.Extensions.UI_Knob>();
            vSenseKnob.OnValueChanged.AddListener((a) => KnobVSenseValue());
            modeKnob = GameObject.Find("Mode").GetComponent<UI.Extensions.UI_Knob>();
        }
        
        if (pacer == Selnoza) { 
            senseKnob = GameObject.Find("SenseKnob").GetComponent<UI.Extensions.UI_Knob>();
            senseKnob.OnValueChanged.AddListener((a) => KnobSenseValue());
            selectbutton = GameObject.Find("SelectButton").GetComponent<Med5388SelectButton>();
        }

        if (pacer == m5392) { 
            senseKnob = GameObject.Find("SenseKnob").GetComponent<UI.Extensions.UI_Knob>();
            senseKnob.OnValueChanged.AddListener((a) => KnobSenseValue());
            // m5392 has no select button; its UpButton fills selectbutton so that KnobSenseValue
            // can read the cover panels the same way as on Selnoza.
            selectbutton = GameObject.Find("UpButton").GetComponent<Med5388SelectButton>();
            downButton5392 = GameObject.Find("DownButton").GetComponent<Med5388SelectButton>();
        }

        ModeText = GameObject.Find("ModeText").GetComponent<Text>();

        pacerRateSlider = GameObject.Find("PacerRateSlider").GetComponent<Slider>();
        pacerRateKnob = GameObject.Find("PacerRateKnob").GetComponent<UI.Extensions.UI_Knob>();
        pacerRateKnob.OnValueChanged.AddListener((a) => KnobRateValue());

        aOutputKnob = GameObject.Find("AOutputKnob").GetComponent<UI.Extensions.UI_Knob>();
        aOutputKnob.OnValueChanged.AddListener((a) => KnobAOutputValue());
        aOutputSlider = GameObject.Find("AOutputSlider").GetComponent<Slider>();

        vOutputKnob = GameObject.Find("VOutputKnob").GetComponent<UI.Extensions.UI_Knob>();
        vOutputKnob.OnValueChanged.AddListener((a) => KnobVOutputValue());
        vOutputSlider = GameObject.Find("VOutputSlider").GetComponent<Slider>();

        aSenseSlider = GameObject.Find("ASenseSlider").GetComponent<Slider>();
        vSenseSlider = GameObject.Find("VSenseSlider").GetComponent<Slider>();

        pacerRateText = GameObject.Find("PacerRateTextIndicator").GetComponent<Text>();
        aOutputText = GameObject.Find("AOutputTextIndicator").GetComponent<Text>();
        vOutputText = GameObject.Find("VOutputTextIndicator").GetComponent<Text>();
        aSenseText = GameObject.Find("ASenseTextIndicator").GetComponent<Text>();
        vSenseText = GameObject.Find("VSenseTextIndicator").GetComponent<Text>();

        paceAIndicateText = GameObject.Find("PaceAIndicateText");
        paceVIndicateText = GameObject.Find("PaceVIndicateText");
        senseAIndicateText = GameObject.Find("SenseAIndicateText");
        senseVIndicateText = GameObject.Find("SenseVIndicateText");

        ekgTest = FindObjectOfType<EKGTest>();

        // The limits are cached once here and every knob handler maps onto these copies, so
        // changing a slider's range later does not change the conversions.
        rateMin = pacerRateSlider.minValue;
        rateMax = pacerRateSlider.maxValue;
        aOutputMin = aOutputSlider.minValue;
        aOutputMax = aOutputSlider.maxValue;
        vOutputMin = vOutputSlider.minValue;
        vOutputMax = vOutputSlider.maxValue;
        aSenseMin = aSenseSlider.minValue;
        aSenseMax = aSenseSlider.maxValue;
        vSenseMin = vSenseSlider.minValue;
        vSenseMax = vSenseSlider.maxValue;
        // The inspector sensitivities are pushed onto the sliders, but the sense text is not
        // refreshed until a sense knob handler runs.
        aSenseSlider.value = aSensitivity;
        vSenseSlider.value = vSensitivity;
    }

    void Start()
    {
        // Computes and shows the first mode from the inspector values, after Awake has found
        // ModeText and the controls.
        KnobChanged();
    }

    void Update() {
        CheckIndicatorText();
    }

    public void ScalePacer() {
        // The scale slider is looked up by name on every call. The new Vector3 scales x and y and
        // sets z to 0.
        Slider scaleSlider = GameObject.Find("Slider").GetComponent<Slider>();
        float scale = scaleSlider.value;
        pacerBox.transform.localScale = new Vector3(scale, scale);
    }

    public void CreatePacer(GameObject pacer) {
        // "CreatePacer" creates the selected pacer tool by instantiating a copy of the
        // prefab pacer graphic and setting the parent to the scene screen. Also, the
        // graphic is scaled up on wide screens.
        pacerBox = Instantiate(pacer, transform.position, Quaternion.identity);
        // Screens 1000 pixels wide or more get a fixed scale of 1.6; narrower screens keep the
        // prefab's own scale.
        if (Screen.width >= 1000) { 
            pacerBox.transform.localScale = new Vector3(1.6f, 1.6f);
            Debug.Log("pacer scaled");
        }

        // SetParent without a second argument keeps the world position, rotation and scale, so the
        // local scale set above is adjusted to match under this object.
        pacerBox.transform.SetParent(transform);
    }

    private void CheckIndicatorText() {
        // A pace indicator is shown for any output above zero.
        if (aOutput > 0) { paceAIndicateText.SetActive(true); } else { paceAIndicateText.SetActive(false); }
        if (vOutput > 0) { paceVIndicateText.SetActive(true); } else { paceVIndicateText.SetActive(false); }
        // A sense indicator is shown whenever its sensitivity is below the slider maximum. If
        // aSenseMax were 10, an aSensitivity of 10 would hide it and 9.9 would show it.
        if (aSensitivity < aSenseMax) { senseAIndicateText.SetActive(true); } else { senseAIndicateText.SetActive(false); }
        if (vSensitivity < vSenseMax) { senseVIndicateText.SetActive(true); } else { senseVIndicateText.SetActive(false); }
    }

// The following methods convert knob input (a float from 0 to 1) into
// pacer rate, output and sensitivity values, and update the matching
// sliders and text indicators.

    public void KnobRateValue() {
        // The converted value is truncated, not rounded. With rateMin 30, rateMax 100 and knob
        // 0.55, ConvertKnobValue gives 68.5 and pacerRate becomes 68.
        pacerRate = (int)ConvertKnobValue(pacerRateKnob.knobValue, rateMin, rateMax);
        pacerRateSlider.value = pacerRate;
        UpdateRateText();
    }

    public void KnobAOutputValue() {
        // The value is rounded to one decimal with Math.Round's default midpoint-to-even rule;
        // with limits 0 and 20, knob 0.333 gives 6.66, stored as 6.7. These handlers do not call
        // KnobChanged, so modeDetected keeps its old value until something else calls it.
        aOutput = (float) System.Math.Round(ConvertKnobValue(aOutputKnob.knobValue, aOutputMin, aOutputMax),1);
        aOutputSlider.value = aOutput;
        UpdateAOutputText();
    }

    public void KnobVOutputValue() {
        vOutput = (float) System.Math.Round(ConvertKnobValue(vOutputKnob.knobValue, vOutputMin, vOutputMax),1);
        vOutputSlider.value = vOutput;
        UpdateVOutputText();
    }

    public void KnobSenseValue() {
        // The shared knob writes to the channel whose cover panel is hidden, checking atrial
        // first. If both panels are hidden only the atrial value changes; if both are shown
        // neither changes, though the text is still rewritten.
        if (!selectbutton.aSenseCoverPanel.activeSelf) {
            aSensitivity = (float) System.Math.Round(ConvertKnobValue(senseKnob.knobValue, aSenseMin, aSenseMax),1);
            aSenseSlider.value = aSensitivity;
        } else if (!selectbutton.vSenseCoverPanel.activeSelf) {
            vSensitivity = (float) System.Math.Round(ConvertKnobValue(senseKnob.knobValue, vSenseMin, vSenseMax),1);
            vSenseSlider.value = vSensitivity;
        }
        UpdateSenseSlidersText();
    }

     public void KnobASenseValue() {
        aSensitivity = (float) System.Math.Round(ConvertKnobValue(aSenseKnob.knobValue, aSenseMin, aSenseMax),1);
        aSenseSlider.value = aSensitivity;
        UpdateSenseSlidersText();
    }

     public void KnobVSenseValue() {
        vSensitivity = (float) System.Math.Round(ConvertKnobValue(vSenseKnob.knobValue, vSenseMin, vSenseMax),1);
        vSenseSlider.value = vSensitivity;
        UpdateSenseSlidersText();
    }

    /// <summary>
    /// This is a linear map with no clamping: knob 0 gives min, 1 gives max and 0.5 the midpoint,
    /// so a knob value outside 0 to 1 would land beyond the limits.
    /// </summary>
    private float ConvertKnobValue(float knob, float min, float max) {
        float range = max - min;
        float value = range * knob;
        return value + min;
    }

    private void UpdateSenseSlidersText() {
        // Both texts are rewritten even when only one sensitivity changed, so this one helper
        // serves all three sense handlers.
        aSenseText.text = aSensitivity.ToString();
        vSenseText.text = vSensitivity.ToString();
    }


// Display methods, output to UI text elements
    private void UpdateRateText() {
        pacerRateText.text = pacerRate.ToString();
    }

    private void UpdateAOutputText() {
        aOutputText.text = aOutput.ToString();
    }

    private void UpdateVOutputText() {
        vOutputText.text = vOutput.ToString();
    }

    public void KnobChanged() {
        // This is the only place modeDetected is recomputed. Code that sets pacerRate or the
        // outputs directly must call KnobChanged before the mode text and the lesson win checks
        // see the change.
        modeDetected = ModeDetect( aSensitivity, aOutput, vSensitivity, vOutput);
        ModeText.text = modeDetected.ToString();

        if (pacer == Reocor) {
            ReocorModeKnobChange();
        }
    }

    public void ReocorModeKnobChange() {
        // The knob follows the detected mode rather than driving it; for example, DDD puts
        // knobValue at 0.1.
        modeKnob.knobValue = ValueFromMode(modeDetected);
        modeKnob.SetFirstAngleFromTag("ModeKnob");
    }

    public float ValueFromMode(Mode mode) {
        // Positions run in tenths from OFF at 0.0 through DDD, DOO, DVI, VOO, VDD, VVI, VVT and
        // AAI up to AOO at 0.9. Every enum value has a case, so the default is reached only by an
        // integer cast outside the enum.
        switch (mode) {
            case Mode.AAI:
                return 0.8f;
            case Mode.AOO:
                return 0.9f;
            case Mode.DDD:
                return 0.1f;
            case Mode.DOO:
                return 0.2f;
            case Mode.DVI:
                return 0.3f;
            case Mode.OFF:
                return 0.0f;
            case Mode.VDD:
                return 0.5f;
            case Mode.VOO:
                return 0.4f;
            case Mode.VVI:
                return 0.6f;
            case Mode.VVT:
                return 0.7f;

            default:
                Debug.Log("undetected mode found");
                return 0f;
        }
    }

    // ModeDetect method takes in mode variables, determines mode, returns a mode type

    public Mode ModeDetect(float ASense, float AOutput, float VSense, float VOutput) {
// OFF
        if ( (ASense == 0) && (AOutput == 0) && (VSense == 0) && (VOutput == 0) ) {
            // Each test treats a value only as zero or above zero, and the first match wins. This
            // test and the next three return OFF for all four sensitivity combinations with both
            // outputs at zero.
            return Mode.OFF;
        }
        // off(S) -> off w/ sensitivity != 0
        if ( (ASense > 0) && (AOutput == 0) && (VSense == 0) && (VOutput == 0) ) {
            return Mode.OFF;
        }
        if ( (ASense > 0) && (AOutput == 0) && (VSense > 0) && (VOutput == 0) ) {
            return Mode.OFF;
        }
        if ( (ASense == 0) && (AOutput == 0) && (VSense > 0) && (VOutput == 0) ) {
            return Mode.OFF;
        }
        // The rate is read from the field, not a parameter, so any zero rate reports OFF whatever
        // the outputs are.
        if (pacerRate == 0) {
            return Mode.OFF;
        }

// AOO
        if ( (ASense == 0) && (AOutput > 0) && (VSense == 0) && (VOutput == 0) ) {
            return Mode.AOO;
        }
        if ( (ASense == 0) && (AOutput > 0) && (VSense > 0) && (VOutput == 0) ) {
            return Mode.AOO;
        }

// AAI
        if ( (ASense > 0) && (AOutput > 0) && (VSense == 0) && (VOutput == 0) ) {
            return Mode.AAI;
        }
        if ( (ASense > 0) && (AOutput > 0) && (VSense > 0) && (VOutput == 0) ) {
            return Mode.AAI;
        }

// DDD
        if ( (ASense > 0) && (AOutput > 0) && (VSense > 0) && (VOutput > 0) ) {
            return Mode.DDD;
        }

// DOO
        if ( (ASense == 0) && (AOutput > 0) && (VSense == 0) && (VOutput > 0) ) {
            return Mode.DOO;
        }
        if ( (ASense > 0) && (AOutput > 0) && (VSense == 0) && (VOutput > 0) ) {
            // For example, ASense 2, AOutput 5, VSense 0 and VOutput 8 at rate 70 fail every
            // earlier test and return DOO here.
            return Mode.DOO;
        }
// DVI
        if ( (ASense == 0) && (AOutput > 0) && (VSense > 0) && (VOutput > 0) ) {
            return Mode.DVI;
        }

// VOO
        if ( (ASense > 0) && (AOutput == 0) && (VSense == 0) && (VOutput > 0) ) {
            return Mode.VOO;
        }
        if ( (ASense == 0) && (AOutput == 0) && (VSense == 0) && (VOutput > 0) ) {
            return Mode.VOO;
        }

// VVI
        if ( (ASense == 0) && (AOutput == 0) && (VSense > 0) && (VOutput > 0) ) {
            return Mode.VVI;
        }

// VDD
        if ( (ASense > 0) && (AOutput == 0) && (VSense > 0) && (VOutput > 0) ) {
            return Mode.VDD;
        }
        
        // All sixteen zero/positive combinations of the four values are handled above, so this
        // fallback runs only when a value is negative or NaN.
        Debug.Log("No mode detected, save these settings to add mode");
        return Mode.OFF;
    }
}
