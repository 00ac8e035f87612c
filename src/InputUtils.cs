/*
 * Turns Unity's per-frame touches into a caller-owned array of TouchData slots, one per tracked
 * finger. Each slot keeps its fingerId across frames, so the caller can see press and release
 * edges. PollTouchData expects the same array every frame: it clears the one-frame flags, matches
 * each touch to its slot or the first free slot, and returns how many slots are held down. While a
 * debug menu instance is open or blocking input, every slot is replaced and zero is returned.
 */
using UnityEngine;
using System.Security.Cryptography;

public class TouchData
{
    public bool touchDown = false;
    public bool touchThisFrame = false;
    public bool releaseThisFrame = false;
    public Vector3 position = new Vector3();
    /// <summary>
    /// -1 marks a slot free for a new finger.
    /// </summary>
    public int fingerId = -1;
}

//---------------------------------------------------------------------------------------------------------------------

public class InputUtils
{
    static Texture2D s_DebugTouchTexture = null;

    public static int PollTouchData(TouchData[] tdata)
    {

        // ignore input in the debugmenu
        if (Jet.Singleton<Jet.DebugMenu>.IsInstanced())
        {
            if (Jet.Singleton<Jet.DebugMenu>.Instance().IsOpen() || Jet.Singleton<Jet.DebugMenu>.Instance().ShouldBlockInput())
            {
                for (int i = 0; i < tdata.Length; i++)
                {
                    // Fresh slots forget held fingers, so a touch still down when the menu closes
                    // is tracked only after a new Began phase.
                    tdata[i] = new TouchData();
                }

                return 0;
            }
        }
        // reset TouchData - maintaining one frame data
        for (int x = 0; x < tdata.Length; x++)
        {
            if (tdata[x] == null)
            {
                tdata[x] = new TouchData();
            }
            tdata[x].releaseThisFrame = false;
            tdata[x].touchThisFrame = false;
        }

        Touch[] touches = Input.touches;
        int existingTouchIndex = -1;
        foreach (Touch touch in touches)
        {
            // find touches we've already seen 
            for (int i = 0; i < tdata.Length; i++)
            {
                // The free slot is only a fallback; the loop continues so a later exact match
                // wins. With slots [free, finger 3] and a touch from finger 3, index 0 is noted
                // first, then replaced by 1.
                if ((existingTouchIndex == -1) && (tdata[i].fingerId == -1)) // store the first free spot we find
                {
                    existingTouchIndex = i;
                }

                if (touch.fingerId == tdata[i].fingerId)
                {
                    existingTouchIndex = i;
                    break;
                }
            }

            if ((existingTouchIndex != -1) && (existingTouchIndex < tdata.Length))
            {
                // Only Began claims a slot; a moving touch that lands on a free slot leaves it
                // untouched because touchDown stays false.
                if (touch.phase == TouchPhase.Began)
                {
                    tdata[existingTouchIndex].fingerId = touch.fingerId;
                    tdata[existingTouchIndex].touchDown = true;
                    tdata[existingTouchIndex].touchThisFrame = true;
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    tdata[existingTouchIndex].touchDown = false;
                    tdata[existingTouchIndex].releaseThisFrame = true;
                    tdata[existingTouchIndex].fingerId = -1;
                }
                // Position updates only while held, so a released slot keeps its last position.
                if (tdata[existingTouchIndex].touchDown)
                {
                    tdata[existingTouchIndex].position = touch.position;
                }


            }
            existingTouchIndex = -1;
        }

        int numTouched = 0;
        for (int i = 0; i < tdata.Length; i++)
        {
            TouchData td = tdata[i];

            if (td.touchDown)
            {
                numTouched++;
            }
        }

        return numTouched;
    }

    public static void DrawDebugGUI(TouchData[] data)
    {

    }
}
