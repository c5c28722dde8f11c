// Stand-in for TextMesh Pro's text components (TMP_Text, TextMeshPro): the text and colour a label shows.
using UnityEngine;

namespace TMPro
{
	public class TMP_Text : MonoBehaviour
	{
		[SerializeField] string m_text = "";
		[SerializeField] Color m_color = Color.white;

		public string text { get { return m_text; } set { m_text = value; } }

		public Color color { get { return m_color; } set { m_color = value; } }
	}

	public class TextMeshPro : TMP_Text
	{
	}
}
