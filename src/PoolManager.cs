/*
 * Keeps one PoolObject per object name and routes registration, returns and removal to it.
 * Instance creates a host GameObject when none exists. Awake keeps only the first instance and
 * destroys duplicate components.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManager : MonoBehaviour {
	private static PoolManager instance;

	public GameObject obstacleContainer;
	
	public Dictionary<string, PoolObject> _poolDictionary;

	[HideInInspector]
	public Dictionary<int, int> dustGroupCount = new Dictionary<int, int>();

	public Dictionary<int, int> dustGroupCountAll = new Dictionary<int, int>();
	
	public static PoolManager Instance {
		get {
			if(instance == null) {
				GameObject go = new GameObject("PoolManager");
				instance = go.AddComponent<PoolManager>();
			}

			return instance;
		}
	}

	private void Awake() {
		if(instance == null) {
			instance = this;
			
			_poolDictionary = new Dictionary<string, PoolObject>();
			
		} else if(instance != this) {
			Destroy(this);
		}
	}

	public void addObjectToDictionary(WorldObject wo) {

		// A pool is created the first time an object with a given Name is registered.
		if(_poolDictionary.ContainsKey(wo.Name)) {
			_poolDictionary[wo.Name].addElementToList(wo);
		} else {
			_poolDictionary[wo.Name] = ScriptableObject.CreateInstance<PoolObject>();
			_poolDictionary[wo.Name]._name = wo.Name;
			_poolDictionary[wo.Name].addElementToList(wo);
		}
	}

	public void endInitialization() {
		foreach(string obstacleName in _poolDictionary.Keys) {
			_poolDictionary[obstacleName].endInitPoolObject();
		}
	}
	
	/// <summary>
	/// Any 2D collider entering this object's trigger is sent back to its pool.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D collider) {
		backToPool(collider.gameObject);
	}

	public void backToPool(GameObject poolObject) {

		// The lookup uses the GameObject's name, so only objects whose name equals a registered
		// WorldObject.Name are returned; others are ignored.
		if(_poolDictionary.ContainsKey(poolObject.name)) {
			_poolDictionary[poolObject.name].readNextElement(poolObject);
		}
	}

	public void removeFromPool(string name) {

		if(_poolDictionary.ContainsKey(name)) {
			_poolDictionary[name].removePoolObjecs();
			_poolDictionary.Remove(name);
		}
	}
}
