/*
 * On click, stores the popup list's selected level as GameConst.levelName. When that name isn't
 * empty, it queues two SceneChange tasks on the TaskManager of the -GameController object: a plain
 * load of Loader, then an additive load of the game scene. It then clears the pause flag.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {

    public UIPopupList levelList;

    private TaskManager _taskManager;
    private GameObject _mainObject;

	void OnClick()
	{
        GameConst.levelName = levelList.value;

        if (GameConst.levelName != string.Empty)
        {
            _mainObject = GameObject.Find("-GameController");

            SceneChange changeToLoader = _mainObject.AddComponent<SceneChange>();
            changeToLoader.additively = false;
            changeToLoader.newScene = "Loader";

            SceneChange changeGame = _mainObject.AddComponent<SceneChange>();
            changeGame.additively = true;
            changeGame.newScene = GameConst.SCENE_GAME;

            _taskManager = _mainObject.GetComponent<TaskManager>();

            _taskManager.AddTask(changeToLoader, 0, -1);
            _taskManager.AddTask(changeGame, 2, -1);

            _taskManager.StartTasks();

            GameConst.GAME_PAUSE = false;
        
        }
	}
}
