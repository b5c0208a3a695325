// Stand-in for the UI Extensions knob (UnityEngine.UI.Extensions.UI_Knob): a value from 0 to 1 that a
// pointer drag turns. SetFirstAngleFromTag, the project's own addition, is the other half, in src/.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public partial class UI_Knob : MonoBehaviour, IPointerEnterHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public float knobValue;
        public UnityEvent<float> OnValueChanged = new UnityEvent<float>();
        public bool _canDrag;
        // the pointer's angle around the knob at the last drag event
        private float dragAngle;

        public void OnPointerEnter(PointerEventData eventData) { }

        public void OnBeginDrag(PointerEventData eventData) { dragAngle = PointerAngle(eventData); }

        /// <summary>Clockwise turns the value up; 360 degrees is the whole range.</summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (!_canDrag) { return; }
            float angle = PointerAngle(eventData);
            float swept = ((dragAngle - angle) % 360 + 540) % 360 - 180;
            dragAngle = angle;
            knobValue = Math.Clamp(knobValue + swept / 360, 0, 1);
            OnValueChanged.Invoke(knobValue);
        }

        public void OnEndDrag(PointerEventData eventData) { }

        private float PointerAngle(PointerEventData eventData) =>
            (float)(Math.Atan2(eventData.position.y - transform.position.y, eventData.position.x - transform.position.x) * 180 / Math.PI);
    }
}
