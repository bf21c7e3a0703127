/*
 * A Graphic that clears its mesh, so it draws nothing.
 */
using UnityEngine;
namespace UnityEngine.UI
{
	public class GraphicCast : Graphic {
		protected override void OnPopulateMesh(VertexHelper v)
		{
			base.OnPopulateMesh(v);
			v.Clear();
		}		
	}
}
