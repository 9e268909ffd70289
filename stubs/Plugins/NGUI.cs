// Stand-in for the NGUI kit: the widgets, tweens and event camera members the scripts use. They
// keep their values; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour { }

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class TweenPosition : MonoBehaviour { }

public class TweenScale : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	// The touch whose event is being sent; this stand-in has the one.
	public static MouseOrTouch currentTouch = new MouseOrTouch();
}
