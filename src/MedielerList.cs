using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A list with a cursor on the current item. The cursor starts before the first item, MoveNext and
/// MovePrevious wrap around, and removing an item keeps the cursor on the same item where it can.
/// Enumerating walks a copy, so items may be removed inside a foreach.
/// </summary>
public class MedielerList<T> : IEnumerable<T>
{
    private List<T> llista = new List<T>();
    private int index = -1;

    public int Count
    {
        get { return llista.Count; }
    }

    public void Add(T item)
    {
        llista.Add(item);
    }

    /// <summary>
    /// The item must be in the list (callers check Contains first).
    /// </summary>
    public void Remove(T item)
    {
        int posicio = llista.IndexOf(item);
        llista.RemoveAt(posicio);
        if (posicio < index)
        {
            index--;
        }
    }

    public bool Contains(T item)
    {
        return llista.Contains(item);
    }

    public void Clear()
    {
        llista.Clear();
        index = -1;
    }

    public T Current()
    {
        return llista[index];
    }

    public void MoveNext()
    {
        if (llista.Count > 0)
        {
            index = (index + 1) % llista.Count;
        }
    }

    public void MovePrevious()
    {
        if (llista.Count > 0)
        {
            index = index <= 0 ? llista.Count - 1 : index - 1;
        }
    }

    /// <summary>
    /// Brings the cursor back inside the list after a removal (before the first item if empty).
    /// </summary>
    public void CalculaIndex()
    {
        if (index >= llista.Count)
        {
            index = llista.Count - 1;
        }
    }

    public IEnumerator<T> GetEnumerator()
    {
        return new List<T>(llista).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
