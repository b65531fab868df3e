/*
 * Draws the fuel bar while driving or rolling: the empty texture at full size, then the full
 * texture cut to the fuel fraction. Start turns the screen-fraction pos and size into pixels once,
 * so later resolution changes are not picked up.
 */
using UnityEngine;

[System.Serializable]
public class FuelMeter : MonoBehaviour {
	public float progress;
	public Vector2 pos = new Vector2(0,0);
	public Vector2 size = new Vector2(1,1);
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	public Margin margin;
	public Vector2 realPosition;
	public Vector2 realSize;
	
	public virtual void  Start (){
		realSize = Vector2.Scale(size, new Vector2(Screen.width, Screen.height));
		if(margin == Margin.Right) {
			// For Right, pos is counted from the far edges: pos.x 0.1 with width 200 on a 1000 px
			// screen gives 900 - 200 = 700.
			realPosition = Vector2.Scale(Vector2.one - pos, new Vector2(Screen.width, Screen.height));
			realPosition.x -= realSize.x;
		}
		if(margin == Margin.Left) realPosition = Vector2.Scale(pos, new Vector2(Screen.width, Screen.height));
	}
	
	public virtual void  Update (){
		if(Game.instance.isDriving() || Game.instance.isRolling()) progress = (Game.instance.fuelLevel / Game.instance.fuelTank);	    
	}
	
	public virtual void  OnGUI (){	
		if(Game.instance.isDriving() || Game.instance.isRolling()) {
			GUI.DrawTexture (new Rect(realPosition.x, realPosition.y, realSize.x, realSize.y), progressBarEmpty);
			GUI.DrawTexture (new Rect(realPosition.x, realPosition.y, realSize.x*Mathf.Clamp01(progress), realSize.y), progressBarFull);
		}
	}
}
