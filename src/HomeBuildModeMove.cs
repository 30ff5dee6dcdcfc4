/*
 * Lets a building model be dragged on the home map. Pressing its 'Image' child starts the drag and
 * releasing the left mouse button ends it. While dragging, the model follows the cursor snapped to
 * grid cells. Each dragged frame passes the grid cell to the callback given to Init, so Init must
 * be called for anything beyond the movement itself.
 */
using UnityEngine;

public class HomeBuildModeMove : MonoBehaviour 
{
	bool IsStartMove;
	
	event ModelMoveDelegate ModelMoveEvent;
	
	public void Init(ModelMoveDelegate info)
	{
		//			从homepanel传过来的move方法
		this.ModelMoveEvent = info;
	}
	void OnClickBuild()
	{
		IsStartMove = true;
	}
	//坐标变化公式
	//      	 鼠标位置                          图片大小			地图实际大小
	//  UI创建模型 = Input.mousePosition.x * SceneWight / Screen.width - SceneWight/2   -   (HomeImageTrans.localPosition.x)
	
	float ImageHight;
	float ImageWight;
	float SceneHight;
	float SceneWight;
	Transform HomeImageTrans;
	// Use this for initialization
	void Start () 
	{
		transform.FindChild("Image").GetComponent<OnButtonPressed>().ButtonDownEvent +=new ButtonDownDelegate(OnClickBuild);
		SceneWight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
		SceneHight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
		HomeImageTrans = LoadPanel.GetPanelTrans("HomePanel").FindChild("Image");
		ImageHight = (int)HomeImageTrans.GetComponent<RectTransform>().sizeDelta.y - SceneHight;
		ImageWight = (int)HomeImageTrans.GetComponent<RectTransform>().sizeDelta.x - SceneWight;
	}
	

	void Update () 
	{
		if (Input.GetKeyUp(KeyCode.Mouse0))
		{
			IsStartMove = false;
		}
		if (IsStartMove)
		{
			// Scales screen pixels to canvas units, centres them, then removes the home image's
			// offset. For example, a canvas 1280 wide on a 640-pixel screen puts mouse x 320 at 0
			// before the offset.
			transform.localPosition = new Vector3(Input.mousePosition.x * SceneWight / Screen.width - SceneWight/2  - HomeImageTrans.localPosition.x,
			                                      Input.mousePosition.y * SceneHight / Screen.height - SceneHight/2 - HomeImageTrans.localPosition.y);
			
			//回调中回调方法传入gridX和gridY进行坐标的变化

			Vector2 gridVector = MapLatticeData.PostionToBox (transform.localPosition);
			
			transform.localPosition = MapLatticeData.BoxToPosition(gridVector);
			
			//如果不为空
			if (ModelMoveEvent != null)
			{
				ModelMoveEvent(gridVector);
			}
		}
	}
}
