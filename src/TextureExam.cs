/*
 * A viewer that steps through the children of ExamParent, each holding an Image or a
 * SpriteRenderer, and rescales the current sprite to compare how its edges look. Start, Next and
 * Previous show one child at a time and record its sprite, its texture and, for a SpriteRenderer,
 * its scale as the origin. Scale copies the sprite's pixels out of that texture, pads and
 * resamples them by the entered factor, and assigns the result. On a SpriteRenderer the transform
 * is divided by the factor so the world size stays about the same. The camera buttons set the
 * orthographic size or step the camera by 0.25 units, and Record appends the settings to a file.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class TextureExam : MonoBehaviour
{
    public int CurIndex = 0;
    public Image CurImage;
    public SpriteRenderer CurSR;

    public InputField InputField;

    public InputField InputFieldPadding;

    public Camera Camera;

    public Transform ExamParent;

    public Sprite OriginSprite;
    public Texture2D OriginTexture;
    public Vector3 OriginSize;
    // Use this for initialization
    void Start () {

        // Child 0 is treated as current, which matches CurIndex starting at 0.
        CurImage = ExamParent.GetChild(0).GetComponent<Image>();
        CurSR = ExamParent.GetChild(0).GetComponent<SpriteRenderer>();

        if(CurImage != null)
        {
            OriginSprite = CurImage.sprite;
            // The whole texture behind the sprite is kept; Scale cuts the sprite's rect back out
            // of it.
            OriginTexture = CurImage.sprite.texture;
            CurImage.SetActive(true);
        }

        if(CurSR != null)
        {
            OriginSize = CurSR.transform.localScale;
            OriginSprite = CurSR.sprite;
            OriginTexture = CurSR.sprite.texture;
            CurSR.SetActive(true);
        }
    }

    public void SetReadable()
    {
    }

    public void ZoomIn()
    {
        Camera.orthographicSize = 1.5f;
    }

    public void ZoomIn2()
    {
        Camera.orthographicSize = 3.5f;
    }

    public void ZoomOut()
    {
        Camera.orthographicSize = 5f;
    }

    public void MoveUp()
    {
        Camera.transform.position += new Vector3(0,0.25f,0);
    }

    public void MoveDown()
    {
        Camera.transform.position += new Vector3(0, -0.25f, 0);
    }

    public void MoveLeft()
    {
        Camera.transform.position += new Vector3(-0.25f, 0, 0);
    }

    public void MoveRight()
    {
        Camera.transform.position += new Vector3(0.25f, 0, 0);
    }

    public void MoveToCenter()
    {
        Camera.transform.position = new Vector3(0, 0, -30);
    }

    public void Next()
    {
        // At the last child nothing happens; Previous likewise stops at child 0.
        if (CurIndex < ExamParent.childCount - 1)
        {
            if (CurImage != null)
            {
                CurImage.SetActive(false);
            }

            if (CurSR != null)
            {
                CurSR.SetActive(false);
            }

            ++CurIndex;

            CurImage = ExamParent.GetChild(CurIndex).GetComponent<Image>();
            CurSR = ExamParent.GetChild(CurIndex).GetComponent<SpriteRenderer>();

            if (CurImage != null)
            {
                OriginSprite = CurImage.sprite;
                OriginTexture = CurImage.sprite.texture;
                CurImage.SetActive(true);
            }

            if (CurSR != null)
            {
                OriginSize = CurSR.transform.localScale;
                OriginSprite = CurSR.sprite;
                OriginTexture = CurSR.sprite.texture;
                CurSR.SetActive(true);
            }
        }
    }

    public void Previous()
    {
        if (CurIndex > 0)
        {

            if (CurImage != null)
            {
                CurImage.SetActive(false);
            }

            if (CurSR != null)
            {
                CurSR.SetActive(false);
            }

            --CurIndex;

            CurImage = ExamParent.GetChild(CurIndex).GetComponent<Image>();
            CurSR = ExamParent.GetChild(CurIndex).GetComponent<SpriteRenderer>();

            if (CurImage != null)
            {
                OriginSprite = CurImage.sprite;
                OriginTexture = CurImage.sprite.texture;
                CurImage.SetActive(true);
            }

            if (CurSR != null)
            {
                OriginSize = CurSR.transform.localScale;
                OriginSprite = CurSR.sprite;
                OriginTexture = CurSR.sprite.texture;
                CurSR.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 放大Image可以缩小图片的边缘锯齿
    /// </summary>
    public void Scale()
    {

        // float.Parse and int.Parse throw on empty or non-numeric text, which ends Scale before
        // anything changes.
        float factor = float.Parse(InputField.text);

        int padding = int.Parse(InputFieldPadding.text);

        // Scaling always starts from the sprite's own rect in OriginTexture, not from the last
        // result, so repeated presses do not stack.
        Rect spriteRect = OriginSprite.rect;
        Texture2D spriteTexture = new Texture2D((int)spriteRect.width, (int)spriteRect.height);
        // GetPixels needs a readable texture, and only the sprite's rect is copied out of it.
        spriteTexture.SetPixels(OriginTexture.GetPixels((int)spriteRect.x, (int)spriteRect.y, (int)spriteRect.width, (int)spriteRect.height));

        Texture2D texture = ScaleTextureCore(padding, factor, spriteTexture);

        texture.Apply();

        // Converts the pivot from pixels into the 0-to-1 fraction that Sprite.Create expects; for
        // example, a pivot of (32, 16) in a 64x64 rect becomes (0.5, 0.25).
        Vector2 pivot = new Vector2(OriginSprite.pivot.x / OriginSprite.rect.width, OriginSprite.pivot.y / OriginSprite.rect.height);

        // Keeping the original pixelsPerUnit makes a factor-2 texture twice as large in world
        // units until the scale below halves it.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height),pivot, OriginSprite.pixelsPerUnit, 1, SpriteMeshType.Tight, OriginSprite.border);

        if (CurSR != null)
        {
            CurSR.sprite = sprite;
            CurSR.transform.localScale = OriginSize / factor;
        }
        
        if (CurImage != null)
        {
            CurImage.sprite = sprite;
        }
    }

    public void Record()
    {
        // Each call appends one line holding the sprite name, the factor text and the padding
        // text, separated by spaces.
        StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/TextureExam.txt", true);

        sw.WriteLine(OriginSprite.name + " " + InputField.text + " " + InputFieldPadding.text);

        sw.Close();
    }

    protected Texture2D ScaleTextureCore(int padding, float factor, Texture2D sourceTexture)
    {
        // A factor within 0.0005 of 1 only copies the pixels, and no padding is added.
        if (ExtensionEqua.Equal(factor, 1, 0.0005f))
        {
            Texture2D texture = new Texture2D(sourceTexture.width, sourceTexture.height);
            texture.SetPixels(sourceTexture.GetPixels());
            return texture;
        }
        else
        {
            Texture2D paddingTexture = AddPaddingToTexture(padding, sourceTexture);

            int width = paddingTexture.width;
            int height = paddingTexture.height;
            // Sizes are truncated. Example: a 100x50 texture with padding 2 becomes 104x54, and at
            // factor 1.5 it is resampled to 156x81.
            int newWidth = (int)(width * factor);
            int newHeight = (int)(height * factor);

            Texture2D texture = new Texture2D(newWidth, newHeight);
            Color[] colors = new Color[newWidth * newHeight];
            for (int y = 0; y < newHeight; y++)
            {
                for (int x = 0; x < newWidth; x++)
                {
                    // Samples at pixel centres in UV space: x maps to (x + 0.5) / newWidth, so for
                    // newWidth 4 the samples fall at 0.125, 0.375, 0.625 and 0.875.
                    colors[y * newWidth + x] = paddingTexture.GetPixelBilinear((1.0f / newWidth * x) + (0.5f / newWidth), (1.0f / newHeight * y) + (0.5f / newHeight));
                }
            }
            texture.SetPixels(colors);
            return texture;
        }
    }

    protected Texture2D AddPaddingToTexture(int padding, Texture2D texture)
    {
        // Zero padding returns the same texture object rather than a copy.
        if (padding == 0)
        {
            return texture;
        }

        int width = texture.width;
        int height = texture.height;
        int newWidth = width + padding * 2;
        int newHeight = height + padding * 2;

        Texture2D paddingTexture = new Texture2D(newWidth, newHeight);

        // Entries that are never written keep the default Color, which has all components zero, so
        // the border is transparent black.
        Color[] paddingColors = new Color[newWidth * newHeight];

        Color[] colors = texture.GetPixels();

        for(int y = 0; y < height; y++)
        {
            for(int x = 0; x < width; x++)
            {
                // Each source pixel shifts by padding on both axes. With padding 2 and width 4,
                // newWidth is 8, so source pixel (0,0) lands at index 2*8+2 = 18.
                paddingColors[(y + padding) * newWidth + (x + padding)] = colors[y * width + x];
            }
        }

        paddingTexture.SetPixels(paddingColors);

        return paddingTexture;
    }
}
