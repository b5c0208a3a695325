using UnityEngine;

// The heart: its rates, thresholds and wave amplitudes, and whether the pacer captures and senses it
public class EKGTest : MonoBehaviour
{
    // sinus (SA node) rate
    public int saNodeRate;

    // ventricular escape rate
    public int vEscapeRate;

    // outputs needed to capture the atria and the ventricles
    public int aThreshold;
    public int vThreshold;

    // P wave and QRS amplitudes
    public int aAmplitude;
    public int vAmplitude;

    // third degree AV block
    public bool thirdDegreeBlock;

    // set each frame from the pacer: outputs that capture, sensitivities that sense
    public bool aCapture;
    public bool vCapture;
    public bool aSensing;
    public bool vSensing;

    // pacer to read
    private PacerController pacerController;

    // Start is called before the first frame update
    void Start()
    {
        pacerController = FindObjectOfType<PacerController>();
        if (!pacerController) { Debug.Log("No PacerController found"); }
    }

    // Update is called once per frame
    void Update()
    {
        // a pacer turned off captures nothing
        bool pacerOn = pacerController.modeDetected != PacerController.Mode.OFF;
        aCapture = pacerOn && pacerController.aOutput > 0 && pacerController.aOutput >= aThreshold;
        vCapture = pacerOn && pacerController.vOutput > 0 && pacerController.vOutput >= vThreshold;

        // a sensitivity below the wave's amplitude senses it
        aSensing = pacerController.aSensitivity > 0 && pacerController.aSensitivity < aAmplitude;
        vSensing = pacerController.vSensitivity > 0 && pacerController.vSensitivity < vAmplitude;
    }
}
