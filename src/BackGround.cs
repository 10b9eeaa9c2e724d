/*
 * Picks the background sprite from the current stage number when the object awakes, loading it
 * from Resources by path.
 */
using System;
using UnityEngine;

public class BackGround : MonoBehaviour
{
	String[] BackGroundName = new string[]{"GameBackGround/1-1", "GameBackGround/1-2", "GameBackGround/1-3", 
		"GameBackGround/2-1", "GameBackGround/2-2", "GameBackGround/2-3",
		"GameBackGround/3-1", "GameBackGround/3-2", "GameBackGround/3-3"};
	
	// Use this for initialization
	void Awake () 
	{
		if (StageCho.StageNum < 1)
		{
			StageCho.StageNum = 1;
		}
		// Three stages share one image: stages 1–3 give index 0, and stage 4 gives (4-1)/3 = 1,
		// which is GameBackGround/1-2.
		int BackGroundIndex = (StageCho.StageNum-1) / 3;
		SetBackImg(BackGroundIndex);
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void setBackGround(int index)
	{
		
	}
	
	void SetBackImg(int index)
	{
		transform.GetComponent<SpriteRenderer>().sprite = Resources.Load(BackGroundName[index], typeof(Sprite)) as Sprite;
	}
}
