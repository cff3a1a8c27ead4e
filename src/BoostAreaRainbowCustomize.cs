/*
 * Holds three sprites that show the colours of boost slots 0, 1 and 2. Both setters ignore any
 * other index. Start paints all three sprites with the default colour, and getRainbowColors
 * returns the current colours in slot order.
 */
using UnityEngine;

public class BoostAreaRainbowCustomize : MonoBehaviour {

	public UISprite color1Sprite;
	public UISprite color2Sprite;
	public UISprite color3Sprite;

	// Use this for initialization
	void Start () {

		color1Sprite.color = GameConst.rainbowDefaultColor;
		color2Sprite.color = GameConst.rainbowDefaultColor;
		color3Sprite.color = GameConst.rainbowDefaultColor;
	}

	public void setDefaultColor(int number)
	{
		switch(number)
		{
			case 0:
				color1Sprite.color = GameConst.rainbowDefaultColor;
				break;
			case 1:
				color2Sprite.color = GameConst.rainbowDefaultColor;
				break;
			case 2:
				color3Sprite.color = GameConst.rainbowDefaultColor;
				break;
		}
	}

	public void setColor(int number, Color color)
	{
		switch(number)
		{
			case 0:
				color1Sprite.color = color;
				break;
			case 1:
				color2Sprite.color = color;
				break;
			case 2:
				color3Sprite.color = color;
				break;
		}
	}

	public Color[] getRainbowColors()
	{
		// Returns a new array read from the sprites at call time.
		Color[] colors = {color1Sprite.color, color2Sprite.color, color3Sprite.color};
		return colors;
	}
}
