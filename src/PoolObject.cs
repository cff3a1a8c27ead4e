/*
 * Keeps a list of WorldObject placement records for one prefab name, builds a capped set of
 * inactive instances of that prefab under "-ObstacleContainer", and hands the records out to those
 * instances. Records are added with addElementToList, and they must be in place before
 * endInitPoolObject runs, because createPoolObject reads elements.Count. endInitPoolObject sorts
 * the records by x, creates the instances, places them at the first records, activates them and
 * drops the records it used. readNextElement then places a recycled instance at the leftmost
 * remaining record, or destroys the instance once no records are left. removePoolObjecs empties
 * both lists and destroys the container children named _name.
 */
using UnityEngine;
using System.Collections.Generic;
using System; 

using System.Text.RegularExpressions;


public class PoolObject : ScriptableObject {

	public string _name;
	
	/// <summary>
	/// Default instance cap; createPoolObject overrides it for dust prefabs and then lowers it to
	/// the number of records.
	/// </summary>
	public int _maxElements = 10;

	private GameObject _obstacleContainer;
	private static string pathName = "Prefabs/PoolObject/";

	public List<GameObject> poolPrefabs {get; set;}

	public List<WorldObject> elements {get; set;}
	
	public void addElementToList(WorldObject wo) {
		if(elements == null) elements = new List<WorldObject>();
		
		elements.Add(wo);
	}


	private void createPoolObject(string prefabName){
		_obstacleContainer = GameObject.Find("-ObstacleContainer");
		
		// IsMatch is not anchored, so any name containing DUST followed by a digit gets a cap of
		// 40, and the exact name "Dust" gets 70. For example, "Dust" with 25 records gives min(70,
		// 25) = 25 instances, while another prefab with 25 records keeps min(10, 25) = 10.
		if(Regex.IsMatch(prefabName, GameConst.DUST+@"\d{1}")){
          _maxElements = 40; 
        }
		
		if(prefabName == "Dust"){
          _maxElements = 70; 
        }
		
		_maxElements = Mathf.Min(_maxElements, elements.Count);
		
		for(int i=0; i<_maxElements; i++){

			GameObject prefab = (GameObject) Resources.Load (pathName+prefabName);
			GameObject newObject = (GameObject) GameObject.Instantiate(prefab);
			newObject.transform.parent = _obstacleContainer.transform;
			newObject.name = prefabName;
			newObject.SetActive(false);
			
			// When several instances carry this tag, the last one created is the one left in
			// GameConst.specialCharacter.
			if(newObject.tag == "SpecialCharacter") 
				GameConst.specialCharacter = newObject;
			
			if(poolPrefabs == null)	poolPrefabs = new List<GameObject>();
			
			poolPrefabs.Add(newObject);
		}
	}
	
	/// <summary>
	/// Only children whose name equals _name are destroyed, matching the name that createPoolObject
	/// gives each instance.
	/// </summary>
	public void removePoolObjecs() {

		elements.Clear();
		poolPrefabs.Clear();
		
		
		// Walks from the last child down to the first so that the indices still to be visited are
		// unaffected by removals.
		for (int i = _obstacleContainer.transform.childCount - 1; i >= 0; i--) {
			
			if(_obstacleContainer.transform.GetChild(i).name == _name) {
				Destroy(_obstacleContainer.transform.GetChild(i).gameObject);
			}
		}
	}
	
	/// <summary>
	/// Because sortList orders the records by x, elements[0] is always the leftmost placement not
	/// yet used.
	/// </summary>
	public void readNextElement(GameObject nextElement){
		if (elements.Count > 0){
			
			nextElement.transform.localPosition = elements[0].Position;
			nextElement.transform.localScale = elements[0].Scale;
			nextElement.transform.eulerAngles = elements[0].Rotation;
			
			if(nextElement.CompareTag(GameConst.OBSTACLE_TAG) || nextElement.CompareTag(GameConst.OBSTACLE_BACK_TAG)) {
				// A layer of -99 keeps the prefab's own sorting order.
				if(elements[0].layer != -99) {
					SpriteRenderer[] sprites = nextElement.GetComponentsInChildren<SpriteRenderer>();
					for(int i = 0; i < sprites.Length; i++) {
						sprites[i].sortingOrder = elements[0].layer;
					}
				}
			}
			
			if(nextElement.tag.Equals("Dust")||Regex.IsMatch(nextElement.tag, GameConst.DUST_TAG+@"\d{1}")) {
				nextElement.GetComponent<DustController>().dustGroup = elements[0].dustGroup;
			}
			else if(nextElement.tag.Equals("Obstacle")){
				nextElement.GetComponent<ObstacleController>().isHit = false;
			}
			else if(nextElement.tag.Equals("Hurricane")) {
				nextElement.GetComponent<BoxCollider2D>().isTrigger = true;
			}

            else if(nextElement.tag.Equals(GameConst.SHOOTING_STAR_TAG)) {

                // Only shooting stars are switched on here; other tags are left to their
                // controllers.
                nextElement.SetActive(true);
            }
			
			if(nextElement.GetComponent<SplineObjectComponent>() != null){				
				nextElement.GetComponent<SplineObjectComponent>().initialize(elements[0].TweenSpeed, elements[0].TweenVector);
			}
			
			// Consumes the record so that the next call takes the following one.
			elements.RemoveAt(0);
		}else{
			// Once the records run out, a recycled instance is destroyed instead of being reused.
			Destroy (nextElement);
		}
	}

	public void endInitPoolObject() {
		// Sorting before creation means the initial instances receive the leftmost placements.
		sortList();

		int count = 0;
		createPoolObject(_name);
		
		foreach (GameObject go in poolPrefabs) {
			// Stops when there are fewer records than instances in poolPrefabs.
			if(elements.Count == count) break;
			
			go.transform.localPosition = elements[count].Position;
			go.transform.localScale = elements[count].Scale;
			go.transform.eulerAngles = elements[count].Rotation;
			
			if(go.CompareTag(GameConst.DUST_TAG) || Regex.IsMatch(go.tag, GameConst.DUST_TAG+@"\d{1}")){
				go.GetComponent<DustController>().dustGroup = elements[count].dustGroup;
			}
			if(go.CompareTag(GameConst.OBSTACLE_TAG) || go.CompareTag(GameConst.OBSTACLE_BACK_TAG)) {
				if(elements[count].layer != -99) {
					// Only direct children get the sorting order here, whereas readNextElement
					// applies it to every SpriteRenderer in the hierarchy.
					for(int i = 0; i < go.transform.childCount; i++) {
						if(go.transform.GetChild(i).GetComponent<SpriteRenderer>() != null)
							go.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = elements[count].layer;
					}
				}
			}
			
			
			go.SetActive(true);
			
			if(go.GetComponent<SplineObjectComponent>() != null){				
				go.GetComponent<SplineObjectComponent>().initialize(elements[count].TweenSpeed,elements[count].TweenVector);
			}
			
			count++;
		}
		
		// Drops the records already applied, so readNextElement continues from record number
		// count.
		elements.RemoveRange(0, count);
	}
	
	private void sortList() {
		// Ascending x: a record at x = 2 sorts before one at x = 7.
		elements.Sort( delegate(WorldObject element_1, WorldObject element_2) {
			return element_1.Position.x.CompareTo(element_2.Position.x);
		});
	}
}
