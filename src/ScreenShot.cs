/*
 * Captures images either of the whole screen, into a texture or a file, or of one camera rendered
 * into a square texture.
 */
using UnityEngine;

public class ScreenShot 
{
    public void Capture(string filename) { Application.CaptureScreenshot(filename); }

    ///OnPostRenderで呼ばれる必要がある
    public Texture2D Capture() 
    {
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
        texture.Apply();
        return texture;
    }

    /// <summary>
    /// The default size is 512 pixels square.
    /// </summary>
    public Texture2D Capture(Camera camera) { return Capture( camera, 512 ); }

    public Texture2D Capture(Camera camera, int resolution)
    {
        // A temporary square target; the camera renders into it once, and it is destroyed after
        // the pixels are read.
        RenderTexture currentRenderTexture = new RenderTexture(resolution, resolution, 24);
        camera.targetTexture = currentRenderTexture;

        Texture2D texture = new Texture2D( resolution, resolution, TextureFormat.ARGB32, false);
        camera.Render();
        RenderTexture.active = currentRenderTexture;

        texture.ReadPixels(new Rect( 0,0, resolution, resolution ), 0, 0 );
        // Both targets are reset so the camera and later ReadPixels calls use the screen again.
        camera.targetTexture = null;
        RenderTexture.active = null;
        
        Object.Destroy(currentRenderTexture);

        return texture;
    }
}
