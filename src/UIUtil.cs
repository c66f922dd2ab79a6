using System;
using UnityEngine;

/// <summary>
/// Static-only helper class; the private constructor keeps it from being instantiated.
/// </summary>
public class UIUtil {
    private UIUtil() {
    }

    /// <summary>
    /// Resets local position, scale and rotation after parenting, so the child takes on the
    /// parent's space rather than keeping its old world transform. For a RectTransform, zero
    /// offsets make it stretch to fill the parent's anchors.
    /// </summary>
    public static void addChildToParent(Transform parent, Transform child) {
        child.SetParent(parent);
        child.localPosition = Vector3.zero;
        child.localScale = Vector3.one;
        child.localEulerAngles = Vector3.zero;

        if (child.GetComponent<RectTransform>()) {
            child.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            child.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        }
    }

    /// <summary>
    /// Depth-first search that includes goParent itself and inactive children, so an inactive
    /// object is found too. Returns the first name match, or null when none.
    /// </summary>
    public static Transform Find_Child(GameObject goParent, string childName) {
        Transform[] trans = goParent.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in trans) {
            if (t.name.Equals(childName)) {
                return t;
            }
        }
        return null;
    }

    public static void ClearMemory() {
        GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    public static void OpenLoadSceneHelper() {
        GameObject uiRoot = GameObject.FindGameObjectWithTag("UIRoot");
        if (uiRoot != null) {
            // Find_Child returns null if the helper is missing, and .gameObject then throws.
            GameObject helper = Find_Child(uiRoot, "LoadSceneHelper").gameObject;
            if (!helper.activeInHierarchy) {
                helper.SetActive(true);
            }
        }
    }
}
