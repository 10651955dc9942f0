/*
 * Scrolls the help list toward its end by 1/50 per second, so a full scroll takes about fifty
 * seconds.
 */
using UnityEngine;

public class GameUIHelpScene : UIScene
{
	public UIScrollList scrollListObject;
	
	public override void Awake()
	{
		base.Awake();
	}
	
	public void Update()
	{
		if ((scrollListObject != null)
			&& (scrollListObject.ScrollPosition < 1))
		{
			scrollListObject.ScrollPosition += Time.deltaTime / 50;
		}
	}
	
}
