/*
 * Plays a sprite-sheet animation on this object's renderer by shifting and scaling the main
 * texture each frame. init sets the grid size, the frame rate, an optional single row and a
 * loop-once flag, then starts playback. Update advances a clock while BattleMaster.Pause is false,
 * dividing the frame time by BattleMaster.TimeScale, and setSpriteAnimation maps the elapsed time
 * to a cell. With loop-once set, the first wrap back to a lower cell destroys the material, runs
 * the callback and destroys the object.
 */
using UnityEngine;

public class AnimateSprite : MonoBehaviour
{
    private bool startAnim;
    private float animTime, fps = 30;
    private int curRow, curCol;
    private float index;
    private int totalRow, totalCol, totalCells;
    private int displayRow = -1;
    private bool loopOnce;
    private int loopCount;
    private int prev, curr;
    System.Action callback;

    //displayRow - single row animation
    public void init(int _totalRow, int _totalCol, int _fps, bool _loopOnce, System.Action _callback = null, int _displayRow = -1)
    {
        animTime = 0f;
        curCol = 0;
        loopCount = 0;
        loopOnce = false;
        displayRow = _displayRow;

        totalRow = _totalRow;
        totalCol = _totalCol;
        fps = _fps;

        if (displayRow == -1)
        {
            totalCells = totalRow * totalCol;
            curRow = 0;
        }
        else
        {
            totalCells = totalCol;
            curRow = displayRow;
        }

        loopOnce = _loopOnce;
        callback = _callback;
        startAnim = true;
    }

    void setSpriteAnimation(int fps)
    {
		index = animTime * fps;
        // Elapsed frames wrap around the cell count: at 30 fps, 0.6 s gives 18, which on a 4x4
        // sheet (16 cells) is cell 2.
        index = (int)(index % totalCells);
        
        prev = curr;
        curr = (int)index;

        // An index below the last one marks one full loop, even when a slow frame skips cell 0.
        // The first frame does not count, since prev equals curr at 0.
        if (curr < prev)
        {
            prev = curr;
            loopCount++;
        }

        Vector2 scale = new Vector2(1f/totalCol, 1f/totalRow);

        int uIndex = (int)index % totalCol;
        int vIndex = (int)index / totalCol;

        // Texture v grows upward, so rows are counted down from the top. On a 4-column, 2-row
        // sheet, index 5 gives u 1 and v 1, which is offset (0.25, 0). In single-row mode vIndex
        // stays 0 and curRow selects the row.
        Vector2 offset = new Vector2((uIndex + curCol) * scale.x, 1.0f - scale.y - (vIndex + curRow) * scale.y);

        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", scale);
    }
    
    void destroy()
    {
	    // Reading Renderer.material gives this renderer its own material instance, so that
	    // instance is destroyed along with the object.
	    Destroy(GetComponent<Renderer>().material);
	    if(callback != null)
        	callback();
        Destroy(gameObject);
    }

    void Update()
    {
        if (startAnim && !BattleMaster.Pause)
        {
        	animTime += Time.deltaTime / BattleMaster.TimeScale;

            setSpriteAnimation((int)fps);
            if (loopOnce)
            {
                if (loopCount == 1)
                    destroy();
            }
        }
    }
}
