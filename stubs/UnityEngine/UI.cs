// Stand-in for Unity's UI package (UnityEngine.UI) and UnityEvent, not the engine: the widgets keep
// their state and draw nothing.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in calls)
			{
				call();
			}
		}
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public float fillAmount = 1f;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	/// <summary>
	/// This stub never clicks the button: onClick runs only when code calls Invoke, and
	/// interactable is never checked, unlike Unity's Button.
	/// </summary>
	public class Button : MonoBehaviour
	{
		public bool interactable = true;

		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
