/*
 * Attaches a pooled object to the scrolling background once it passes a scene marker. Start caches
 * the "-AttachToBGCollider" marker, the background container and the object's x offset within one
 * background tile. Each pool update checks whether the object's x minus _offset has moved left of
 * the marker. The first time it has, the object is placed at that same offset inside the tile
 * after the last background tile and parented under the container, so it scrolls with it. Its
 * particle systems, stopped in Init, then start playing.
 */
using UnityEngine;

public class AttachedToBGController : PoolObjectController 
{
	
	private BackgroundController _backgroundContainer;
	private bool moveWithBG;

	private float objectXInBG;

	private Transform activatePoint;
    private ParticleSystem[] particles;

	public override void Start()
	{

		activatePoint = GameObject.Find("-AttachToBGCollider").transform;
		_backgroundContainer = GameObject.Find("-BackgroundContainer").GetComponent<BackgroundController>();
		// Offset within one tile, kept so the object lands at the same spot in the next tile: x 25
		// with tile size 20 gives 5. C# % keeps the sign of the left side, so a negative x gives a
		// negative offset.
		objectXInBG = transform.position.x % _backgroundContainer.getBackgroundSize();

		moveWithBG = false;
		base.Start();

	}

	protected override void Init()
	{
		base.Init();

        foreach (SpriteRenderer sprite in _sprites)
		{
			sprite.sortingLayerName = "AttachedToBG";
		}

        particles = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem particle in particles)
        {
            particle.Stop(true);
        }
	}
	
	
	/// <summary>
	/// Example: last tile at x 40, tile size 20, offset 5 puts the object at 65. Setting moveWithBG
	/// stops PoolObjectUpdate from calling this a second time.
	/// </summary>
	private void attachetToBackground()
	{
		gameObject.transform.position = new Vector3(_backgroundContainer.getLastBackgroundPositionX() + _backgroundContainer.getBackgroundSize() + objectXInBG, gameObject.transform.position.y, transform.position.z);
		moveWithBG = true;
		gameObject.transform.parent = _backgroundContainer.transform;

        foreach (ParticleSystem particle in particles)
        {
            particle.Play(true);
        }
		
	}

    protected override void PoolObjectUpdate()
    {
        base.PoolObjectUpdate();
        
		// The activatePoint null check also covers Start not having run yet, since it is assigned
		// there.
		if (!moveWithBG && activatePoint != null)
		{
            if (trans.position.x - _offset < activatePoint.position.x)
			{
				attachetToBackground();
			}
		}
	}
		
	
}
