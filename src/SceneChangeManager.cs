/*
 * Queues two SceneChange tasks: first a normal switch to the "Loader" scene, then an additive load
 * of the requested scene, passed to TaskManager with 0 and 1 as their second argument. It then
 * unloads unused assets, forces a garbage collection and clears the pause flag.
 */
using UnityEngine;
using System;

public class SceneChangeManager : MonoBehaviour {
    
    TaskManager _taskManager;
    GameObject _mainObject;

    public void SwapScene(string newScene) {
        _mainObject = GameObject.Find("-GameController");
        
        SceneChange swapScene = _mainObject.AddComponent<SceneChange>();
        swapScene.additively = false;
        swapScene.newScene = "Loader";

        SceneChange loadScene = _mainObject.AddComponent<SceneChange>();
        loadScene.additively = true;
        loadScene.newScene = newScene;
        
        _taskManager = _mainObject.GetComponent<TaskManager>();
        _taskManager.AddTask(swapScene, 0, -1);
        _taskManager.AddTask(loadScene, 1, -1);
        _taskManager.StartTasks();
		
		Resources.UnloadUnusedAssets();
    	GC.Collect();
		
		GameConst.GAME_PAUSE = false;

    }
}
