// Stand-in for the mobile joystick script (outside code, global namespace) that stickControl reads.
// On an object with a GUITexture: while a touch that began inside its pixelInset is held, position
// is the touch's offset from the inset's centre over half its size, clamped to -1..1.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position;
	private int finger = -1;

	void Update()
	{
		Rect inset = GetComponent<GUITexture>().pixelInset;
		bool held = false;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (finger < 0 && touch.phase == TouchPhase.Began && inset.Contains(touch.position))
			{
				finger = touch.fingerId;
			}
			if (touch.fingerId == finger && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				held = true;
				position.x = Mathf.Clamp((touch.position.x - inset.x - inset.width / 2f) / (inset.width / 2f), -1f, 1f);
				position.y = Mathf.Clamp((touch.position.y - inset.y - inset.height / 2f) / (inset.height / 2f), -1f, 1f);
			}
		}
		if (!held)
		{
			finger = -1;
			position = Vector2.zero;
		}
	}

	public void Disable()
	{
		finger = -1;
		position = Vector2.zero;
		enabled = false;
	}
}
