using UnityEngine;
using UnityEngine.UI;

// Controls the heart values and is able to modify it in real time
public class HeartControls : MonoBehaviour
{
    // heart to control
    private EKGTest ekgTest;
    
    // the current text at the top of the generator
    private Text hrText;

    // slider is the background
    private Slider hrSlider;

    // ventricular escape slider / text
    private Text vEscapeText;
    private Slider vEscapeSlider;

    // thresholds sliders + texts
    private Slider aThresholdSlider;
    private Text aThresholdText;
    private Slider vThresholdSlider;
    private Text vThresholdText;

    // amplitude sliders / texts
    private Slider aAmpSlider;
    private Text aAmpText;
    private Slider vAmpSlider;
    private Text vAmpText;

    // third degree toggle
    private Toggle thirdDegreeToggle;
    
    /*
     * -- Initializer --
     */
    // Find the Heart Rate Text & Slider
    void Start()
    {
        // find the heart
        ekgTest = GameObject.Find("StripGenerator").GetComponent<EKGTest>();

        // assign the text
        hrText = GameObject.Find("HRText").GetComponent<Text>();
        
        // assign the slider
        hrSlider = GameObject.Find("HR_Slider").GetComponent<Slider>();
        
        // find the VEscape Text and Slider
        vEscapeText = GameObject.Find("VEscapeText").GetComponent<Text>();
        // GameObject.Find matches exact names of active objects only; a renamed or inactive
        // control leaves GetComponent called on null, which throws.
        vEscapeSlider = GameObject.Find("VEscapeSlider").GetComponent<Slider>();

        // find the thresholds text and slider component
        aThresholdText = GameObject.Find("AThresholdText").GetComponent<Text>();
        aThresholdSlider = GameObject.Find("AThresholdSlider").GetComponent<Slider>();
        vThresholdText = GameObject.Find("VThresholdText").GetComponent<Text>();
        vThresholdSlider = GameObject.Find("VThresholdSlider").GetComponent<Slider>();

        // find the amplitude + sliders
        aAmpText = GameObject.Find("AAmpText").GetComponent<Text>();
        aAmpSlider = GameObject.Find("AAmpSlider").GetComponent<Slider>();
        vAmpText = GameObject.Find("VAmpText").GetComponent<Text>();
        vAmpSlider = GameObject.Find("VAmpSlider").GetComponent<Slider>();

        // find the third degree block toggle
        thirdDegreeToggle = GameObject.Find("3rdDegreeToggle").GetComponent<Toggle>();
        
        // initialize the text at the start correctly
        initializeText();

        // Setting a slider's value fires onValueChanged when it differs and clamps to the slider's
        // range, so any Update handler wired to it writes the clamped value back into EKGTest.
        initializeSliders();
    }

    // initialize the sliders based on the ekgtest input values
    private void initializeSliders()
    {
        // main sliders
        hrSlider.value = ekgTest.saNodeRate;
        vEscapeSlider.value = ekgTest.vEscapeRate;
        
        // threshold sliders (the a slider's handler also writes vThreshold from its slider, so it is read first)
        int vThreshold = ekgTest.vThreshold;
        aThresholdSlider.value = ekgTest.aThreshold;
        vThresholdSlider.value = vThreshold;
        
        // amp sliders (likewise for vAmplitude)
        int vAmplitude = ekgTest.vAmplitude;
        aAmpSlider.value = ekgTest.aAmplitude;
        vAmpSlider.value = vAmplitude;
    }
    
    // set the HR text initialized from EKGTest component
    // initialize the vEscape text from the EKGTest component
    // initialize the amplitudes from the EKGTest component
    // initialize the thresholds from the EKGTest component
    private void initializeText()
    {
        // set the text from the knobs default values
        hrText.text = ekgTest.saNodeRate.ToString();
        // Start shows the integer EKGTest values, while the Update methods show the raw slider
        // float.
        vEscapeText.text = ekgTest.vEscapeRate.ToString();
        
        // set thresholds
        aThresholdText.text = ekgTest.aThreshold.ToString();
        vThresholdText.text = ekgTest.vThreshold.ToString();
        
        // set amplitudes
        aAmpText.text = ekgTest.aAmplitude.ToString();
        vAmpText.text = ekgTest.vAmplitude.ToString();
    }

    // update heart rate functions
    public void UpdateHR()
    {
        // update text
        hrText.text = hrSlider.value.ToString();
        
        // update ekgtest heart rate (and make correct)
        ekgTest.saNodeRate = (int) hrSlider.value;
    }

    // update vescape rate
    public void UpdateVEscape()
    {
        // update text
        vEscapeText.text = vEscapeSlider.value.ToString();
        
        // update vescape
        ekgTest.vEscapeRate = (int) vEscapeSlider.value;
    }

    // a & v threshold update
    public void UpdateThresholds()
    {
        // update text values
        aThresholdText.text = aThresholdSlider.value.ToString();
        // Both thresholds are read on each call, so one handler can serve both sliders.
        vThresholdText.text = vThresholdSlider.value.ToString();
        
        // update ekgtest values
        ekgTest.aThreshold = (int) aThresholdSlider.value;
        // The cast truncates toward zero: a slider value of 2.7 is stored as 2 while the text
        // shows 2.7.
        ekgTest.vThreshold = (int) vThresholdSlider.value;
    }

    // update the a and v amp text + sliders
    public void UpdateAmps()
    {
        // a amp
        aAmpText.text = aAmpSlider.value.ToString();
        // Same truncation as the thresholds; both amplitudes are rewritten whichever slider moved.
        ekgTest.aAmplitude = (int) aAmpSlider.value;
        
        // v amp
        vAmpText.text = vAmpSlider.value.ToString();
        ekgTest.vAmplitude = (int) vAmpSlider.value;
    }

    /// <summary>
    /// Reads isOn rather than an event argument, so it works from a parameterless toggle callback.
    /// </summary>
    public void UpdateToggle()
    {
        ekgTest.thirdDegreeBlock = thirdDegreeToggle.isOn;
    }
}
