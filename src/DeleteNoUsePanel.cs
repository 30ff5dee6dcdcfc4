/*
 * Destroys the children of a given transform, except those whose names are exempted.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 删除废弃对象
/// </summary>
public class DeleteNoUsePanel : MonoBehaviour {
	void Start () {
	}

    /// <summary>
    /// 删除对象下（除某些对象外）的对象
    /// </summary>
    public static void DeleteChild(Transform parTrans,string NoDelName = "") {
        if (parTrans.childCount > 0) {
            // Destroy is deferred to the end of the frame, so childCount stays constant and the
            // index loop visits every child.
            for (int i = 0; i < parTrans.childCount; i++) {
                if (NoDelName != parTrans.GetChild(i).name) {
                    // The child is renamed first, so its old name is gone at once, even before the
                    // object is destroyed.
                    parTrans.GetChild(i).name = "Delete";
                    Destroy(parTrans.GetChild(i).gameObject);
                }
            }
        }
    }

    /// <summary>
    /// 删除对象下（除某些对象外）的对象
    /// </summary>
    public static void DeleteChild(Transform parTrans, List<string> NoDelName) {
        if (parTrans.childCount > 0) {
            for (int i = 0; i < parTrans.childCount; i++) {
                // The same as the overload above, but any name in the list is exempt.
                if (!NoDelName.Contains(parTrans.GetChild(i).name)) {
                    parTrans.GetChild(i).name = "Delete";
                    Destroy(parTrans.GetChild(i).gameObject);
                }
            }
        }
    }
}
