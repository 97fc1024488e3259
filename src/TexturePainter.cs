using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Paints a decal onto a copy of a sprite's texture where the touch lands, weighted by a mask,
/// keeping up to 10 undo and 10 redo snapshots.
/// </summary>
public class TexturePainter : MonoBehaviour
{
    [SerializeField]
    private PaintableSprite paintableSprite;

    [SerializeField]
    private Texture2D decal;

    public float intensity;
    public Color color;

    public bool constant = true;
    public float frequency = .05f;

    public ItemSelectionMenu.SelectionItem[] decals;

    [System.NonSerialized]
    public bool paintEnabled = true;

    private Sprite sprite;
    private Texture2D texture;

    private Color32[] texturePixels;
    private Color32[] decalPixels;
    private float[] maskPixels;

    private int decalWidth;
    private int decalHeight;

    private float lastPaintTime;

    private List<Color32[]> undoCollection;
    private List<Color32[]> redoCollection;

    private bool painting;

    private void Start()
    {
        if(paintableSprite != null) {
            SetPaintableSprite(paintableSprite);
        }

        if(decal != null) {
            SetDecal(decal);
        }
    }

    private void Update()
    {
        // Limits painting to one stamp per frequency seconds.
        if(lastPaintTime < frequency) {
            lastPaintTime += Time.deltaTime;
            return;
        }

        if(!paintEnabled || texture == null)
            return;

        Vector2 position = Vector2.zero;
        if(Input.touchCount > 0) {
            Touch touch = Input.GetTouch(0);
            position = Camera.main.ScreenToWorldPoint(touch.position);
        }

        // A zero point stands for no touch and ends the current stroke; a touch that maps exactly
        // to the world origin is treated the same way.
        if(position == Vector2.zero) {
            painting = false;
            return;
        }

        // In non-constant mode only the first stamp of each stroke is drawn.
        if(!constant && painting)
            return;

        position = paintableSprite.transform.InverseTransformPoint(position);

        // Converts local units to 0..1 texture coordinates, with the origin at the sprite centre;
        // this assumes a centred pivot.
        position.x /= texture.width / sprite.pixelsPerUnit;
        position.y /= texture.height / sprite.pixelsPerUnit;

        position += Vector2.one / 2;

        PaintDecal(position);

        lastPaintTime = 0f;
    }

    public void SetDecal(Texture2D newDecal)
    {
        decal = newDecal;

        // Reads pixels at the paintable sprite's mip level, where each level halves width and
        // height.
        int mip = paintableSprite != null ? paintableSprite.decalsMipToUse : 0;

        decalPixels = decal.GetPixels32(mip);
        decalWidth = Mathf.Max(1, decal.width >> mip);
        decalHeight = Mathf.Max(1, decal.height >> mip);

        Debug.Log(decalPixels.Length + " : " + decal.mipmapCount);
    }

    public void SetPaintableSprite(PaintableSprite newSprite)
    {
        // Changing sprite drops any history, since the snapshots belong to the old texture.
        if(undoCollection == null) {
            undoCollection = new List<Color32[]>();
        }
        else {
            undoCollection.Clear();
        }

        if(redoCollection == null) {
            redoCollection = new List<Color32[]>();
        }
        else {
            redoCollection.Clear();
        }

        paintableSprite = newSprite;

        // Sprites that are not instanced get their own texture copy, so painting never changes the
        // shared asset.
        if(paintableSprite.instanced) {
            sprite = paintableSprite.spriteRenderer.sprite;
            texture = sprite.texture;
        }
        else {
            texture = Instantiate(paintableSprite.spriteRenderer.sprite.texture);
            paintableSprite.SetTexture(texture);
            sprite = paintableSprite.spriteRenderer.sprite;
        }

        texturePixels = texture.GetPixels32();
        Color32[] maskColors = paintableSprite.mask.GetPixels32();

        // Mask weight is the average brightness in 0..1; white (255,255,255) gives 765/765 = 1.
        maskPixels = new float[maskColors.Length];
        for(int i = 0; i < maskColors.Length; i++) {
            maskPixels[i] = (maskColors[i].r + maskColors[i].g + maskColors[i].b) / 765f;
        }

        // Reloads the decal so the mip level of the new sprite is used.
        if(decal != null) {
            SetDecal(decal);
        }
    }

    public void Undo()
    {
        if(undoCollection.Count == 0)
            return;

        // The current state goes to redo before the undo snapshot replaces it.
        SaveRedoPixels();

        int last = undoCollection.Count - 1;
        texturePixels = undoCollection[last];
        texture.SetPixels32(texturePixels);
        texture.Apply();

        undoCollection.RemoveAt(last);
    }

    public void Redo()
    {
        if(redoCollection.Count == 0)
            return;

        SaveUndoPixels();

        int last = redoCollection.Count - 1;
        texturePixels = redoCollection[last];
        texture.SetPixels32(texturePixels);
        texture.Apply();

        redoCollection.RemoveAt(last);
    }

    public void PaintDecal(Vector2 position)
    {
        // Converts the 0..1 position into the texel at the centre of the stamp.
        int centerX = (int)(position.x * texture.width);
        int centerY = (int)(position.y * texture.height);

        // define o ínicio da textura que será modificada e a posição na textura do decal
        int startX = 0;
        int startY = 0;
        int startDX = 0;
        int startDY = 0;
        // largura e alturas das texturas que serão modificadas
        int sizeX = 0;
        int sizeY = 0;

        // define o espaço no centro da textura principal que será usada na pintura
        // é divido por 2 e feito ceil, assim ele é sempre maior, para que sempre cubra as bordas
        int decalDX = Mathf.CeilToInt(decalWidth / 2f);
        int decalDY = Mathf.CeilToInt(decalHeight / 2f);

        // Aqui determina o valor do começo em X da textura do decal para pintar a textura,
        // além disso determina o valor do começo em X da textura do decal e o tamanho em X que será usado

        // final do centro da pintura ficaria a mais de um decal de distância do começo da textura
        int centerXxdecalDX = centerX - decalDX;
        if(centerXxdecalDX < -decalWidth) {
            return;
        }
        // o centro da pintura ficaria no x negativo
        else if(centerXxdecalDX < 0) {
            startX = 0;
            startDX = -centerXxdecalDX;
            sizeX = Mathf.Min(texture.width, decalWidth + centerXxdecalDX);
        }
        // começo da pintura no X da textura
        else {
            // começo do centro da pintura + espaço do centro gerado pela textura do decal
            centerXxdecalDX = centerX + decalDX;
            // começo do centro da pintura + espaço do centro gerado pela textura do decal
            // é maior que a largura da textura principal e do decal, então a textura do decal não toca a textura principal 
            if(centerXxdecalDX >= texture.width + decalWidth) {
                return;
            }
            // textura do decal começa na textura principal, mas termina fora dela
            else if(centerXxdecalDX > texture.width) {
                sizeX = decalWidth - (centerXxdecalDX - texture.width);
                startX = texture.width - sizeX;
                startDX = 0;
            }
            // textura do decal está por completo dentro da textura principal
            else {
                startX = centerX - decalDX;
                startDX = 0;
                sizeX = decalWidth;
            }
        }

        // A mesma coisa que os códigos de cima, mas em Y

        int centerYxdecalDY = centerY - decalDY;
        if(centerYxdecalDY < -decalHeight) {
            return;
        }
        else if(centerYxdecalDY < 0) {
            startY = 0;
            startDY = -centerYxdecalDY;
            sizeY = Mathf.Min(texture.height, decalHeight + centerYxdecalDY);
        }
        else {
            centerYxdecalDY = centerY + decalDY;
            if(centerYxdecalDY >= texture.height + decalHeight) {
                return;
            }
            else if(centerYxdecalDY > texture.height) {
                sizeY = decalHeight - (centerYxdecalDY - texture.height);
                startY = texture.height - sizeY;
                startDY = 0;
            }
            else {
                startY = centerY - decalDY;
                startDY = 0;
                sizeY = decalHeight;
            }
        }

        // Aqui é salvo o undo caso ainda não tenha ocorrido a pintura
        if(!painting) {
            SaveUndoPixels();
            redoCollection.Clear();
            painting = true;
        }

        // Aqui pega os pixels da textura onde será aplicado o decal
        Color32[] sampleColors = GetPixels(ref texturePixels, texture.width, startX, startY, sizeX, sizeY);
        // Aqui pega os pixels da textura do decal com o tamanho definido
        Color32[] posteriorColors = GetPixels(ref decalPixels, decalWidth, startDX, startDY, sizeX, sizeY);
        // Aqui pega os pixels da máscara de onde pintar
        float[] maskColors = GetMaskPixels(startX, startY, sizeX, sizeY);

        // Aqui é feita a pintura no terreno
        for(int i = 0; i < sampleColors.Length; i++) {
            byte oldHolderA = sampleColors[i].a;
            byte posteriorA = posteriorColors[i].a;
            float maskPixel = maskColors[i];

            // Skips pixels that are transparent in the decal or texture, or outside the mask.
            if(posteriorA == 0 || oldHolderA == 0 || maskPixel == 0f)
                continue;

            // Decal alpha times intensity is the blend amount; alpha 128 with intensity 1 gives
            // about 0.5.
            float time = (posteriorA / 255f) * intensity;
            sampleColors[i] = LerpColor32(sampleColors[i], color, maskPixel, time);
        }

        // Joga as pixels modificados na textura priincipal
        SetTexturePixels(startX, startY, sizeX, sizeY, sampleColors);

        // Aplica os pixels na textura e no sprite
        texture.SetPixels32(startX, startY, sizeX, sizeY, sampleColors);
        texture.Apply();
    }

    /// <summary>
    /// Faz um lerp de uma cor para a outra, tendo a máscara como parâmetro. Tudo dentro do espaço Byte
    /// (bem mais rapido por que elimina muitas operações de float)
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="maskPixel"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    private Color32 LerpColor32(Color32 from, Color32 to, float maskPixel, float time)
    {
        // The target colour is scaled by the mask, so a half-bright mask blends toward half the
        // colour; the byte cast truncates.
        from.r = (byte)Mathf.Lerp(from.r, to.r * maskPixel, time);
        from.g = (byte)Mathf.Lerp(from.g, to.g * maskPixel, time);
        from.b = (byte)Mathf.Lerp(from.b, to.b * maskPixel, time);

        return from;
    }

    /// <summary>
    /// Retorna as pixels de uma textura a partir de uma posição
    /// </summary>
    /// <param name="imagePixels">Pixels de uma textura</param>
    /// <param name="imageWidth"> Largura da textura</param>
    /// <param name="x">Posição em X para começar a pegar os pixels</param>
    /// <param name="y">Posição em Y para começar a pegar os pixels</param>
    /// <param name="width"> Tamanho em X da textura que vai ser retornada </param>
    /// <param name="height"> Tamanha em Y da textura que vai ser retornada</param>
    /// <returns></returns>
    private Color32[] GetPixels(ref Color32[] imagePixels, int imageWidth, int x, int y, int width, int height)
    {
        Color32[] blockPixels = new Color32[width * height];

        int baseHeightPosition = y * imageWidth + x;

        for(int i = 0; i < height; i++) {
            System.Array.Copy(imagePixels, baseHeightPosition + i * imageWidth, blockPixels, i * width, width);
        }

        return blockPixels;
    }

    /// <summary>
    /// Retorna os pixels da máscara da pintura (na posição e tamanho definidos)
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    private float[] GetMaskPixels(int x, int y, int width, int height)
    {
        float[] blockPixels = new float[width * height];
        int imageWidth = texture.width;

        int baseHeightPosition = y * imageWidth + x;

        for(int i = 0; i < height; i++) {
            System.Array.Copy(maskPixels, baseHeightPosition + i * imageWidth, blockPixels, i * width, width);
        }

        return blockPixels;
    }

    /// <summary>
    /// Joga os pixels de uma textura dentro da textura principal em uma determinada posição
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <param name="blockPixels"></param>
    private void SetTexturePixels(int x, int y, int width, int height, Color32[] blockPixels)
    {
        int imageWidth = texture.width;

        int baseHeightPosition = y * imageWidth + x;

        for(int i = 0; i < height; i++) {
            System.Array.Copy(blockPixels, i * width, texturePixels, baseHeightPosition + i * imageWidth, width);
        }
    }

    /// <summary>
    /// Salva as pixels da textura principal para o undo
    /// </summary>
    private void SaveUndoPixels()
    {
        SaveUndoPixels((Color32[])texturePixels.Clone());
    }

    /// <summary>
    /// Salva uma textura de pixels para o undo
    /// </summary>
    /// <param name="pixels"></param>
    private void SaveUndoPixels(Color32[] pixels)
    {
        // History is capped at 10; the oldest snapshot is dropped first.
        if(undoCollection.Count >= 10) {
            undoCollection.RemoveAt(0);
        }

        undoCollection.Add(pixels);
    }

    /// <summary>
    /// Salva a pixels da texture principal para o redo
    /// </summary>
    private void SaveRedoPixels()
    {
        SaveRedoPixels((Color32[])texturePixels.Clone());
    }

    /// <summary>
    /// Salva uma textura de pixels para o redo
    /// </summary>
    /// <param name="pixels"></param>
    private void SaveRedoPixels(Color32[] pixels)
    {
        if(redoCollection.Count >= 10) {
            redoCollection.RemoveAt(0);
        }

        redoCollection.Add(pixels);
    }

    /// <summary>
    /// Cria um sprite a partir da textura principal
    /// </summary>
    private void LoadTextureToSprite()
    {
        paintableSprite.spriteRenderer.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.one / 2, paintableSprite.spriteRenderer.sprite.pixelsPerUnit);
    }
}
