using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;

// Simulates pointer inputs on the pacer rate knob.
public class FakeClicks : MonoBehaviour
{
    /// <summary>
    /// Looked up by name once in Start; if PacerRateKnob is missing or inactive, GetComponent is
    /// called on null and throws.
    /// </summary>
    private UI_Knob knob;
    
    // Start is called before the first frame update
    private void Start()
    {
        
        // find the main game object
        knob = GameObject.Find("PacerRateKnob").GetComponent<UI_Knob>();

        // set our mouse position to try and position it in the spot
        PointerEventData pointerData = new PointerEventData(EventSystem.current);

        // set starting position
        pointerData.position = new Vector2(0, 0);
        
        // execute the pointer enter event (pointerEventData)
        knob._canDrag = true;
        // ExecuteEvents runs each handler at once, in order: enter, begin drag, drag, end drag.
        ExecuteEvents.Execute<IPointerEnterHandler>(
            knob.gameObject,
            pointerData,
            ExecuteEvents.pointerEnterHandler
        );
        
        // execute the begin drag event
        knob._canDrag = true;
        ExecuteEvents.Execute<IBeginDragHandler>(
            knob.gameObject,
            pointerData,
            ExecuteEvents.beginDragHandler
        );
        
        // execute the drag event (pointerEventData)
        knob._canDrag = true;
        // The same pointerData is reused, so the drag moves from (0,0) to (50,50) in screen
        // pixels.
        pointerData.position = new Vector2(50, 50);
        ExecuteEvents.Execute<IDragHandler>(
            knob.gameObject,
            pointerData,
            ExecuteEvents.dragHandler
        );
        
        // execute the end drag event
        ExecuteEvents.Execute<IEndDragHandler>(
            knob.gameObject,
            pointerData,
            ExecuteEvents.endDragHandler
        );
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
