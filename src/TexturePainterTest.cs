using UnityEngine;

/// <summary>
/// Stamps stampTexture onto a 512x512 render texture at posX, posY every frame, on top of the
/// blitted base texture.
/// </summary>
public class TexturePainterTest : MonoBehaviour
{
    public Texture2D texture;


    private RenderTexture rt;
    public Texture2D stampTexture;
    private Renderer renderer;
    public Material stampMaterial;

    public float posX = 256;
    public float posY = 256;

    // Use this for initialization
    private void Start()
    {
        renderer = GetComponent<Renderer>();
        rt = new RenderTexture(512, 512, 32);
        renderer.material.SetTexture("_MainTex", rt);

        Graphics.Blit(texture, rt);
    }
    void Update()
    {
        // DrawTexture draws into the active render target through the current matrix, so rt must
        // be active with a pixel matrix loaded around the call, and both reset afterwards.
        RenderTexture.active = rt;
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, rt.width, rt.height, 0);

        Graphics.DrawTexture(new Rect(posX - stampTexture.width / 2, posY - stampTexture.height / 2,
            stampTexture.width, stampTexture.height),
            stampTexture, stampMaterial);

        GL.PopMatrix();
        RenderTexture.active = null;
    }

    private void OnDestroy()
    {
        Destroy(rt);
    }
}
