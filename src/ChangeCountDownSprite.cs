/*
 * Swaps this object's UISprite to one of three named countdown images chosen by index, which must
 * be 0, 1 or 2.
 */
using UnityEngine;

public class ChangeCountDownSprite : MonoBehaviour {

    private UISprite mSprite;
    private ActiveAnimation aa;

    static string[] CountDownSpriteName = new string[]{ "countdown_1", "countdown_2", "countdown_3" };

	// Use this for initialization
	void Start () {
        mSprite = GetComponent<UISprite>();
	}

    public void ChangeSprite(int index)
    {
        mSprite.spriteName = CountDownSpriteName[index];
    }
}
