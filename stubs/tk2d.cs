// Stands in for 2D Toolkit's sprite and button: a small replacement written from the scripts' calls.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color = Color.white;
	// The name of the sprite shown.
	public string spriteName { get; private set; }
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dButton : MonoBehaviour {
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonPressedEvent;
	// The host's part: a press of the button.
	public void Press() { ButtonPressedEvent?.Invoke(this); }
}
