/*
 * Shared registry of objects that each supply a named GUI drawing callback, reached as
 * Singleton<LiveEditor>; the private constructor passes Singleton's check. Registration appends
 * and marks the list dirty, and SortObjects orders entries by name only after an addition.
 * FindObject and DeRegisterObject match by reference, and GetObjects hands out the live list.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LiveEditor : Jet.Singleton<LiveEditor>
{
    /// <summary>
    /// Set by RegisterObject, so SortObjects only sorts after something was added.
    /// </summary>
    private bool m_SortDirty = false;

    private List<LiveEditorObject> m_Objects = new List<LiveEditorObject>(); 

    private LiveEditorObjectSorter m_Sorter = new LiveEditorObjectSorter();

    private LiveEditor()
    {
    }
    public delegate void LiveEditorOnGUIDelegate();

    /// <summary>
    /// Duplicates are not checked: registering the same object twice adds two entries, and
    /// DeRegisterObject removes only the first.
    /// </summary>
    public void RegisterObject(object ob, string name, LiveEditorOnGUIDelegate callback)
    {
        LiveEditorObject editorObject = new LiveEditorObject();
        editorObject.m_Object = ob;
        editorObject.m_Name = name;
        editorObject.m_Deleg = callback;
        m_Objects.Add(editorObject);
        m_SortDirty = true;
    }

    public void DeRegisterObject(object ob)
    {
        LiveEditorObject editorObject = FindObject(ob);
        if (editorObject != null)
        {
            // Removal keeps the existing order, so the list is not marked dirty.
            m_Objects.Remove(editorObject);
        }
    }

    public LiveEditorObject FindObject(object ob)
    {
        for (int i = 0; i < m_Objects.Count; i++)
        {
            // Comparing object-typed values with == tests reference identity.
            if (m_Objects[i].m_Object == ob)
            {
                return m_Objects[i];
            }
        }
        return null;
    }

    public void SortObjects()
    {
        if (m_SortDirty)
        {
            m_Objects.Sort(m_Sorter);
            m_SortDirty = false;
        }
    }

    public List<LiveEditorObject> GetObjects()
    {
        // Returns the list itself, so callers' changes alter the registry and bypass the dirty
        // flag.
        return m_Objects;
    }
}

public class LiveEditorObject
{
    public LiveEditor.LiveEditorOnGUIDelegate m_Deleg = null;
    public object m_Object;
    public string m_Name = string.Empty;
}

public class LiveEditorObjectSorter : IComparer<LiveEditorObject>
{
    public virtual int Compare(LiveEditorObject a, LiveEditorObject b)
    {
        // string.Compare is culture-sensitive and puts null names first; List.Sort is unstable, so
        // entries with equal names may swap.
        return string.Compare(a.m_Name, b.m_Name);
    }
}
