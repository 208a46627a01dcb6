using UnityEngine;

public class WJUtils {

    /// <summary>
    /// The first object named name among all of parent's children at any depth, each child before
    /// its own children, or null if there is none.
    /// </summary>
    public static GameObject FindGameObjectByNameInAllChildren(GameObject parent, string name)
    {
        foreach (Transform child in parent.transform)
        {
            if (child.gameObject.name == name)
            {
                return child.gameObject;
            }
            GameObject found = FindGameObjectByNameInAllChildren(child.gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
