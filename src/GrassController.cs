/*
 * Tiles a grass strip that follows the player. setGrass loads a prefab from Resources/Backgrounds
 * and places four copies side by side at x = -1, 0, 1 and 2 times the tile width. From three
 * seconds later it checks every 0.5 s, and once the player passes the second tile's x the first
 * tile moves to the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class GrassController : MonoBehaviour {
	
	
	public GameObject   player;
    private string _grassName = string.Empty;

	private static string pathName = "Backgrounds/";

	private List<GameObject> grassList;
	private float _recycleX;
	private float grassSize;
    /// <summary>
    /// The slot index of the rightmost tile; the initial loop ends at 2, and each recycle
    /// increments it.
    /// </summary>
    private int _grassCounter = 2;

	void UpdatePos(){		
		
		if (grassList == null) return;
		
		if(player.transform.position.x > _recycleX)
		{
            addNewGrass();
		}
	}
	
	public void setGrass( string pGrassName ){
        // An empty name falls back to "grassNormal".
        if (pGrassName.Equals(string.Empty))
            pGrassName = "grassNormal";
        _grassName = pGrassName;
		GameObject grassPrefab = (GameObject) Resources.Load(pathName + _grassName);
		// The tile width is taken as twice the width of the first child's sprite bounds.
		grassSize = grassPrefab.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x*2;
		
		grassList = new List<GameObject>();
		
		for(int i = -1; i <= 2; i ++){
			GameObject oneGrass = Instantiate(grassPrefab) as GameObject;
			oneGrass.transform.parent = transform;
			oneGrass.name = grassPrefab.name;
			oneGrass.transform.position = new Vector3(i * grassSize, oneGrass.transform.position.y, oneGrass.transform.position.z);
			grassList.Add(oneGrass);
		}
		
		_recycleX = grassList[1].transform.position.x;
		
		InvokeRepeating("UpdatePos", 3f, 0.5f);
	}

    public void addNewGrass(){
        _grassCounter++;
        GameObject oneGrass = grassList[0];
        grassList.RemoveAt(0);
        // Initial placement sets world x, while recycling sets local x relative to this object.
        // With a width of 10, tiles start at -10, 0, 10 and 20, and the first recycle moves the
        // -10 tile to 30.
        oneGrass.transform.localPosition = new Vector3(grassSize * _grassCounter, oneGrass.transform.localPosition.y, oneGrass.transform.localPosition.z);
        grassList.Add(oneGrass);

        // The threshold moves to the new second tile, which is 10 after the first recycle in that
        // example.
        _recycleX = grassList[1].transform.position.x;
    }
	
}
