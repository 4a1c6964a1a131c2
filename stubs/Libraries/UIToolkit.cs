// Stand-in for UIToolkit, the touch button library ControlScript builds its on-screen buttons
// with: a button is a component on a GameObject named after its image file, whose position (in
// screen pixels from the bottom left, in transform.localPosition) and scale are kept. Nothing is
// drawn and no screen touch reaches it: the host or a test raises its touches with TouchDown and
// TouchUp (stand-in only); a continuous button reports it is held each frame in between.
using System;
using UnityEngine;

public struct UIEdgeOffsets
{
	public int top, left, bottom, right;
	public UIEdgeOffsets(int offset) { top = left = bottom = right = offset; }
}

public class UIButton : MonoBehaviour
{
	/// <summary>Touches begun outside the button count once they move over it.</summary>
	public bool allowTouchBeganWhenMovedOver;
	/// <summary>How far beyond its edges the button takes touches.</summary>
	public UIEdgeOffsets highlightedTouchOffsets;
	// Handlers are internal so that Instantiate does not copy them to a clone.
	internal Action<UIButton> downHandlers, upHandlers;
	internal bool touching;

	public event Action<UIButton> onTouchDown { add { downHandlers += value; } remove { downHandlers -= value; } }
	public event Action<UIButton> onTouchUp { add { upHandlers += value; } remove { upHandlers -= value; } }

	public Vector3 localScale { get { return transform.localScale; } set { transform.localScale = value; } }

	/// <summary>Stand-in only: a finger goes down on the button.</summary>
	public void TouchDown()
	{
		touching = true;
		if (downHandlers != null) downHandlers(this);
	}

	/// <summary>Stand-in only: the finger on the button lifts.</summary>
	public void TouchUp()
	{
		if (!touching) return;
		touching = false;
		if (upHandlers != null) upHandlers(this);
	}

	public void positionFromBottomLeft(float percentFromBottom, float percentFromLeft)
	{
		transform.localPosition = new Vector3(Screen.width * percentFromLeft, Screen.height * percentFromBottom, 0);
	}
	public void positionFromBottomRight(float percentFromBottom, float percentFromRight)
	{
		transform.localPosition = new Vector3(Screen.width * (1 - percentFromRight), Screen.height * percentFromBottom, 0);
	}
	public void pixelsFromLeft(int pixelsFromTop, int pixelsFromLeft)
	{
		transform.localPosition = new Vector3(pixelsFromLeft, Screen.height - pixelsFromTop, 0);
	}
	public void pixelsFromRight(int pixelsFromTop, int pixelsFromRight)
	{
		transform.localPosition = new Vector3(Screen.width - pixelsFromRight, Screen.height - pixelsFromTop, 0);
	}
}

public class UIContinuousButton : UIButton
{
	internal Action<UIButton> heldHandlers;

	/// <summary>Raised each frame while a finger is on the button.</summary>
	public event Action<UIButton> onTouchIsDown { add { heldHandlers += value; } remove { heldHandlers -= value; } }

	public static UIContinuousButton create(string filename, string highlightedFilename)
	{
		return new GameObject(filename).AddComponent<UIContinuousButton>();
	}

	void Update()
	{
		if (touching && heldHandlers != null) heldHandlers(this);
	}
}

public class UISwipeDetector { }

public enum SwipeDirection { right }
