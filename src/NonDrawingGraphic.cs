/*
 * An invisible UI Graphic: it ignores dirty calls and always empties its mesh, so nothing renders.
 */
using UnityEngine;
using UnityEngine.UI;

	public class NonDrawingGraphic : Graphic
	{
		public override void SetMaterialDirty()
		{
		}

		public override void SetVerticesDirty()
		{
		}
		
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
		}
	}
