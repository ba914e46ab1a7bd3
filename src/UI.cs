/*
 * Picks the 3D GUI button (a collider seen by the GUI camera) under the mouse. A press leaves the
 * button's name in button with butt 0; a release over the same button sets butt to 1, a release
 * elsewhere clears button. Control acts on butt 1 and clears both.
 */
using UnityEngine;

public static class UI
{
    public static string button;
    public static int butt;

    /// <summary>
    /// Called with 0 in Update (press) and 1 in LateUpdate (release).
    /// </summary>
    public static void ButtonPick(Camera cam, int phase)
    {
        if (phase == 0 && Input.GetMouseButtonDown(0))
        {
            button = Pick(cam);
            butt = 0;
        }
        if (phase == 1 && Input.GetMouseButtonUp(0))
        {
            if (button != null && button == Pick(cam))
                butt = 1;
            else
                button = null;
        }
    }

    static string Pick(Camera cam)
    {
        RaycastHit hit;
        if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
            return hit.collider.name;
        return null;
    }
}
