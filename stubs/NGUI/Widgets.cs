// Stand-in for the NGUI plug-in's widgets and panels (UIWidget, UILabel, UISprite, UISlicedSprite,
// UIAtlas, UIFont, UIRoot, UIPanel, UIDraggablePanel, UIGrid, UITable, UITooltip): nothing is drawn;
// widgets keep their text, sprite and colour, grids and tables lay their active children out.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	public Color color { get { return mColor; } set { mColor = value; } }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = "";
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UISlicedSprite : UISprite { }

public class UIAtlas : MonoBehaviour { }

public class UIFont : MonoBehaviour { }

public class UIRoot : MonoBehaviour
{
	public int maximumHeight = 768;
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

/// <summary>Its content does not scroll here; ResetPosition puts the panel back where it began.</summary>
public class UIDraggablePanel : MonoBehaviour
{
	public float scrollWheelFactor = 0.25f;
	Vector3 startPosition;

	void Awake() { startPosition = transform.localPosition; }

	public void ResetPosition() { transform.localPosition = startPosition; }
}

/// <summary>Lays its active children out one under another, a cell each.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 30f;

	public void Reposition() { Stack(transform, child => cellHeight); }

	/// <summary>Places the active children one under another, each as tall as height says.</summary>
	internal static void Stack(Transform parent, System.Func<Transform, float> height)
	{
		float y = 0;
		foreach (Transform child in parent)
		{
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(0, y, 0);
			y -= height(child);
		}
	}
}

/// <summary>Lays its active children out one under another, each as tall as its active rows.</summary>
public class UITable : MonoBehaviour
{
	public float rowHeight = 30f;

	public void Reposition()
	{
		UIGrid.Stack(transform, child =>
		{
			int rows = 0;
			foreach (Transform row in child) if (row.gameObject.activeSelf) rows++;
			return rowHeight * Mathf.Max(1, rows);
		});
	}
}

/// <summary>Shows a text in its label while a widget is hovered.</summary>
public class UITooltip : MonoBehaviour
{
	public UILabel text;
	static UITooltip instance;

	void Awake() { instance = this; }

	public static void ShowText(string tooltipText)
	{
		instance.text.text = tooltipText;
	}
}
