/*
 * Records where colliding bodies touch a plane and shows those spots as black blocks on a white
 * texture. Start sizes and places the plane from textureWidthHeight and planeExpand,
 * OnCollisionStay marks grid cells, and FixedUpdate rebuilds the texture from the grid every
 * waitTime seconds.
 */
using UnityEngine;

public class CollisionPaint : MonoBehaviour {
	public Texture2D generatedTexture;
	Material currentMaterial;
	float lastTime;
	public int reso = 4;
	public float waitTime = 0.2f;
	public int textureWidthHeight = 50;
	public int planeExpand = 2;

	int[,] xyPixel;

	// Use this for initialization
	void Start() {
		xyPixel = new int[textureWidthHeight * 2, textureWidthHeight * 2];
		// Integer arithmetic: the position is half of textureWidthHeight * planeExpand and the
		// scale a tenth of it, so the defaults 50 and 2 give (50, 0, 50) and 10.
		transform.position = new Vector3(textureWidthHeight * planeExpand / 2, 0, textureWidthHeight * planeExpand / 2);
		transform.localScale = new Vector3(textureWidthHeight * planeExpand / 10, textureWidthHeight * planeExpand / 10, textureWidthHeight * planeExpand / 10);

		lastTime = Time.time;
		currentMaterial = transform.renderer.sharedMaterial;
		generatedTexture = StartGenerateParabola();
		currentMaterial.SetTexture("_MainTex", generatedTexture);
	}

	private void FixedUpdate() {
		if (lastTime + waitTime < Time.time) {
			// Each rebuild allocates a new texture, so the old one is destroyed first.
			Destroy(generatedTexture);
			generatedTexture = GenerateParabola();
			currentMaterial.SetTexture("_MainTex", generatedTexture);
			lastTime = Time.time;
		}
	}

	Texture2D StartGenerateParabola() {
		Texture2D texture = new Texture2D(textureWidthHeight * reso, textureWidthHeight * reso);
		for (int i = 0; i < textureWidthHeight * reso; i++) {
			for (int j = 0; j < textureWidthHeight * reso; j++) {
				texture.SetPixel(i, j, Color.white);
			}
		}
		texture.Apply();

		return texture;
	}

	Texture2D GenerateParabola() {
		Texture2D texture = new Texture2D(textureWidthHeight * reso, textureWidthHeight * reso);
		// Only the first textureWidthHeight cells on each axis are drawn, each as a reso-by-reso
		// block; with reso 4, cell (3, 7) fills pixels 12–15 by 28–31.
		for (int i = 0; i < textureWidthHeight; i++) {
			for (int j = 0; j < textureWidthHeight; j++) {
				if (xyPixel[i, j] == 1) {
					for (int k = 0; k < reso; k++) {
						for (int l = 0; l < reso; l++) {
							texture.SetPixel(i * reso + k, j * reso + l, Color.black);
						}
					}
				} else {
					for (int k = 0; k < reso; k++) {
						for (int l = 0; l < reso; l++) {
							texture.SetPixel(i * reso + k, j * reso + l, Color.white);
						}
					}
				}
			}
		}
		texture.Apply();

		return texture;
	}

	void OnCollisionStay(Collision c) {
		foreach (ContactPoint cp in c.contacts) {

			// World x and z are truncated and then divided by planeExpand; with planeExpand 2, a
			// contact at x 37.9 marks column 18.
			xyPixel[(int)cp.point.x / planeExpand, (int)cp.point.z / planeExpand] = 1;
		}
	}

	void OnGUI() {
		if (GUI.Button(new Rect(0, 0, 60, 30), "RESET")) {
			Application.LoadLevel(0);
		}
	}
}
