using UnityEngine;

/// <summary>
/// Finds a named descendant of a GameObject by recursive depth-first search and can also return one
/// of its components.
/// </summary>
public static class FindChildExtension
{
    /// <summary>
    /// Component T on the descendant of that name, searching the whole subtree.
    /// </summary>
    public static T FindChild<T>(this GameObject go, string name) where T : Component
    {
        GameObject child = go.FindChild(name);
        return child == null ? null : child.GetComponent<T>();
    }

    public static GameObject FindChild(this GameObject go, string name)
    {
        foreach (Transform t in go.transform)
        {
            if (t.name == name)
            {
                return t.gameObject;
            }
            // A child's whole subtree is searched before its next sibling, so the first match in
            // that order wins; go itself is never compared.
            GameObject found = t.gameObject.FindChild(name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
