// Stand-in for 2D Toolkit's text mesh: the text and colour a label shows (the host's screen command prints them).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;
	[SerializeField] int sortingOrder;

	public string text { get { return _text; } set { _text = value; } }

	public Color color { get { return _color; } set { _color = value; } }

	public int SortingOrder { get { return sortingOrder; } set { sortingOrder = value; } }
}
