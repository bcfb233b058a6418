using UnityEngine;

/// <summary>
/// Forwards NGUI press and drag events to any attached handlers; events are dropped when no handler
/// is set.
/// </summary>
public class ButtonAction : MonoBehaviour {

    public System.Action<bool> PressHandler;
    public System.Action<Vector2> DragHandler;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnPress(bool isPressed) {
        if(PressHandler != null) {
		    PressHandler(isPressed);
        }
    }

    void OnDrag(Vector2 delta) {
        if(DragHandler != null) {
            DragHandler(delta);
        }
    }
}
