// Stand-in for 2D Toolkit's UI: buttons (tk2dUIItem, tapped by the host through SimulateClick), layouts, scroll areas, toggle groups and progress bars.
using System;
using UnityEngine;

/// <summary>A finger on the screen; position is in screen pixels.</summary>
public struct tk2dUITouch
{
	public Vector2 position;
}

public class tk2dUIItem : MonoBehaviour
{
	public Action OnDown, OnRelease, OnClick;

	/// <summary>The touch that last pressed the button.</summary>
	public tk2dUITouch Touch { get; private set; }

	/// <summary>A tap on the middle of the button, as the main camera sees it: pressed, released, then clicked.</summary>
	public void SimulateClick()
	{
		Camera cam = Camera.main;
		Touch = new tk2dUITouch { position = cam != null ? cam.WorldToScreenPoint(transform.position) : Vector3.zero };
		if (OnDown != null) OnDown();
		if (OnRelease != null) OnRelease();
		if (OnClick != null) OnClick();
	}
}

/// <summary>A laid-out item: bMin and bMax are its corners in its own space.</summary>
public class tk2dUILayout : MonoBehaviour
{
	public Vector3 bMin, bMax;

	public Vector3 GetMinBounds() { return Corner(Math.Min); }

	public Vector3 GetMaxBounds() { return Corner(Math.Max); }

	Vector3 Corner(Func<float, float, float> pick)
	{
		Vector3 a = transform.TransformPoint(bMin), b = transform.TransformPoint(bMax);
		return new Vector3(pick(a.x, b.x), pick(a.y, b.y), pick(a.z, b.z));
	}
}

/// <summary>A window onto contentContainer: Value 0..1 scrolls through ContentLength less the visible length.</summary>
public class tk2dUIScrollableArea : MonoBehaviour
{
	public enum Axes { XAxis, YAxis }

	public GameObject contentContainer;
	public Axes scrollAxes = Axes.YAxis;
	public float ContentLength, VisibleAreaLength;
	public bool allowSwipeScrolling = true;
	public float maxScrollSpeed;
	public Action<tk2dUIScrollableArea> OnScroll;
	/// <summary>Raised when a swipe comes to rest; the host doesn't swipe.</summary>
	public Action OnScrollEnd;
	[SerializeField] float value;

	public float Value
	{
		get { return value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == this.value) return;
			this.value = v;
			if (contentContainer != null)
			{
				float by = v * Mathf.Max(0, ContentLength - VisibleAreaLength);
				Vector3 p = contentContainer.transform.localPosition;
				if (scrollAxes == Axes.YAxis) p.y = by; else p.x = -by;
				contentContainer.transform.localPosition = p;
			}
			if (OnScroll != null) OnScroll(this);
		}
	}
}

public class tk2dUIToggleButton : MonoBehaviour
{
}

/// <summary>Radio buttons: tapping one of ToggleBtns selects it, turns the others off and raises OnChange.</summary>
public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	[SerializeField] tk2dUIToggleButton[] toggleBtns = new tk2dUIToggleButton[0];
	[SerializeField] int selectedIndex;
	public Action<tk2dUIToggleButtonGroup> OnChange;

	public tk2dUIToggleButton[] ToggleBtns { get { return toggleBtns; } }

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			if (value == selectedIndex) return;
			selectedIndex = value;
			if (OnChange != null) OnChange(this);
		}
	}

	void Start()
	{
		for (int i = 0; i < toggleBtns.Length; i++)
		{
			int index = i;
			tk2dUIItem item = toggleBtns[i].GetComponent<tk2dUIItem>();
			if (item != null) item.OnClick += () => SelectedIndex = index;
		}
	}
}

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField] float value;

	public float Value { get { return value; } set { this.value = Mathf.Clamp01(value); } }
}
