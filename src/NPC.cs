/*
 * Draws an overhead health bar and name for an object that turns to face the Player-tagged object
 * every frame and loses HP when clicked. Start caches the player, the main camera and the head
 * height that OnGUI projects to the screen.
 */
using UnityEngine;

public class NPC : MonoBehaviour 
{
	private Camera camera;
	public string name;
	private GameObject hero;
	private float npcHeight;
	// Use this for initialization
	void Start () 
	{
		hero = GameObject.FindGameObjectWithTag("Player");
		camera = Camera.main;
		
		float height = collider.bounds.size.y;
		float scale = transform.localScale.y;
		
		// The head offset is the collider's world height multiplied again by the local y scale;
		// for example, height 2 at scale 1.5 puts the bar 3 units above the pivot.
		npcHeight = height * scale;
	}
	
	public Texture2D blood_red;
	public Texture2D blood_black;
	public int HP = 100;
	public int TotalHP = 100;
	
	// Update is called once per frame
	void Update () 
	{
		transform.LookAt(hero.transform);	
	}
	
	void OnGUI()
	{
		//计算头顶位置
		Vector3 tempos = new Vector3(transform.position.x,transform.position.y + npcHeight,transform.position.z);
		
		Vector2 pos = camera.WorldToScreenPoint(tempos);
		
		//UI坐标系（屏幕左下方为原点） , 世界坐标系中的点映射到屏幕坐标系
		pos = new Vector2(pos.x,Screen.height-pos.y);
		
		Vector2 blood_size = GUI.skin.label.CalcSize(new GUIContent(blood_red));
		// The red width uses integer math on the texture width: a 128-pixel texture at HP 60 of
		// 100 gives 76 pixels, drawn over the full black bar.
		int blood_x = blood_red.width * HP / TotalHP;
		GUI.DrawTexture(new Rect(pos.x - blood_size.x / 2,pos.y - blood_size.y,blood_size.x , blood_size.y),blood_black);
		GUI.DrawTexture(new Rect(pos.x - blood_size.x / 2,pos.y - blood_size.y,blood_x , blood_size.y),blood_red);
		
		
		Vector2 size = GUI.skin.label.CalcSize(new GUIContent(name));
		GUI.color = Color.yellow;
		GUI.Label(new Rect(pos.x - size.x/2 ,pos.y - size.y - blood_size.y, size.x , size.y),name);

	}
	
	 void OnMouseDrag()
	{
	}
	
	 void OnMouseDown()
	{
		Debug.Log("鼠标按下时");
		
		// HP only drops while positive, so from 100 it reaches 0 after 20 clicks and stays there.
		if(HP > 0)
		{
			HP = HP - 5;
		}
	}
	
	 void OnMouseUp()
	{
	}
	
	 void OnMouseEnter()
	{
	}
	
	 void OnMouseExit()
	{
	}
	
	 void OnMouseOver()
	{
	}
}
