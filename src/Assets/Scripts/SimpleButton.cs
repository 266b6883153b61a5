/*
 * Polls the mouse every frame and turns it into button state for a sprite with a 2D collider.
 * Pressing over the collider shows the down sprite and plays a click, releasing over it raises a
 * one-shot pressed flag, and moving off clears both flags. Other scripts poll isDown and
 * isPressed.
 */
using UnityEngine;

public class SimpleButton : MonoBehaviour
{
    public Sprite spriteUp;
    public Sprite spriteDown;
    private bool down = false;
    private bool pressed = false;
    public string flag;
    public bool allowSlideFromOutside = true;
    public bool allowReleaseOutside = false;
    private AudioClip buttonBipAudioClip;
    private AudioClip buttonBip2AudioClip;
    private AudioClip buttonSwitchAudioClip;
    public  SpriteRenderer spriteRenderer;
    private bool clickable = true;
    private void Start()
    {
        spriteRenderer = renderer as SpriteRenderer;
    }
    private void Update()
    {

        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A pointer outside the collider, a missing collider or clickable set to false all take
        // the else branch, so a disabled button also drops any unread press.
        if (collider2D && collider2D.OverlapPoint(touchPos) && clickable)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (spriteRenderer)
                {
                    spriteRenderer.sprite = spriteDown;
                }
                down = true;
                SoundManager.instance.playSound(SoundManager.instance.buttonClickAudioClip, 0.2f, false);
            }
            if (Input.GetMouseButtonUp(0))
            {
                // With allowSlideFromOutside true, a release over the button counts even if the
                // press began elsewhere.
                if (allowSlideFromOutside || down)
                {
                    pressed = true;
                }
                down = false;
                if (spriteRenderer)
                {
                    spriteRenderer.sprite = spriteUp;
                }
            }
        }
        else
        {
            if (spriteRenderer)
            {
                spriteRenderer.sprite = spriteUp;
            }
            down = false;
            pressed = false;
        }
    }
    
    public bool isDown()
    {
        return down;
    }
    /// <summary>
    /// Reading clears the flag, so one release is reported only to the first caller: true, then
    /// false.
    /// </summary>
    public bool isPressed()
    {
        bool ret = pressed;
        if (pressed) pressed = false;
        return ret;
    }
	
	public void setClickable(bool clickable)
    {
        this.clickable = clickable;
    }
}
