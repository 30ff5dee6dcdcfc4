/*
 * Places the object at half its size, minus 20, on each axis.
 */
using UnityEngine;

public class ImageAdjust : MonoBehaviour {

	
    public void Align() {
        transform.localPosition = new Vector3(GetComponent<RectTransform>().sizeDelta.x / 2 - 20f, GetComponent<RectTransform>().sizeDelta.y /2 - 20f);
    }
}
