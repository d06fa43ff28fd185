// Part of the stand-in for the NGUI UI plugin: EventDelegate, the callback lists (onFinished, onSubmit) that
// tweens, animations and inputs fire.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private Callback mCallback;
    private bool mOneShot;

    private EventDelegate(Callback callback, bool oneShot)
    {
        mCallback = callback;
        mOneShot = oneShot;
    }

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        Add(list, callback, false);
    }

    /// <summary>
    /// A callback already in the list is not added twice; a one-shot one is removed when it fires.
    /// </summary>
    public static void Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].mCallback == callback)
            {
                return;
            }
        }
        list.Add(new EventDelegate(callback, oneShot));
    }

    /// <summary>
    /// Fires the callbacks present when called; one removed by an earlier callback is skipped, one added
    /// meanwhile waits for the next time.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        EventDelegate[] current = list.ToArray();
        for (int i = 0; i < current.Length; ++i)
        {
            EventDelegate del = current[i];
            if (!list.Contains(del))
            {
                continue;
            }
            if (del.mOneShot)
            {
                list.Remove(del);
            }
            del.mCallback();
        }
    }
}
