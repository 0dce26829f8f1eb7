/*
 * Sets a scroll view to vertical on start. The first button steps to the next page and wraps from
 * the last page back to page 1; the second button only logs.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
	private NScrollView view;
	// Use this for initialization
	void Start () {
		view = gameObject.GetComponent<NScrollView>();
		
		view.scrollDirection = eScrollDirection.Vertical;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnClickBtn1()
	{
		Util.Log(" Btn1");
		if(view.pages == view.currentPage)
		{
			view.ActivePage(1);
		}
		else
		{
			view.ActivePage(view.currentPage+1);
		}
		
		Util.Log("Current Page = {0}", view.currentPage);
	}
	
	public void OnClickBtn2()
	{
		Util.Log(" Btn2");
	}
}
