/*
 * Pauses pacing by storing the controller's rate, setting it to zero and restoring it five seconds
 * later. It also holds a small tax calculation that logs and returns the difference in total paid
 * with and without a donation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class PauseButton : MonoBehaviour
{
    PacerController pacerController;
    private float storedPaceRate;
    /// <summary>
    /// The buttonPressed flag ignores presses during the five seconds, so the zero rate can never
    /// be stored over the real one.
    /// </summary>
    private bool buttonPressed;

    // Start is called before the first frame update
    void Start()
    {
        pacerController = FindObjectOfType<PacerController>();
        if (!pacerController) { Debug.Log("No PacerController found"); }
    }

    public void Testing() {
        Debug.Log(DoTax(40.0f, 85.0f));
    }

    /// <summary>
    /// For example, DoTax(40, 85) pays 19.941 on an AGI of 77.3 without a donation. The donation is
    /// capped at 38.65, half of 77.3, which drops the 6 deduction, giving an AGI of 44.65, 14.3905
    /// paid and 5.5505 returned.
    /// </summary>
    public float DoTax(float donateValue, float income) {
        float paidWithoutDonation = YearlyTax(0.0f, 0.0f, income);
        float paidWithDonation = YearlyTax(0.0f, donateValue, income);
        float result = paidWithoutDonation - paidWithDonation;
        Debug.Log("SAVINGS W/ " + donateValue + " donated = " + result);
        return result;
    }



    private float YearlyTax(float year, float donateValue, float socialWages) {
        float SSTax    = 0.02f;
        float stanFedWit = 0.17f;


        float socWitheld = 0.08f;
            /*AGI = Adjusted Gross Income*/
        float AGI, fedTaxWit, takeHome, savings;
        
        fedTaxWit = 0.0f;
        savings = 0.0f;
        float STDDEDUCTION = 6.0f;
        float SSWithheld = socialWages - ( (socialWages) * SSTax) - STDDEDUCTION;
        /*Donation strategy, cannot donate more than half of AGI, direct method.*/
         float totalPaid;
        // The cap comes from a value computed with the 6 deduction still applied, before the
        // deduction can be zeroed below.
        if (donateValue > (0.5 * SSWithheld)) {
            donateValue = 0.5f * SSWithheld;
        }
        //If the donation exceeds the std deduction, the deduction is dropped.
        if (donateValue > STDDEDUCTION) {
            STDDEDUCTION = 0;
        }

        AGI = socialWages - donateValue - ((socialWages) * SSTax) - STDDEDUCTION;

        fedTaxWit = AGI * stanFedWit;

        socWitheld = socialWages * socWitheld;
        takeHome = socialWages - ( fedTaxWit + socWitheld );
        totalPaid = socialWages - takeHome;
        
        
        Debug.Log(year + " : year");
        Debug.Log(donateValue + " : donateValue");
        Debug.Log(savings + " : savings");
        Debug.Log(takeHome + " : takeHome");
        Debug.Log(fedTaxWit + " : fed tax witheld");
        Debug.Log(socWitheld + " : socWitheld");
        Debug.Log(AGI + " : AGI");
        Debug.Log(totalPaid + " : totalPaid");
        return totalPaid;
    }

    public void PauseButtonPressed()
    {
        if (!buttonPressed) {
            buttonPressed = true;
            storedPaceRate = pacerController.pacerRate;
            pacerController.pacerRate = 0;
            // Invoke finds ReturnToPaceRate by its name string, so renaming that method stops the
            // rate from being restored. KnobChanged is not called here, so modeDetected does not
            // change during the pause.
            Invoke("ReturnToPaceRate", 5f);
        }
    }

    public void ReturnToPaceRate()
    {
        pacerController.pacerRate = (int)storedPaceRate;
        buttonPressed = false;
    }
}
