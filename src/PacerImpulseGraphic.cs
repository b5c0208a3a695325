/*
 * Shows the atrial and ventricular impulse groups only while the matching output on the
 * PacerController is above zero, polling it each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PacerImpulseGraphic : MonoBehaviour
{
    public GameObject VGroup;
    public GameObject AGroup;
    private PacerController pacerController;
    /// <summary>
    /// The flags remember the state last set, so SetActive runs only when an output crosses zero
    /// rather than on every frame.
    /// </summary>
    private bool aOn = true;
    private bool vOn = true;

    // Start is called before the first frame update
    void Start()
    {
        pacerController = FindObjectOfType<PacerController>();
        if (!pacerController) { Debug.Log("No pacerController found"); }
    }

    void Update()
    {
        if (aOn && pacerController.aOutput == 0) { AGroup.SetActive(false); aOn = false; }
        if (!aOn && pacerController.aOutput > 0) { AGroup.SetActive(true); aOn = true; }
        if (vOn && pacerController.vOutput == 0) { VGroup.SetActive(false); vOn = false; }
        if (!vOn && pacerController.vOutput > 0) { VGroup.SetActive(true); vOn = true; }
    }
}
