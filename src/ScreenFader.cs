/*
 * Fades a screen-covering sprite: In darkens it and then becomes InEnd, Out clears it, Pause dims it.
 * It runs on unscaled time, since the game is paused while it fades.
 */
using UnityEngine;

public class ScreenFader : MonoBehaviour
{
    public enum FadeState { In, InEnd, Out, Pause }

    public FadeState fadeState = FadeState.Out;
    public SpriteRenderer screen;
    public float speed = 2f;
    public float pauseAlpha = 0.5f;

    void Update()
    {
        Color color = screen.color;
        float step = speed * Time.unscaledDeltaTime;

        if (fadeState == FadeState.In)
        {
            color.a = Mathf.MoveTowards(color.a, 1f, step);
            if (color.a == 1f)
                fadeState = FadeState.InEnd;
        }
        else if (fadeState == FadeState.Out)
        {
            color.a = Mathf.MoveTowards(color.a, 0f, step);
        }
        else if (fadeState == FadeState.Pause)
        {
            color.a = Mathf.MoveTowards(color.a, pauseAlpha, step);
        }

        screen.color = color;
    }
}
