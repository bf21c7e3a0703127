/*
 * Stand-in for the Unity engine's UI (UnityEngine.UI): the graphics keep their state, and the only
 * renderer counts the vertices that a graphic's mesh would have.
 */
namespace UnityEngine.UI
{
	public class VertexHelper
	{
		public int currentVertCount { get; private set; }
		internal void AddQuad() => currentVertCount += 4;
		public void Clear() => currentVertCount = 0;
	}

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public int vertexCount { get; private set; }

		protected virtual void OnPopulateMesh(VertexHelper vh) => vh.AddQuad();

		public void Render()
		{
			VertexHelper vh = new VertexHelper();
			OnPopulateMesh(vh);
			vertexCount = vh.currentVertCount;
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		protected override string State() => "Image " + (null != sprite ? sprite.name + " " : "") + color;
	}

	public class Text : Graphic
	{
		public string text;
		protected override string State() => $"Text \"{text}\"";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		protected override string State() => "Button" + (interactable ? "" : " not interactable");
	}

	public class CanvasScaler : Behaviour
	{
		public float matchWidthOrHeight;
		protected override string State() => "CanvasScaler match=" + matchWidthOrHeight;
	}
}
