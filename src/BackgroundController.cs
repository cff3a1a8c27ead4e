/*
 * Keeps a row of four background tiles as children of this object and recycles them as the player
 * moves right. setBackground must run first: it creates the tiles at local x -1, 0, 1 and 2 tile
 * widths, records the tile size and the last tile, and starts polling UpdatePos. Each time the
 * player passes _recycleX, addNewBackground moves the front tile to the far right and sets the
 * next threshold. On the "krolewna" and "levelI" levels, recycled tiles are also swapped for a
 * fade tile and then for new-look tiles. Update moves the whole container at a third of the
 * player's x.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundController : MonoBehaviour
{
  	public GameObject player;
	private List<GameObject> backgroundListL;
    private GameObject fadeBackground;
    private GameObject newBackground;

	
	private float _recycleX;
	/// <summary>
	/// The comment's -1 and 2 are the slot indices set in setBackground. Each recycle increments
	/// this, so the first recycled tile goes to slot 3, at 3 * bgSize.
	/// </summary>
	private int _counter = 2; //because we are going to spawn 4 levels and -1, 0, 1, 2

    private string _backgroundName = string.Empty;
    private static string pathName = "Backgrounds/";

    private bool addedFade = false;

    private int firstBackgroundCount = 4;

    private int replaceBgCount = 0;

    private float bgSize;

    private GameObject lastBg;

	/// <summary>
	/// Does nothing until setBackground has built the list. Because it is polled every 0.5 s, it
	/// recycles at most one tile per call.
	/// </summary>
	void UpdatePos()
    {
		if (backgroundListL == null)
			return;
		if (player.transform.position.x > _recycleX)
		{
			addNewBackground();
		}

	}
	
	void Update()
    {
        // Parallax: a player at x 30 puts the container at 10. Mathf.Max means the container never
        // moves back left.
        transform.position = new Vector3(Mathf.Max(player.transform.position.x / 3, transform.position.x), transform.position.y, transform.position.z);
	}

    #region public

    public float getBackgroundSize()
    {
        return bgSize;
    }

	/// <summary>
	/// lastBg is assigned only in setBackground and addNewBackground, so calling this before
	/// setBackground fails on a null reference.
	/// </summary>
	public float getLastBackgroundPositionX()
    {
        return lastBg.transform.position.x;
	}

	#endregion

	#region Helpers

    public void setBackground(string pBackgroundName)
    {
        if (pBackgroundName.Equals(string.Empty))
            pBackgroundName = "backgroundNormal";

        // On these two levels the passed name is ignored. The fade and replacement prefabs are
        // loaded here for addNewBackground to use later.
        if (GameConst.levelName == "krolewna" || GameConst.levelName == "levelI")
        {
            _backgroundName = "backgroundNormal";
            GameObject background = (GameObject)Resources.Load(pathName + _backgroundName);

            fadeBackground = (GameObject)Resources.Load(pathName + "VapourValleyFadeBackground");
            newBackground = (GameObject)Resources.Load(pathName + "VapourValleyBackground");

            backgroundListL = new List<GameObject>();
            for (int i = -1; i <= 2; i++)
            {
                GameObject bgL = (GameObject)Object.Instantiate(background);
                bgL.transform.parent = transform;
                bgL.name = background.name;
                // Each tile sits i widths from the container, using the width of its first child's
                // sprite. With width 20 the tiles are at -20, 0, 20 and 40. y and z come from the
                // prefab.
                bgL.transform.localPosition = new Vector3(i * bgL.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x, background.transform.position.y, background.transform.position.z);
                backgroundListL.Add(bgL);
            }
        }
        else
        {
            _backgroundName = pBackgroundName;
            GameObject background = (GameObject)Resources.Load(pathName + _backgroundName);
            backgroundListL = new List<GameObject>();
            for (int i = -1; i <= 2; i++)
            {
                GameObject bgL = (GameObject)Object.Instantiate(background);
                bgL.transform.parent = transform;
                bgL.name = background.name;
                bgL.transform.localPosition = new Vector3(i * bgL.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x, background.transform.position.y, background.transform.position.z);
                backgroundListL.Add(bgL);
            }
        }
        lastBg = backgroundListL[backgroundListL.Count - 1];

        bgSize = backgroundListL[0].transform.GetChild(0).renderer.bounds.size.x;

        // Polling begins 3 seconds after this call and repeats every half second.
        InvokeRepeating("UpdatePos", 3, 0.5f);
    }


    public void addNewBackground()
    {
        _counter++;

        if (GameConst.levelName.Equals("krolewna") || GameConst.levelName.Equals("levelI"))
        {
            GameObject tile = backgroundListL[0];
            backgroundListL.RemoveAt(0);
            Vector3 localPos = tile.transform.localPosition;

            localPos.x = bgSize * _counter;
            tile.transform.localPosition = localPos;

            GameObject background;
            // The first recycle makes _counter 3 and the second makes it 4. 4 > 3 creates the fade
            // tile at slot 4. Recycles 5 to 8 each turn the front tile into a new-look tile. By
            // then all four tiles, including the fade tile, have been replaced, so later recycles
            // only move tiles.
            if (_counter > firstBackgroundCount - 1 && !addedFade)
            {
                background = (GameObject)Object.Instantiate(fadeBackground);
                background.transform.parent = transform;
                background.name = fadeBackground.name;
                background.transform.localPosition = tile.transform.localPosition;
                // The replacement takes over the old tile's local position before the old one is
                // destroyed. Unused assets are then unloaded.
                Object.Destroy(tile);
                tile = background;
                addedFade = true;

                Resources.UnloadUnusedAssets();
            }
            else if (addedFade && replaceBgCount < 4)
            {
                background = (GameObject)Object.Instantiate(newBackground);
                background.transform.parent = transform;
                background.name = newBackground.name;
                background.transform.localPosition = tile.transform.localPosition;
                Object.Destroy(tile);
                tile = background;
                replaceBgCount++;

                Resources.UnloadUnusedAssets();
            }

            // Sets the next threshold half a tile before the newest tile, measured from the
            // container's current x. Example: bgSize 20, _counter 3, container x 10 gives 60 - 10
            // + 10 = 60.
            _recycleX = bgSize * _counter - bgSize / 2 + transform.position.x;
            lastBg = tile;
            backgroundListL.Add(tile);
        }
        else
        {

            GameObject background = backgroundListL[0];
            backgroundListL.RemoveAt(0);
            Vector3 localPos = background.transform.localPosition;
            localPos.x = bgSize * _counter;
            background.transform.localPosition = localPos;

            _recycleX = bgSize * _counter - bgSize / 2 + transform.position.x;

            lastBg = background;
            backgroundListL.Add(background);
        }


      }

    #endregion
}
