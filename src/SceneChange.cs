/*
 * A task that changes scene through SceneManager using a transition component added to
 * "-GameController": SceneFadeTranstion for additive loads and FadeTransition otherwise. When the
 * transition finishes fading out, clearTransition raises complete and then destroys the transition
 * and this component.
 */
using UnityEngine;

public class SceneChange : MonoBehaviour, ITask {
    public event OnTaskDelegate complete;
    public event OnTaskDelegate fail;

    public string newScene;
    private SceneManager _sceneManager;
    private ITransition _transition;
    public bool additively;
    private GameObject _mainObject;

    void Awake() {
       _mainObject = GameObject.Find("-GameController");
        _sceneManager = _mainObject.GetComponent<SceneManager>();
    }

    public void Execute() {
		if(additively) {
			_transition = _mainObject.AddComponent<SceneFadeTranstion>() as ITransition;
			_sceneManager.ChangeSceneAdditively(newScene, _transition);
		}else{
			_transition = _mainObject.AddComponent<FadeTransition>() as ITransition;
			_sceneManager.ChangeScene(newScene, _transition);
		}
		
        _transition.finishOutHandler += clearTransition;
    }

    void clearTransition() {
        // Listeners are notified before the transition component and this component are destroyed.
        if(complete!=null) complete(this);
        Destroy(_transition as MonoBehaviour);
        Destroy(this);
    }
}
