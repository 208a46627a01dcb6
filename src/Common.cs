using UnityEngine;

public class Common {

    /// <summary>
    /// Loads the prefab at prefabPath under Resources, instantiates it under parent (at the top when
    /// parent is null) and returns the copy.
    /// </summary>
    public static GameObject InstantiateDump(string prefabPath, GameObject parent = null)
    {
        GameObject prefab = Resources.Load<GameObject>(prefabPath);
        return Object.Instantiate(prefab, parent ? parent.transform : null);
    }
}
