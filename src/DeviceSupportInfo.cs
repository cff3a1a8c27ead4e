/*
 * Chooses a graphics pack name and a layout name for the device. Callers register packs with
 * AddResolution and layouts with AddLayout, then call Check. The choices go into static fields, so
 * after that GraphicPrefix and LayoutPrefix give the same answer to every caller.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeviceSupportInfo : MonoBehaviour 
{
	public const int LANDSCAPE = 0;
	public const int PORTRAIT = 1;
	
	public int orientation;

	Dictionary<string, ResolutionInfo> _resolutions = new Dictionary<string, ResolutionInfo>();
	Dictionary<string, float> _layouts = new Dictionary<string, float>();

    static string _highestResolutionPrefix = string.Empty;
	static string _graphicPrefix;
	static string _layoutPrefix;
	float _highestResolutionHeight;

	struct ResolutionInfo
	{
		public int width;
		public int height;
		public int minTextureSize;
		public int minSystemMemorySize;
		
		public ResolutionInfo (int width, int height, int minTextureSize, int minSystemMemorySize)
		{
			this.width = width;
			this.height = height;
			this.minTextureSize = minTextureSize;
			this.minSystemMemorySize = minSystemMemorySize;
		}
	}

    public void Check()
	{
		checkResoultion();
		checkLayout();
	}

	public void AddResolution (int width, int height, string resolutionName, int minTextureSize, int minSystemMemorySize)
	{
		if (width == 0 || height == 0 || resolutionName == null)
			throw new UnityException("Wrong resoultion data");
		// Dictionary.Add throws if the name was already registered.
		_resolutions.Add(resolutionName, new ResolutionInfo(width, height, minTextureSize, minSystemMemorySize));
		// Only a strictly taller height replaces the default, so on a tie the first registered
		// pack keeps it.
		if (_highestResolutionHeight < height)
		{
			_highestResolutionHeight = height;
			_highestResolutionPrefix = resolutionName;
		}
	}

	public void AddLayout (float ratio, string layoutName)
	{
		if (ratio == 0 || layoutName == null)
			throw new UnityException("Wrong layout data");
		_layouts.Add(layoutName, ratio);
	}

	/// <summary>
	/// Picks the layout whose ratio is closest to the screen's long side over its short side. A
	/// 1920x1080 landscape screen gives 1.778, so a layout of 1.78 beats one of 1.33. With no
	/// layouts, the prefix is left as it was.
	/// </summary>
	void checkLayout ()
	{
		float deltaRatioMin = float.MaxValue;
		float deltaRatio = 0;
		float ratio = 0;
		if (orientation == LANDSCAPE)
			ratio = (float)Screen.width / Screen.height;
		else
			ratio = (float)Screen.height / Screen.width;
		
		foreach (KeyValuePair<string, float> layoutPair in _layouts) 
		{
			deltaRatio = Mathf.Abs(ratio - layoutPair.Value);
			if (deltaRatio < deltaRatioMin)
			{
				deltaRatioMin = deltaRatio;
				_layoutPrefix = layoutPair.Key;
			}
		}
	}

	void checkResoultion ()
	{
		_graphicPrefix = _highestResolutionPrefix;
		float screenValue = (orientation == LANDSCAPE) ? Screen.height : Screen.width;
		int maxTextureSize = SystemInfo.maxTextureSize;
		int systemMemorySize = SystemInfo.systemMemorySize;
		bool firstPack = true;
		float lastHeight = 0;

		foreach (KeyValuePair<string, ResolutionInfo> pair in _resolutions) 
		{
			float height = pair.Value.height;
			int minTextureSize = pair.Value.minTextureSize;
			int minSystemMemorySize = pair.Value.minSystemMemorySize;
			
			// A pack is skipped when it needs more texture size or memory than the device has,
			// when it is shorter than the last accepted pack, or, once a first pack is accepted,
			// when it is taller than the screen. The last pack not skipped wins, so packs of 640
			// then 1280 on a 1080 screen give the 640 one.
			bool skipPack = (screenValue < height && !firstPack) || 
					lastHeight > height ||
					maxTextureSize < minTextureSize ||
					systemMemorySize < minSystemMemorySize;
			
			if (!skipPack)
			{
				firstPack = false;
				lastHeight = height;
				_graphicPrefix = pair.Key;
			}
		}	
	}
	
	public static string GraphicPrefix
	{
		get 
		{
			if (!string.IsNullOrEmpty(_graphicPrefix))
				return _graphicPrefix;
			return _highestResolutionPrefix;
		}
	}
	
	public static string LayoutPrefix
	{
		get 
		{
			if (!string.IsNullOrEmpty(_layoutPrefix))
				return _layoutPrefix;
			return string.Empty;
		}
	}
}
