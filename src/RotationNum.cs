/*
 * Draws an integer as a row of digit sprites, ones digit first and each higher digit one HInterval
 * to the left. It can also roll the display up toward a larger value. Awake creates MaxLength
 * sprites and shows 0. SetNumDirectly writes every digit at once. SetNumRotationEff sets mDestNum,
 * mStepNum and mStepMask, and then Update calls UpdateNum each frame until the rolled value
 * matches the target above the mask digit. At that point it snaps to the target and calls
 * onFinished. Update only animates when MaxLength is above 1.
 */
using UnityEngine;

public class RotationNum : MonoBehaviour {

    public delegate void OnFinished();
    public int MaxLength;
    public bool DisplayHighZero;
    public UIAtlas NumAtlas;
    /// <summary>
    /// Picks both the sprite suffix and the digit spacing. It indexes HInterval, so it must be
    /// below that table's length. A 7 with NumSet 2 uses sprite "7_2".
    /// </summary>
    public int NumSet;

    public enum RNAlignment
    {
        Left,
        Center,
        Right
    }
    public RNAlignment align;
    readonly string[] numName = { "0_", "1_", "2_", "3_", "4_", "5_", "6_", "7_", "8_", "9_", "comma_" };
    static readonly float[] HInterval = { 33, 38, 109, 32, 32, 23, 21 };
    static readonly float[] VInterval = { 38, 40, 139, 40, 40, 28, 23 };

    GameObject[] DisplayNum;
    bool bDisplay;
    bool bDisplayEff;
	int mDestNum;
	int mStepNum;
	int mStepMask;

	Transform mTrans;

    public OnFinished onFinished;

	void Awake () {
		mTrans = transform;
        if (MaxLength > 1)
        {
            bDisplay = true;
        }

        DisplayNum = new GameObject[MaxLength];
        for (int i = 0; i < MaxLength; ++ i)
        {
            DisplayNum[i] = CreateDisplayNum(0);
        }

		mDestNum = 0;
		mStepNum = 0;
		SetNumDirectly(0);
    }

    void OnApplicationQuit()
    {
        for (int i = 0; i < MaxLength; ++i)
		{
            DestroyObject(DisplayNum[i]);
		}
    }
    void Update() 
	{
		if (bDisplay && bDisplayEff )
		{
			// The roll ends once both values agree above the mask digit, and the lower digits are
			// then snapped to the target. Rolling 120 to 185 with mask 10 steps through 130, 140
			// and so on to 180, where 180/10 equals 185/10.
			if (mDestNum/mStepMask == mStepNum/mStepMask)
			{
				SetNumDirectly(mDestNum);
                if (onFinished != null)
                {
                    onFinished();
                }
			}
			else
			{
				float posx = GetStartPosX(mStepNum);
                mStepNum = UpdateNum(mStepNum, 0, mStepMask, posx);
			}
		}
	}

    GameObject CreateDisplayNum(int index)
    {
        GameObject tempGO = new GameObject("DisplayNum");
		tempGO.transform.parent = mTrans;
		tempGO.transform.localPosition = Vector3.zero;
		tempGO.transform.localScale = Vector3.one;
        tempGO.layer = LayerMask.NameToLayer("UI");
        UISprite us = tempGO.AddComponent<UISprite>();
        us.atlas = NumAtlas;
        us.spriteName = numName[index] + NumSet;
        us.MakePixelPerfect();
        us.depth = 100;
        return tempGO;
    }

    public void SetNumDirectly(int num)
    {
		mDestNum = num;
		bDisplayEff = false;
        bool show = true;
        // With MaxLength 5 and DisplayHighZero off, 42 shows "2" at index 0 and "4" at index 1 and
        // hides the other three sprites. The value 0 still shows a single "0", because hiding only
        // starts after a digit is written.
        float posx = GetStartPosX(num);

        for (int i = 0; i < MaxLength; ++i)
        {
            int digit = num % 10;
            num = num / 10;

            float newPosX = SetDisplayNumAndTransform(i, digit, posx, show);

            if (num == 0 && !DisplayHighZero)
            {
                show = false;
            }
            posx = newPosX;
        }
    }

    /// <summary>
    /// Returns false, and changes no digits, when num already equals the shown value. A lower num
    /// returns false too and is shown by the next Update, not rolled to. Otherwise Update starts
    /// rolling up toward num.
    /// </summary>
    public bool SetNumRotationEff(int num)
    {
        // The roll always starts from the last set value, even if a previous roll was still
        // mid-way. In the equal and lower cases, the next Update still shows num and calls
        // onFinished.
        bDisplayEff = true;
        mStepMask = 1;
        mStepNum = mDestNum;

		if (num == mDestNum)
			return false;

        mDestNum = num;
		if (num < mStepNum)
		{
			mStepNum = num;
			return false;
		}
		// The mask is 10 to the power of (digits in the difference minus one), with the digit
		// count capped at MaxLength. A difference of 65 has two digits, so the mask is 10 and the
		// tens digit rolls.
		int diff = mDestNum - mStepNum;
		int diffDigits = 0;
		for (int i = 0; i < MaxLength; ++i)
		{
			if (diff > 0)
			{
				diffDigits++;
			}
			diff = diff / 10;
		}

		for (int i = 0; i < diffDigits - 1; ++ i)
		{
			mStepMask = mStepMask * 10;
		}

        return true;
    }

    float SetDisplayNumAndTransform(int index, int num, float posx, bool bShow)
    {
        var sprite = DisplayNum[index].GetComponent<UISprite>();
        sprite.spriteName = numName[num] + NumSet;
        sprite.MakePixelPerfect();

        Vector3 pos = Vector3.zero;
        pos.x = posx;

        DisplayNum[index].transform.localPosition = pos;
        DisplayNum[index].SetActive(bShow);

        posx -= HInterval[NumSet];
        return posx;
    }

    /// <summary>
    /// 到末级需要的数生成另外的一个随机数
    /// </summary>
    int UpdateNum(int dest, int lv, int mask, float posx)
    {
        // Recurses once per digit, with lv as the sprite index. When mask > 1 the place shows a
        // random digit from 0 to 8. When mask == 1 the place is increased by one with carry. When
        // mask == 0 the place shows dest's digit unchanged. For example, 120 with mask 10 returns
        // 130 while the ones sprite flickers; recursion goes on while the mask digit is still
        // ahead, so 5 with mask 10 becomes 15.
        int num = dest % 10;
        int next = dest / 10;

        if (mask > 1)
        {
            int rand = Random.Range(0, 9);
            posx = SetDisplayNumAndTransform(lv, rand, posx, true);
        }
        else if (mask == 1)
        {
            num += 1;
            if (num == 10)
            {
                num = 0;
                next += 1;
            }
            posx = SetDisplayNumAndTransform(lv, num, posx, true);
        }
        else
        {
            posx = SetDisplayNumAndTransform(lv, num, posx, true);
        }

        if (next > 0 || mask > 1)
		{
            next = UpdateNum(next, lv + 1, mask/10, posx);
		}

		return num + next*10;
    }

    float GetStartPosX(int num)
    {
        float newPosX = 0;
        if (DisplayHighZero)
        {
            if (align == RNAlignment.Left)
            {
                newPosX = HInterval[NumSet] * MaxLength - HInterval[NumSet] / 2;
            }
            else if (align == RNAlignment.Center)
            {
                newPosX = HInterval[NumSet] * MaxLength / 2 - HInterval[NumSet] / 2;
            }
            else
            {
                newPosX = 0 - HInterval[NumSet] / 2;
            }
        }
        else
        {
            int pre = num;
            int len = 0;
            for (int i = 0; i < MaxLength; ++i)
            {
                if (pre == 0 && len == 0)
                {
                    len = 1;
                    break;
                }

                if (pre > 0)
                {
                    len++;
                }
                pre = pre / 10;
            }            
            if (align == RNAlignment.Left)
            {
                newPosX = HInterval[NumSet] * len - HInterval[NumSet] / 2;
            }
            else if (align == RNAlignment.Center)
            {
                newPosX = HInterval[NumSet] * len / 2 - HInterval[NumSet] / 2;
            }
            else
            {
                newPosX = 0 - HInterval[NumSet] / 2;
            }
        }
        return newPosX;
    }
}
