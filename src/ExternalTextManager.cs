/*
 * A lazily created singleton that owns a list of ExternalText tables, one per file name in
 * allTextSetName. Each table is addressed by a set ID equal to its position in that list.
 * LoadAllTextSet must run before any lookup. Each call to it appends new tables, so set IDs keep
 * pointing at the first ones loaded.
 */
using System.Collections.Generic;

public class ExternalTextManager 
{
    static ExternalTextManager _manager = null;
	private List<ExternalText> allTextSet;
	private List<string> allTextSetName;
    public ExternalTextManager()
    {
        // Any constructed instance becomes the shared one, replacing an earlier instance.
        _manager = this;
		
        allTextSet = new List<ExternalText>();
		allTextSetName = new List<string>();
		allTextSetName.Add("TextIndex.xml");
    }
    public static ExternalTextManager Instance
    {
        get
        {
            if (_manager == null)
            {
                new ExternalTextManager();
            }
            return _manager;
        }
    }
    // 读取文本表格. 因为已经加载一边，将不再加载
    public void LoadAllTextSet(int lang)
    {
        // TEXTSET_MAX must not exceed the names registered in the constructor; with one of each,
        // only TextIndex.xml is read.
        for(int i=0;i<ResDefine.TEXTSET_MAX;i++)
		{
			
			ExternalText _text = new ExternalText();
			_text.LoadStringIndex(allTextSetName[i], lang);
			allTextSet.Add(_text);
			
		}
    }
    // 加载指定的集合,应用于不定加载的情况
	private void LoadTextSet(int index,int lang)
	{
        ExternalText _text = new ExternalText();
		_text.LoadStringIndex(allTextSetName[index], lang);
		allTextSet.Add(_text);
	}
	private void FreeAllTextSet()
	{
		for(int i=0;i<ResDefine.TEXTSET_MAX;i++)
		{
			allTextSet[i].DestroyText();
		}
	}
	private void FreeTextSet(int index)
	{
		if(index < allTextSet.Count)
		{
			allTextSet[index].DestroyText();
		}
	}
	
    public string EGetStringByStr(int setID,string key)
    {
        int _language = allTextSet[setID].GetCurrentLanguage();

        return allTextSet[setID].SearchString(key, _language);
    }
    public string GetString(int setID, int key)
    {
        return allTextSet[setID].GetStringByArrayIndex(key);
    }
	
	private void SetLanguage(int language)
	{
		for(int i=0;i<allTextSet.Count;i++)
		{
			allTextSet[i].SetCurrentLanguage(language);
		}
	}
}
