/*
 * Gives a heading in the XZ plane, measured from world +X and in degrees by default. Acos alone
 * covers 0 to 180, so a direction with negative z is returned as 360 minus that angle: forward
 * (0,0,-1) gives 360 - 90 = 270. One overload uses a transform's forward vector, the other the
 * direction between two points.
 */
using UnityEngine;

public static class FMathExtension  {

	public static float determineLookAtAngleTo360AccordingToXWorldAxis(Transform pObject, bool pInDegree = true)
	{
		float toDegreeOrRadian = (pInDegree) ? Mathf.Rad2Deg : 1f;
		Vector3 lPos = pObject.position.normalized;
		Vector3 lForward = pObject.forward.normalized;
		Vector2 lForward2D = new Vector2(lForward.x,lForward.z);
		lForward2D.Normalize ();
		if (lPos.z + lForward.z < lPos.z)
			return 360-(Mathf.Acos(lForward2D.x)*toDegreeOrRadian);
		return (Mathf.Acos(lForward2D.x)*toDegreeOrRadian);
	}

	public static float determineLookAtAngleTo360AccordingToXWorldAxis(Vector3 pRelativeToPoint ,Vector3 pLookAtPos,bool pInDegree = true)
	{
		float toDegreeOrRadian = (pInDegree) ? Mathf.Rad2Deg : 1f;
		Vector3 lPos = pRelativeToPoint;
		Vector3 lForward = pLookAtPos - pRelativeToPoint;
		Vector2 lForward2D = new Vector2(lForward.x,lForward.z);
		lForward2D.Normalize ();
		if (lPos.z + lForward.z < lPos.z)
			return 360-(Mathf.Acos(lForward2D.x)*toDegreeOrRadian);
		return (Mathf.Acos(lForward2D.x)*toDegreeOrRadian);
	}

}
