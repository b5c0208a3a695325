using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The select button of Selnoza and the Up and Down buttons of m5392: a press moves the shared
/// Sensitivity knob between A and V sensitivity by swapping the cover panels.
/// </summary>
public class Med5388SelectButton : MonoBehaviour
{
    // shown while A sensitivity is not selected
    public GameObject aSenseCoverPanel;

    // shown while V sensitivity is not selected
    public GameObject vSenseCoverPanel;

    private Button button;

    // Start is called before the first frame update
    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(SelectSense);
    }

    // selects A sensitivity when A's cover is shown, otherwise V
    public void SelectSense()
    {
        bool selectA = aSenseCoverPanel.activeSelf;
        aSenseCoverPanel.SetActive(!selectA);
        vSenseCoverPanel.SetActive(selectA);
    }
}
