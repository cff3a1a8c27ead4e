/*
 * Fades a full-screen overlay of fadeColor in or out, drawn with IMGUI from a 1x1 texture.
 * TransitionIn and TransitionOut build matching start and end colors and pass them to setFade,
 * which stores the color change per second, the remaining time and the handlers, then fires the
 * start handler. OnGUI moves the color by deltaTime on each repaint and, once time is used up,
 * clears the fading flag and calls the finish handler. A call made while a fade is running is
 * ignored.
 */
using UnityEngine;

public class FadeTransition : MonoBehaviour, ITransition
{
	 
	private Texture2D _overlay;
	public float fadeTime = .25f;
	private float _alpha;
	private Color _currentColor;
	private Color _deltaColor;
	private bool _isFading;
	private float _currentTime;
	
	public Color fadeColor = new Color(0, 0 ,0);
	public int depthOfGUI = -1000;

	private GUIStyle _GUIStyle = new GUIStyle();
	
	public event OnTrasitionDelegate startInHandler;
	public event OnTrasitionDelegate finishInHandler;
	public event OnTrasitionDelegate startOutHandler;
	public event OnTrasitionDelegate finishOutHandler;
	
	private event OnTrasitionDelegate _currentStartHandler;
	private event OnTrasitionDelegate _currentFinishHandler;
	
	private void Awake()
	{
		_overlay = new Texture2D(1,1);
		_GUIStyle.normal.background = _overlay;
	}
	
	public void TransitionIn()
	{
		var start	= new Color(fadeColor.r, fadeColor.g, fadeColor.b , 0);
		var final 	= new Color(fadeColor.r, fadeColor.g, fadeColor.b , 1);
		
		setFade(start , final , startInHandler , finishInHandler);
	}
	
	public void TransitionOut()
	{
		var start	= new Color(fadeColor.r, fadeColor.g, fadeColor.b , 1);
		var final 	= new Color(fadeColor.r, fadeColor.g, fadeColor.b , 0);
		
		setFade(start , final , startOutHandler , finishOutHandler);
	}
	
	private void setFade(Color start , Color final , OnTrasitionDelegate startDelegate , OnTrasitionDelegate finalDelegate){
		
		if (_isFading) return;
		
		_currentStartHandler 	= null;
		_currentFinishHandler 	= null;
		
		_currentStartHandler 	+= startDelegate;
		_currentFinishHandler 	+= finalDelegate;
		
		// With fadeTime 0.25, an alpha going from 0 to 1 changes by 1 / 0.25 = 4 per second.
		_deltaColor 	= (final - start) / fadeTime;
		_currentColor 	= start;		
		_currentTime 	= fadeTime ;
		_isFading 		= true;
		
		if (_currentStartHandler != null) _currentStartHandler();
	}
	
	private void OnGUI()
	{
		GUI.depth = depthOfGUI;
		// OnGUI runs for every GUI event of a frame; the fade steps and draws once, on Repaint.
		if (Event.current.type != EventType.Repaint) return;
		_overlay.SetPixel(0, 0, _currentColor);
		_overlay.Apply();
		
		if (_currentTime > 0)
		{
			_currentColor += _deltaColor * Time.deltaTime;
			_currentTime -= Time.deltaTime;
		}else{
			_currentTime = 0;
		}
		
		// A step can push _currentTime below zero, so the else branch sets it to exactly 0 and the
		// finish handler runs on a later repaint.
		if (_isFading && _currentTime == 0)
		{
			_isFading 	= false;
			if (_currentFinishHandler != null) _currentFinishHandler();
		}
		// The overlay is drawn while idle too, so after TransitionIn it stays opaque.
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height ) , _overlay , _GUIStyle);
	}
}
