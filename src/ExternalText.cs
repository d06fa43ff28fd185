/*
 * Holds one table of localized strings read from an XML file whose root element stringindex has
 * one child per entry, each with an index attribute and optional japanese, english and chinese
 * attributes. LoadStringIndex replaces the table and sets the current language. Lookups then go
 * either by key with an explicit language code, or by row position using that current language. A
 * copy in the persistent data folder is preferred over the packaged asset of the same name.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System;
using System.Collections.Generic;

/// <summary>
/// One row of the table; a language field stays null when its attribute is absent.
/// </summary>
struct StringIndex
{
    public string mIndex;
    public string mEnglish;
    public string mChinese;
    public string mJapanese;
    /// <summary>
    /// Language codes other than the three defined ones change nothing.
    /// </summary>
    public void SetValue(string str, int lang)
    {
        switch (lang)
        {
            case ResDefine.Language_Japanese:
                mJapanese = str;
                break;
            case ResDefine.Language_Chinese:
                mChinese = str;
                break;
            case ResDefine.Language_English:
                mEnglish = str;
                break;
        }
    }
}

public class ExternalText
{
    private List<StringIndex> mStringIndex;
    private int mCurrentLanguage;


    public ExternalText()
    {
        mStringIndex = new List<StringIndex>();
    }
    public void DestroyText()
    {
        mStringIndex.Clear();
        mStringIndex = null;
    }

	public void LoadStringIndex(string filename, int language)
    {
        mStringIndex.Clear();
        mCurrentLanguage = language;

        string filePath = ResDefine.ResDownloadedPath + filename;
        XmlDocument doc = new XmlDocument();
        // Stops XmlDocument from fetching external DTDs or entities while loading.
        doc.XmlResolver = null;
        if (File.Exists(filePath))
        {
            doc.Load(filePath);
        }
        else
        {
            //加载的文件.
            filePath = ResDefine.BinaryResPath + filename;
            //加载二进制文件
            byte[] bytes = Utils.GetFileFromApkAsset(filename);
            MemoryStream stream = new MemoryStream(bytes);
            doc.Load(stream);
            stream.Dispose();
            bytes = null;
        }

        // Rows are added in file order, so the i-th child element becomes the position later
        // accepted by GetStringByArrayIndex.
        XmlNodeList nodeArray= doc.SelectSingleNode("stringindex").ChildNodes;
        for (int i = 0; i < nodeArray.Count; ++i)
        {
            StringIndex si = new StringIndex();
            // Every child must carry an index attribute, since its Value is read without a check.
            si.mIndex = nodeArray[i].Attributes["index"].Value;
            if(nodeArray[i].Attributes["japanese"]!= null)
                si.mJapanese = nodeArray[i].Attributes["japanese"].Value;
            if(nodeArray[i].Attributes["english"]!= null)
                si.mEnglish = nodeArray[i].Attributes["english"].Value;
            if (nodeArray[i].Attributes["chinese"] != null)
                si.mChinese = nodeArray[i].Attributes["chinese"].Value;

            mStringIndex.Add(si);
        }

    }
    /// <summary>
    /// Returns the first row whose key matches. If no key matches, or the language code is unknown,
    /// the key itself comes back: SearchString("title", 5) yields "title".
    /// </summary>
    public string SearchString(string index, int lan)
    {
        for (int i = 0; i < mStringIndex.Count; i++)
        {
            if (mStringIndex[i].mIndex == index)
            {
                switch (lan)
                {
                    case ResDefine.Language_Chinese:
                        return mStringIndex[i].mChinese;
                    case ResDefine.Language_English:
                        return mStringIndex[i].mEnglish;
                    case ResDefine.Language_Japanese:
                        return mStringIndex[i].mJapanese;
                }
            }
        }
        return index;
    }
    /// <summary>
    /// Only the first matching row is changed; an unknown key is ignored rather than added.
    /// </summary>
    public void SetString(string index, string str, int lan)
    {
        for (int i = 0; i < mStringIndex.Count; i++)
        {

            if (mStringIndex[i].mIndex == index)
            {
                // StringIndex is a struct, so the list indexer returns a copy; writing it back is
                // what keeps the change.
                StringIndex si = mStringIndex[i];
                si.SetValue(str, lan);
                mStringIndex[i] = si;
                break;
            }
        }
    }


    //数组输入速度更快.
    public string GetStringByArrayIndex(int index)
    {
        // A position past the end, or an unknown current language, gives an empty string; a known
        // language whose attribute was missing gives null.
        string rStr = string.Empty;
        if (index < mStringIndex.Count)
        {
            switch (mCurrentLanguage)
            {
                case ResDefine.Language_Japanese:
                    rStr = mStringIndex[index].mJapanese;
                    break;
                case ResDefine.Language_English:
                    rStr = mStringIndex[index].mEnglish;
                    break;
                case ResDefine.Language_Chinese:
                    rStr = mStringIndex[index].mChinese;
                    break;
                default:
                    rStr = string.Empty;
                    break;
            }
        }
        return rStr;
    }

    public void SetCurrentLanguage(int language)
    {
        mCurrentLanguage = language;
    }
    public int GetCurrentLanguage()
    {
        return mCurrentLanguage;
    }
}
