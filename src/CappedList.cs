/*
 * A List that Push keeps at a fixed size by dropping the oldest items from the front. For example,
 * with size 3, pushing d onto [a,b,c] gives [b,c,d]. Inherited Add and Insert bypass the cap.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// The max length of this list is provided in the constructor.
/// The disadvantage with using Queue class is that we cannot push 
/// Elements at the start, or remove them from the end.
/// </summary>
public class CappedList<T> : List<T>
{
	int _size;
	
	public CappedList(int size)
	{
		_size = size;
	}

	public void Push(T obj)
    {
		while (Count >= 0
			&& Count >= _size)
		{
			RemoveAt(0);
		}
        Add(obj);
    }
}
