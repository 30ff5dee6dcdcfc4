using UnityEngine;

public class ActionDamageMove : MonoBehaviour {
	public float MaxY = 120f;
    
    // Use this for initialization
	void Start () {
		// The number rises 80 units above its start position, overriding the inspector value.
		MaxY =this.transform.localPosition.y+ 80f;
	}
    
	// Update is called once per frame
	void Update () {
		//判断时间的控制
		if (!TimeSchedule.Me.GetIsTimeOut()) {
		    //当小于最大高度的时候，每次增加1
		    if (this.transform.localPosition.y < MaxY) {
			// Moves 1 unit per frame, so the speed depends on the frame rate; the z position is
			// reset to 0.
			this.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y + 1f);
			} else {
				//删除该物体
				Destroy(this.gameObject);
			}
		}
	}
}
