using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The off button of the Medtronic-style pacers (Selnoza and m5392).
/// </summary>
public class MedTOffButton : MonoBehaviour
{
    private PacerController pacerController;

    // Found in Awake, because a lesson's PreLesson1 can press the button before its Start.
    void Awake()
    {
        pacerController = FindObjectOfType<PacerController>();
        if (!pacerController) { Debug.Log("No PacerController found"); }
    }

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OffButtonPressed);
    }

    // a rate of 0 turns the pacer off; KnobChanged shows the mode as OFF
    public void OffButtonPressed()
    {
        pacerController.pacerRate = 0;
        pacerController.KnobChanged();
    }
}
