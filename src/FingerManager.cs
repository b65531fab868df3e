/// <summary>
/// Drives two on-screen steering buttons while the game is driving or rolling. Each frame it tests
/// touches, and left mouse presses, against the left and right button areas. It swaps each button's
/// texture between normal and pressed and calls GoLeft/NotLeft or GoRight/NotRight on the player
/// movement script. In other states it clears both textures, and hasStarted restores the normal
/// textures once on the next entry.
/// </summary>
[System.Serializable]
public class FingerManager :  UnityEngine.MonoBehaviour
{
    public UnityEngine.GUITexture left;
    public UnityEngine.GUITexture right;
    public UnityEngine.Texture LeftTexture;
    public UnityEngine.Texture LeftTexturePressed;
    public UnityEngine.Texture RightTexture;
    public UnityEngine.Texture RightTexturePressed;
    /// <summary>
    /// Set on the first driving or rolling frame and cleared when a texture is removed, so normal
    /// textures are assigned once per stretch.
    /// </summary>
    private bool hasStarted;
    public virtual void Update()
    {
        if (Game.instance.isDriving() || Game.instance.isRolling())
        {
            if (!hasStarted)
            {
                this.hasStarted = true;
                this.left.texture = this.LeftTexture;
                this.right.texture = this.RightTexture;
            }
            int index = 0;
            UnityEngine.Touch[] touches = UnityEngine.Input.touches;
            int count = touches.Length;
            while (index < count)
            {
                // The else pairs with the phase test, not the hit test: a touch outside the left
                // button changes nothing, and only a touch over it in Ended or Canceled phase
                // releases it.
                if (this.left.HitTest(touches[index].position))if (touches[index].phase == UnityEngine.TouchPhase.Began || touches[index].phase == UnityEngine.TouchPhase.Stationary || touches[index].phase == UnityEngine.TouchPhase.Moved)
                {
                    this.left.texture = this.LeftTexturePressed;
                    Game.instance.PlayerMovementScript.GoLeft();
                }
                else
                {
                    this.left.texture = this.LeftTexture;
                    Game.instance.PlayerMovementScript.NotLeft();
                }
                // Same pairing as the left button; touches are checked in array order, so a later
                // touch over a button overrides an earlier one.
                if (this.right.HitTest(touches[index].position))if (touches[index].phase == UnityEngine.TouchPhase.Began || touches[index].phase == UnityEngine.TouchPhase.Stationary || touches[index].phase == UnityEngine.TouchPhase.Moved)
                {
                    this.right.texture = this.RightTexturePressed;
                    Game.instance.PlayerMovementScript.GoRight();
                }
                else
                {
                    this.right.texture = this.RightTexture;
                    Game.instance.PlayerMovementScript.NotRight();
                }
                index++;
            }
            // Mouse input counts only on the press frame; a click releases whichever button it
            // misses.
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                if (this.left.HitTest(UnityEngine.Input.mousePosition))
                {
                    this.left.texture = this.LeftTexturePressed;
                    Game.instance.PlayerMovementScript.GoLeft();
                }
                else
                {
                    this.left.texture = this.LeftTexture;
                    Game.instance.PlayerMovementScript.NotLeft();
                }
                if (this.right.HitTest(UnityEngine.Input.mousePosition))
                {
                    this.right.texture = this.RightTexturePressed;
                    Game.instance.PlayerMovementScript.GoRight();
                }
                else
                {
                    this.right.texture = this.RightTexture;
                    Game.instance.PlayerMovementScript.NotRight();
                }
            }
        }
        else
        {
            // Nulling the textures hides the buttons; hasStarted resets only while a texture is
            // still set.
            if (this.left.texture != null)
            {
                this.hasStarted = false;
                this.left.texture = null;
            }
            if (this.right.texture != null)
            {
                this.hasStarted = false;
                this.right.texture = null;
            }
        }
    }
    public virtual void Main()
    {
    }
}
