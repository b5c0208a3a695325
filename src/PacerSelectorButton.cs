using UnityEngine;
using UnityEngine.UI;

public class PacerSelectorButton : MonoBehaviour
{
    private Button button;
    private GameObject pacerSelectOutline;
    public GameObject selnoza;
    public GameObject reocor;
    public GameObject m5392;

    private PacerSelectorButton[] buttonsArray;

    // Start is called before the first frame update
    void Start()
    {
        // Collected but not used after Start.
        buttonsArray = FindObjectsOfType<PacerSelectorButton>();
        button = GetComponent<Button>();
        button.onClick.AddListener(SelectPacer);
    }

    private void SelectPacer() {
        // The button's tag picks the prefab. An unknown tag stores null, and PacerController.Awake
        // then falls back to Selnoza.
        PacerController.pacer = ChoosePacer(tag);
    }

    public GameObject ChoosePacer(string pacer) {
        switch (pacer) {
            case "m5392":
                return m5392;

            case "Reocor":
                return reocor;

            case "Selnoza":
                return selnoza;

            default:
                return null;
        }  
    }
}
