using System;
using UnityEngine;

/// <summary>
/// A boost that, when available, points up to two arrows at the level's Trumptus-tagged parts and
/// makes each part's "Glow" child visible. afterInit finds the parts and turns the first two arrows
/// on. Update turns each arrow toward its part and fades it by distance. An arrow is hidden once
/// its part is gone.
/// </summary>
public class TrumptusBoost : Boost
{
    private PlayerController _playerController;
    GameObject _arrow1;
    GameObject _arrow2;
    GameObject[] trumptusParts;

    /// <summary>
    /// Used in Update as divisors for the arrow's fade.
    /// </summary>
    private const int MAX_DISTANCE_LEFT = 70;
    private const int MAX_DISTANCE_RIGHT = 2;
    SpriteRenderer arrowSprite1;
    SpriteRenderer arrowSprite2;
    

    public TrumptusBoost(BoostModel model, bool isAvailable, PlayerController playerController, GameObject arrow1, GameObject arrow2)
        : base(model, isAvailable)
    {
        _playerController = playerController;
        _arrow1 = arrow1;
        _arrow2 = arrow2;
    }

    /// <summary>
    /// These default to 0 and are not assigned anywhere here, so both arrows start fully
    /// transparent.
    /// </summary>
    float alpha1;
    float alpha2;

    public override void afterInit()
    {
        if (_isAvailable)
        {
            // FindGameObjectsWithTag returns only active objects. Glow is turned on for every part
            // found, though only the first two get arrows.
            trumptusParts = GameObject.FindGameObjectsWithTag(GameConst.TRUMPTUS_TAG);
            for (int i = 0; i < trumptusParts.Length;i++)
            {
                if (i == 0)
                {
                    _arrow1.SetActive(true);
                    arrowSprite1 = _arrow1.GetComponentInChildren<SpriteRenderer>();
                    arrowSprite1.color = new Color(1, 1, 1, alpha1);
                }
                else if ( i == 1)
                {
                    _arrow2.SetActive(true);
                    arrowSprite2 = _arrow2.GetComponentInChildren<SpriteRenderer>();
                    arrowSprite2.color = new Color(1, 1, 1, alpha2);
                }
                trumptusParts[i].transform.FindChild("Glow").gameObject.SetActive(true);
            }
        }
    }

    public override void Update()
    {
        if (_isAvailable)
        {
            // Only indices 0 and 1 are handled. Any further parts get no arrow.
            for (int i = 0; i < trumptusParts.Length; i ++)
            {
                if (i == 0)
                {
                    // A destroyed Unity object compares equal to null, so a collected part hides
                    // its arrow.
                    if (trumptusParts[i] != null)
                    {
                        Vector3 partToArrow = _arrow1.transform.position - trumptusParts[i].transform.position;
                        Vector3 partToArrowDirection = partToArrow;
                        partToArrowDirection.Normalize();
                        // The angle is that of the vector from the part to the arrow. Subtracting
                        // 180 turns the arrow toward the part. A part straight to the arrow's
                        // right gives 180, so the rotation is 0.
                        float angleBetween = Mathf.Atan2(partToArrowDirection.y, partToArrowDirection.x) * Mathf.Rad2Deg;
                        // Rotate 
                        _arrow1.transform.rotation = Quaternion.Euler(0f, 0f, angleBetween - 180);

                        float distance = Vector2.Distance(_arrow1.transform.position, trumptusParts[i].transform.position);

                        // When the part is more than 2 units left of the arrow, alpha is 1 -
                        // distance/2. Distance is at least that x gap, so the alpha is below zero.
                        // Otherwise, within 70 units, alpha is 1 - distance/70: 35 units gives
                        // 0.5. At 70 or more the alpha keeps its last value.
                        if (partToArrow.x > MAX_DISTANCE_RIGHT)
                        {
                            arrowSprite1.color = new Color(1, 1, 1, 1 - (distance / MAX_DISTANCE_RIGHT));
                        }
                        else if (distance < MAX_DISTANCE_LEFT) 
                            arrowSprite1.color = new Color(1, 1, 1, 1 - (distance / MAX_DISTANCE_LEFT));
                    }
                    else
                        _arrow1.SetActive(false);
                }
                else if (i == 1)
                {
                    if (trumptusParts[i] != null)
                    {
                        Vector3 partToArrow = _arrow2.transform.position - trumptusParts[i].transform.position;
                        Vector3 partToArrowDirection = partToArrow;
                        partToArrowDirection.Normalize();
                        float angleBetween = Mathf.Atan2(partToArrowDirection.y, partToArrowDirection.x) * Mathf.Rad2Deg;
                        // Rotate 
                        _arrow2.transform.rotation = Quaternion.Euler(0f, 0f, angleBetween - 180);

                        float distance = Vector2.Distance(_arrow2.transform.position, trumptusParts[i].transform.position);

                        // Same fade rules as the first arrow.
                        if (partToArrow.x> MAX_DISTANCE_RIGHT)
                        {
                            arrowSprite2.color = new Color(1, 1, 1, 1 - (distance / MAX_DISTANCE_RIGHT));
                        }
                        else if (distance < MAX_DISTANCE_LEFT)
                            arrowSprite2.color = new Color(1, 1, 1, 1 - (distance / MAX_DISTANCE_LEFT));
                    }
                    else
                        _arrow2.SetActive(false);
                }
            }
        }
    }
}
