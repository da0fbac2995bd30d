// Stand-in for the NGUI plug-in: UILabel (text; printedSize from the text's length), UISprite
// (spriteName, color, depth), SpringPosition (moves its localPosition to the target over a few
// frames while enabled, then disables itself) and UICamera, NGUI's event dispatch reduced to
// taps and presses (a tap also gives the engine's OnMouseDown): they reach only an active object with an enabled BoxCollider.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f);
	public int depth;
}

public class UILabel : UIWidget
{
	public string text = "";

	// Each character is taken as 20 units wide and each line as 30 high.
	public Vector2 printedSize
	{
		get
		{
			string[] _lines = (text ?? "").Split('\n');
			int _widest = 0;
			foreach (string l in _lines) if (l.Length > _widest) _widest = l.Length;
			return new Vector2(_widest * 20f, _lines.Length * 30f);
		}
	}
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class SpringPosition : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	void Update()
	{
		float _t = Mathf.Clamp01(strength * Time.deltaTime * 2f);
		Vector3 _next = Vector3.Lerp(transform.localPosition, target, _t);
		Vector3 _left = target - _next;
		if (_left.x * _left.x + _left.y * _left.y + _left.z * _left.z < 1f)
		{
			_next = target;
			enabled = false;
		}
		transform.localPosition = _next;
	}
}

public static class UICamera
{
	static bool CanTouch(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		BoxCollider _box = go.GetComponent<BoxCollider>();
		return _box != null && _box.enabled;
	}

	/// <summary>A tap: OnClick to the object (and the engine's own OnMouseDown); false if it can't be tapped.</summary>
	public static bool Tap(GameObject go)
	{
		if (!CanTouch(go)) return false;
		Input.mousePosition = go.transform.position;
		Engine.Send(go, "OnClick", Engine.NoValue, false);
		Engine.Send(go, "OnMouseDown", Engine.NoValue, false);
		return true;
	}

	/// <summary>The start (true) or end (false) of a press: OnPress(pressed) to the object.</summary>
	public static bool Press(GameObject go, bool pressed)
	{
		if (go == null || pressed && !CanTouch(go)) return false;
		Input.mousePosition = go.transform.position;
		Engine.Send(go, "OnPress", pressed, false);
		return true;
	}
}
