/*
 * Scrolls a texture across this renderer over time, after setting the shared material's X tiling
 * from the object's world X scale.
 */
using UnityEngine;

[RequireComponent (typeof(Renderer))]
public class ScrollingUVs : MonoBehaviour {
	public int materialIndex = 0;
	public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
	public string textureName = "_MainTex";
	public float ScaleToTiles = 0.001f;
	Vector2 uvOffset = Vector2.zero;

	void Start()
	{
		// This writes the shared material, so every user of it gets this tiling; a scale X of 2000
		// times 0.001 gives 2 tiles.
		renderer.sharedMaterial.mainTextureScale = new Vector3(this.transform.lossyScale.x * ScaleToTiles, 1f);
	}
	void LateUpdate() 
	{
		// The offset keeps growing while the renderer is disabled; only the material write is
		// skipped.
		uvOffset += ( uvAnimationRate * Time.deltaTime );
		if (renderer.enabled)
		{
			renderer.materials[materialIndex].SetTextureOffset( textureName, uvOffset );
		}

	}
}
