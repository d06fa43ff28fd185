// Part of the stand-in for the NGUI UI plugin: BetterList<T>, a growable list with a public element count.
using System.Collections.Generic;

public class BetterList<T>
{
    public delegate int CompareFunc(T left, T right);

    public int size;

    private T[] mBuffer = new T[8];

    public T this[int i]
    {
        get
        {
            if (i < 0 || i >= size)
            {
                throw new System.ArgumentOutOfRangeException("i");
            }
            return mBuffer[i];
        }
    }

    public void Add(T item)
    {
        if (size == mBuffer.Length)
        {
            System.Array.Resize(ref mBuffer, mBuffer.Length * 2);
        }
        mBuffer[size++] = item;
    }

    public bool Contains(T item)
    {
        return IndexOf(item) >= 0;
    }

    public bool Remove(T item)
    {
        int i = IndexOf(item);
        if (i < 0)
        {
            return false;
        }
        RemoveAt(i);
        return true;
    }

    public void RemoveAt(int index)
    {
        if (index < 0 || index >= size)
        {
            throw new System.ArgumentOutOfRangeException("index");
        }
        --size;
        System.Array.Copy(mBuffer, index + 1, mBuffer, index, size - index);
        mBuffer[size] = default(T);
    }

    public void Clear()
    {
        System.Array.Clear(mBuffer, 0, size);
        size = 0;
    }

    /// <summary>
    /// Stable: items that compare equal keep their order.
    /// </summary>
    public void Sort(CompareFunc comparer)
    {
        for (int i = 1; i < size; ++i)
        {
            T item = mBuffer[i];
            int j = i - 1;
            while (j >= 0 && comparer(mBuffer[j], item) > 0)
            {
                mBuffer[j + 1] = mBuffer[j];
                --j;
            }
            mBuffer[j + 1] = item;
        }
    }

    private int IndexOf(T item)
    {
        EqualityComparer<T> eq = EqualityComparer<T>.Default;
        for (int i = 0; i < size; ++i)
        {
            if (eq.Equals(mBuffer[i], item))
            {
                return i;
            }
        }
        return -1;
    }
}
