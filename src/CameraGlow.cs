/*
 * Renders this camera into a texture 512 pixels high that matches the screen's aspect, and hands
 * that texture to ShaderSetManager.setGlowTex.
 */
using UnityEngine;

public class CameraGlow : MonoBehaviour {
    int width {
        get {
            return Screen.width * height / Screen.height;
        }
    }
    const int height = 512;

	void Start () {
		Camera camera = GetComponent<Camera>();
        camera.targetTexture = new RenderTexture(width, height, 24);

		ShaderSetManager.setGlowTex(camera.targetTexture);
    }
}
