/*
 * Extends the blur panel's foreground color fades to plain meshes under Foreground, inactive ones
 * included, by writing the fade color into every vertex.
 */
using UnityEngine;

public class UpdateMeshColorPanel:BlurEffectPanel
{
	protected override void OnShowForeColorUpdate (Color color)
	{
		base.OnShowForeColorUpdate (color);
		var meshs = Foreground.GetComponentsInChildren<MeshFilter> (true);
		foreach (MeshFilter mesh in meshs) {
			if(mesh.GetComponent<tk2dBaseSprite>() == null
			   && mesh.GetComponent<tk2dTextMesh>() == null){
				// Objects with a tk2d sprite or text mesh are skipped; the others get one color
				// per vertex, so a 4-vertex quad receives four copies.
				Color[] colors = new Color[mesh.mesh.vertices.Length];
				for (int i = 0; i < colors.Length; i++) {
					colors [i] = color;
				}
				mesh.mesh.colors = colors;
			}
		}
	}

	protected override void OnHideForeColorUpdate (Color color)
	{
		base.OnHideForeColorUpdate (color);
		var meshs = Foreground.GetComponentsInChildren<MeshFilter> (true);
		foreach (MeshFilter mesh in meshs) {
			if(mesh.GetComponent<tk2dBaseSprite>() == null
			   && mesh.GetComponent<tk2dTextMesh>() == null){
			// Same per-vertex tint as the show fade, applied while hiding.
			Color[] colors = new Color[mesh.mesh.vertices.Length];
			for (int i = 0; i < colors.Length; i++) {
				colors [i] = color;
			}
				mesh.mesh.colors = colors;
			}
		}
	}
}
