/*
 * A singleton that tracks the current and next scene and loads scenes in three ways. The first is
 * a plain async load. The second runs the transition in, loads the scene synchronously in
 * onSceneSwap and then runs the transition out. The third loads the scene additively and
 * asynchronously, runs the transition in, then destroys the objects tagged "ToDestroy" and runs
 * the transition out. Update mirrors the progress of the pending async load into progress. Both
 * transition overloads throw a UnityException when the transition is null.
 */
using UnityEngine;
using System.Collections;

public class SceneManager : Singleton<SceneManager> {

    string _currentScene;
    string _nextScene;
    ITransition _currentTransition;
    GameObject[] _objectsToDestroy;
    AsyncOperation _currentLoadOperation;

    [HideInInspector]
    public float progress;

    void Awake() {
        _currentScene = Application.loadedLevelName;
        _nextScene = string.Empty;
    }

    public void ChangeScene(string sceneName) {
        _currentScene = sceneName;
        _nextScene = string.Empty;
        Application.LoadLevelAsync(sceneName);
    }


    public void ChangeScene(string sceneName, ITransition transition) {
        if(transition == null)
            throw new UnityException("Transition not defined");

        _nextScene = sceneName;
        _currentTransition = transition;
        _currentTransition.finishInHandler += onSceneSwap;
        _currentTransition.TransitionIn();
    }

    public void ChangeSceneAdditively(string sceneName, ITransition transition) {
        if(transition == null)
            throw new UnityException("Transition not defined");

		Application.backgroundLoadingPriority = ThreadPriority.High;

        _nextScene = sceneName;
        _currentTransition = transition;
        // The "ToDestroy" objects are captured before loading starts, so objects from the incoming
        // scene are not in this list.
        _objectsToDestroy = GameObject.FindGameObjectsWithTag("ToDestroy");

        StartCoroutine(loadAdditively());
    }

    void onSceneSwap() {
        // The scene is replaced while the transition covers the screen, and only then is the
        // transition out started.
        Application.LoadLevel(_nextScene);
        _currentTransition.TransitionOut();

        _currentScene = _nextScene;
        _nextScene = string.Empty;
    }

    void Update() {
        if(_currentLoadOperation != null) {
            progress = _currentLoadOperation.progress;
        }
    }

    IEnumerator loadAdditively() {
		Debug.Log(_nextScene);
        _currentLoadOperation = Application.LoadLevelAdditiveAsync(_nextScene);

        // Polls the load every 0.25 s, and Update reports its progress in the meantime.
        while(!_currentLoadOperation.isDone) {
            yield return new WaitForSeconds(0.25f);
        }
        yield return _currentLoadOperation;
        
        _currentTransition.finishInHandler += onSceneSwapWithCleanUp;
        _currentTransition.TransitionIn();
    }

    void onSceneSwapWithCleanUp() {
        _currentLoadOperation.allowSceneActivation = true;
        // Clearing the operation stops Update from overwriting progress.
        _currentLoadOperation = null;

        foreach(GameObject obj in _objectsToDestroy) {
            Destroy(obj);
        }
        _objectsToDestroy = null;

        _currentTransition.TransitionOut();
        _nextScene = string.Empty;
    }

}
