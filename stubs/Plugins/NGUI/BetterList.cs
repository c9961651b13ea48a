// NGUI stand-in (UI plug-in replacement): BetterList<T>, NGUI's growable list with a public buffer and size.
using System;
using System.Collections.Generic;

public class BetterList<T>
{
    public T[] buffer;
    public int size = 0;

    public IEnumerator<T> GetEnumerator()
    {
        if (buffer != null)
        {
            for (int i = 0; i < size; ++i)
                yield return buffer[i];
        }
    }

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    void AllocateMore()
    {
        T[] newList = (buffer != null) ? new T[Math.Max(buffer.Length << 1, 32)] : new T[32];
        if (buffer != null && size > 0) buffer.CopyTo(newList, 0);
        buffer = newList;
    }

    /// <summary>Makes room for count more items.</summary>
    public void RequestMoreSpace(int count)
    {
        int needed = size + count;
        if (buffer == null) buffer = new T[Math.Max(needed, 32)];
        else if (needed > buffer.Length)
        {
            T[] newList = new T[Math.Max(needed, buffer.Length << 1)];
            if (size > 0) Array.Copy(buffer, newList, size);
            buffer = newList;
        }
    }

    public void Clear() { size = 0; }

    public void Release() { size = 0; buffer = null; }

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size++] = item;
    }

    public void Insert(int index, T item)
    {
        if (buffer == null || size == buffer.Length) AllocateMore();
        if (index > -1 && index < size)
        {
            for (int i = size; i > index; --i) buffer[i] = buffer[i - 1];
            buffer[index] = item;
            ++size;
        }
        else Add(item);
    }

    public bool Contains(T item) { return IndexOf(item) != -1; }

    public int IndexOf(T item)
    {
        if (buffer == null) return -1;
        EqualityComparer<T> cmp = EqualityComparer<T>.Default;
        for (int i = 0; i < size; ++i)
            if (cmp.Equals(buffer[i], item)) return i;
        return -1;
    }

    public bool Remove(T item)
    {
        int index = IndexOf(item);
        if (index < 0) return false;
        RemoveAt(index);
        return true;
    }

    public void RemoveAt(int index)
    {
        if (buffer != null && index > -1 && index < size)
        {
            --size;
            buffer[index] = default(T);
            for (int b = index; b < size; ++b) buffer[b] = buffer[b + 1];
            buffer[size] = default(T);
        }
    }

    public T Pop()
    {
        if (buffer != null && size != 0)
        {
            T val = buffer[--size];
            buffer[size] = default(T);
            return val;
        }
        return default(T);
    }

    /// <summary>
    /// Returns a new array holding exactly size items and leaves buffer untouched, unlike NGUI,
    /// whose ToArray trims buffer to size and returns that buffer itself.
    /// </summary>
    public T[] ToArray()
    {
        T[] arr = new T[size];
        if (size > 0) Array.Copy(buffer, arr, size);
        return arr;
    }

    public void Sort(Comparison<T> comparer)
    {
        // Array.Sort may reorder items that compare equal, whereas NGUI's BetterList uses a bubble
        // sort that keeps them in order.
        if (size > 1) Array.Sort(buffer, 0, size, Comparer<T>.Create(comparer));
    }
}
