/*
 * Extension helpers for picking random elements from arrays and lists, testing array membership,
 * listing a transform's children and pruning null or destroyed list entries. RandomArray builds on
 * RandomItem and Contains to pick distinct items when it can.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class ArrayExtensions
{

    public static T RandomItem<T>(this T[] array)
    {
        // Unity's int Random.Range excludes its upper bound, so the index runs from 0 to Length-1;
        // an empty array throws.
        return array[UnityEngine.Random.Range(0, array.Length)];
    }

    public static T[] RandomArray<T>(this T[] array, int count)
    {
        T[] items = new T[count];

        for (int i = 0; i < count; i++)
        {
            // Distinct picks are only attempted when count is below the array length; otherwise
            // items may repeat freely. Slots not yet filled hold null and are skipped by Contains.
            if (count < array.Length)
            {
                T newItem = array.RandomItem<T>();

                while (items.Contains<T>(newItem))
                {
                    newItem = array.RandomItem<T>();
                }

                items[i] = newItem;
            }
            else
            {
                items[i] = array.RandomItem<T>();
            }
        }

        return items;
    }

    /// <summary>
    /// Same as above, except that canRepeat set to true skips the distinctness loop.
    /// </summary>
    public static T[] RandomArray<T>(this T[] array, int count, bool canRepeat)
    {
        T[] items = new T[count];

        for (int i = 0; i < count; i++)
        {
            if (count < array.Length)
            {
                T newItem = array.RandomItem<T>();

                if (!canRepeat)
                {
                    while (items.Contains<T>(newItem))
                    {
                        newItem = array.RandomItem<T>();
                    }
                }

                items[i] = newItem;
            }
            else
            {
                items[i] = array.RandomItem<T>();
            }
        }

        return items;
    }

    public static bool Contains<T>(this T[] array, T obj)
    {
        for (int i = 0; i < array.Length; i++)
        {
            // Null entries are skipped, so searching for null returns false.
            if (array[i] != null)
            if (array[i].Equals(obj))
            {
                return true;
            }
        }

        return false;
    }

    public static Transform[] Childs(this Transform transform)
    {
        // Child 0 is left out: three children yield children 1 and 2, and zero children give an
        // empty array.
        Transform[] childs = new Transform[Mathf.Max(0, transform.childCount - 1)];

        for (int i = 1; i < transform.childCount; i++)
        {
            childs[i - 1] = transform.GetChild(i);
        }

        return childs;
    }

    public static T RandomItem<T>(this List<T> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    public static T LastItem<T>(this List<T> list)
    {
        return list[list.Count - 1];
    }

    public static void CheckEmptyItems<T>(this List<T> list) where T : Object
    {
        // Walks backwards so RemoveAt does not shift indexes still to be visited; the Object
        // constraint makes == null also catch destroyed Unity objects.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i] == null)
            {
                list.RemoveAt(i);
            }
        }
    }

}
