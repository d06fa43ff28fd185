// Part of the stand-in for the NGUI UI plugin: the widgets (UIWidget, UILabel, UISprite), their font and atlas
// and UISpriteAnimation. They keep the state the scripts set and read; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    private Color mColor = Color.white;
    private int mWidth = 100;
    private int mHeight = 100;
    private int mDepth;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set
        {
            Color c = mColor;
            c.a = value;
            mColor = c;
        }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>
    /// There is no texture or sprite data here to take a native size from, so the size stays as set.
    /// </summary>
    public void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    private string mText = "";
    private UIFont mFont;

    public string text
    {
        get { return mText; }
        set { mText = value; }
    }

    public UIFont font
    {
        get { return mFont; }
        set { mFont = value; }
    }
}

public class UISprite : UIWidget
{
    private string mSpriteName;
    private UIAtlas mAtlas;
    private float mFillAmount = 1f;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value; }
    }
}

public class UIFont : MonoBehaviour
{
}

public class UIAtlas : MonoBehaviour
{
}

/// <summary>
/// Plays the atlas frames whose names start with namePrefix. The atlas holds no frames here, so a play
/// (on enable or after Reset) has none to show and ends in its next Update.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
    private string mPrefix = "";
    private bool mActive = true;

    public string namePrefix
    {
        get { return mPrefix; }
        set { mPrefix = value; }
    }

    public bool isPlaying
    {
        get { return mActive; }
    }

    public void Reset()
    {
        mActive = true;
    }

    void Update()
    {
        mActive = false;
    }
}
