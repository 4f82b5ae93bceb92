/*
 * Each frame, turns touch or mouse state into an InputArgs array and offers it to InputHandlers in
 * order, stopping at the first handler after which an entry is marked Handled. With touches
 * present, MultiTouch sends one entry per touch and single mode sends only the first touch; with
 * no touches, the left mouse button stands in as one pointer. A pointer reported Stationary is
 * relabelled Moved while its pressed flag is set.
 */
using UnityEngine;

public class InputManager:MonoBehaviour
{
	public InputMonoBehaviour[] InputHandlers;
	
	public bool MultiTouch = false;
	public bool IsEscapePressed = false;
	bool mMousePressed = false;
	bool mTouchPressed = false;

	public LayerMask LayerMask;
	
	void Update ()
	{
		InputArgs[] inputArgs = null;
		if (Input.touchCount > 0) {
			inputArgs = new InputArgs[Input.touchCount];
			if (MultiTouch) {
				for (int i = 0; i < Input.touchCount; ++i) {
					inputArgs [i] = new InputArgs ();
					inputArgs [i].Position = Input.GetTouch (i).position;
					inputArgs [i].TouchPhase = Input.GetTouch (i).phase;

					if(inputArgs [i].TouchPhase == TouchPhase.Began){
						mTouchPressed = true;
					}else if(inputArgs [i].TouchPhase == TouchPhase.Ended){
						mTouchPressed = false;
					}

					if(inputArgs [i].TouchPhase == TouchPhase.Stationary && mTouchPressed) {
						inputArgs [i].TouchPhase = TouchPhase.Moved;
					}
				}
			} else {
				// Replaces the array sized to touchCount with a single entry, so in single mode
				// handlers see only index 0.
				inputArgs = new InputArgs[1];
				inputArgs [0] = new InputArgs ();
				inputArgs [0].Position = Input.GetTouch (0).position;
				inputArgs [0].TouchPhase = Input.GetTouch (0).phase;
				
				if(inputArgs [0].TouchPhase == TouchPhase.Began){
					mTouchPressed = true;
				}else if(inputArgs [0].TouchPhase == TouchPhase.Ended){
					mTouchPressed = false;
				}
				
				if(inputArgs [0].TouchPhase == TouchPhase.Stationary && mTouchPressed) {
					inputArgs [0].TouchPhase = TouchPhase.Moved;
				}
			}
		} else {
			// Began and Ended come from this frame's mouse button down and up events, and
			// mMousePressed carries the held state between frames.
			inputArgs = new InputArgs[1];
			inputArgs [0] = new InputArgs ();
			
			if(Input.GetMouseButtonDown(0)) {
				inputArgs [0].TouchPhase = TouchPhase.Began;
				mMousePressed = true;
			}
			
			if(Input.GetMouseButtonUp(0)) {
				inputArgs [0].TouchPhase = TouchPhase.Ended;
				mMousePressed = false;
			}
			
			if(inputArgs [0].TouchPhase == TouchPhase.Stationary && mMousePressed) {
				inputArgs [0].TouchPhase = TouchPhase.Moved;
			}
			
			inputArgs [0].Position = Input.mousePosition;
		}
		
		for(int i=0; i<InputHandlers.Length; ++i) {
			// Inactive handlers are skipped; array order sets priority, so earlier handlers can
			// consume input before later ones run.
			if(InputHandlers[i].gameObject.activeInHierarchy) {
				if (MultiTouch) {
					InputHandlers[i].InputHandler(inputArgs);
					bool handled = false;
					for(int j=0; j<inputArgs.Length; ++j) {
						if(inputArgs[j].Handled) {
							handled = true;
							break;
						}
					}
					if(handled) {
						break;
					}
				}
				else {
					InputHandlers[i].InputHandler(inputArgs);
					if(inputArgs[0].Handled) {
						break;
					}
				}
			}
		}
	}


	public void OnEscape(){
	}
}
