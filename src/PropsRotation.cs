using UnityEngine;

public class PropsRotation : MonoBehaviour 
{
	private float rotateSpeed = 190f;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		//根据自身坐标系相对于游戏的旋转中心为载体，此处无参考系点，那就是按照当前物体的轴向量进行旋转
		//Space.Self 自身轴向旋转	，Space.World 游戏世界轴向旋转
		transform.Rotate(0f,rotateSpeed * Time.deltaTime,0f, Space.Self);
	}
}
