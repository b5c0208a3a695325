namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// The project's own addition to the knob; the rest of UI_Knob comes with UI Extensions.
    /// </summary>
    public partial class UI_Knob
    {
        /// <summary>
        /// Turns the knob to the PacerController value that the tag names, without firing
        /// OnValueChanged. "ModeKnob" keeps the knobValue that the caller has just set.
        /// </summary>
        public void SetFirstAngleFromTag(string tag)
        {
            PacerController pacerController = FindObjectOfType<PacerController>();
            switch (tag)
            {
                case "AOutput":
                    knobValue = KnobFromValue(pacerController.aOutput, pacerController.aOutputMin, pacerController.aOutputMax);
                    break;
                case "VOutput":
                    knobValue = KnobFromValue(pacerController.vOutput, pacerController.vOutputMin, pacerController.vOutputMax);
                    break;
                case "SenseKnob":
                case "VSenseKnob":
                    knobValue = KnobFromValue(pacerController.vSensitivity, pacerController.vSenseMin, pacerController.vSenseMax);
                    break;
            }
        }

        // the inverse of PacerController's knob conversion
        private float KnobFromValue(float value, float min, float max)
        {
            return (value - min) / (max - min);
        }
    }
}
