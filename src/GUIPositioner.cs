/*
 * Places this object at a screen point given as fractions of the screen, anchored by the
 * horizontal and vertical margins. It runs in edit mode, and in the editor it recomputes every
 * frame while update is set.
 */
using UnityEngine;
[System.Serializable]
[ExecuteInEditMode()]
public class GUIPositioner : MonoBehaviour {
	public bool update;
	public Vector2 size = new Vector2(1, 1);
	public Vector2 position = new Vector2(0, 0);
	public MarginHorizontal marginHorizontal;
	public MarginVertical marginVertical;
	public Vector2 realPosition;
	public Vector2 realSize;
	
	// Use this for initialization
	public virtual void Start () {
		realSize = Vector2.Scale(size, new Vector2(Screen.width, Screen.height));
		realPosition = Vector3.zero;
		switch (marginHorizontal) {
			case MarginHorizontal.Left:
			{
				realPosition.x= (Screen.width*position.x);
				break;
			}
			case MarginHorizontal.Right:
			{
				// Right and Center put the object's right edge or middle at the point: a width of
				// 800 with position.x 0.5 and realSize.x 200 gives 300 for Center.
				realPosition.x= (Screen.width*position.x - realSize.x );
				break;
			}
			case MarginHorizontal.Center:
			{
				realPosition.x= (Screen.width*position.x - realSize.x/2);
				break;
			}
		}
		
		switch (marginVertical) {
			case MarginVertical.Top:
			{
				realPosition.y= (Screen.height*position.y);
				break;
			}
			case MarginVertical.Bottom:
			{
				realPosition.y= (Screen.height*position.y - realSize.y);
				break;
			}
			case MarginVertical.Center:
			{
				realPosition.y= (Screen.height*position.y - realSize.y/2);
				break;
			}
		}
		transform.position = realPosition;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	if(Application.isEditor && update) Start();
	} 
}
