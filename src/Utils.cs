/*
 * Shared helpers for creating empty objects, random points inside colliders, Catmull-Rom curves
 * and sorting transforms by distance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public static class Utils {

	public static GameObject CreateEmpty(Transform parent)
	{
		var obj = new GameObject ();
		if (parent) {
			obj.transform.parent = parent;
            // With a parent, the object is placed at the parent's position and named after it with
            // _t appended.
            obj.transform.position = parent.position;
            obj.name = parent.name + "_t";
		}
        return obj;
	}

	public static Vector3 RandomVector3(float range)
    {
        return new Vector3(Random.Range(-range, range), Random.Range(-range, range), Random.Range(-range, range));
    }

    /// <summary>
    /// A ray cast from point toward the bounds centre hits this collider's surface only when the
    /// point starts outside it, so no hit is read as inside.
    /// </summary>
    public static bool IsInside(Collider test, Vector3 point)
    {
        Vector3 center = test.bounds.center;

        Vector3 direction = center - point;
        Ray ray = new Ray(point, direction);
        RaycastHit hitInfo;
        bool hit = test.Raycast(ray, out hitInfo, direction.magnitude);
        return !hit;
    }
   

    public static Vector3 GetRandomPositionInsideCollider(Collider col)
    {
        var cent = col.bounds.center;
        var pos = cent + new Vector3(Random.Range(-col.bounds.size.x / 2, col.bounds.size.x / 2), Random.Range(-col.bounds.size.y / 2, col.bounds.size.y / 2), Random.Range(-col.bounds.size.z / 2, col.bounds.size.z / 2));

        // Samples the bounding box and retries recursively until a sample passes IsInside.
        if (IsInside(col, pos))
            return pos;
        return GetRandomPositionInsideCollider(col);
    }

    /// <summary>
    /// Uniform Catmull-Rom: an _i of 0 returns _P1 and an _i of 1 returns _P2.
    /// </summary>
    public static Vector3 CatmullRom( Vector3 _P0, Vector3 _P1, Vector3 _P2, Vector3 _P3, float _i )
	{
		return 0.5f * ( 2*_P1 + (-_P0 + _P2) * _i + (2*_P0 - 5*_P1 + 4*_P2 - _P3) * _i*_i + (-_P0 + 3*_P1 - 3*_P2 + _P3) * _i*_i*_i);
	}

    #region TransformDistanceCompararer
    public class TransformDistanceCompararer : Comparer<Transform>
    {
        public Vector3 position;

        public TransformDistanceCompararer(Vector3 pos)
        {
            position = pos;
        }

        /// <summary>
        /// Squared distances sort in the same order as distances, without a square root.
        /// </summary>
        public override int Compare(Transform x, Transform y)
        {

            float magX = (position - x.position).sqrMagnitude;
            float magY = (position - y.position).sqrMagnitude;
            return magX.CompareTo(magY);
        }
    }
    #endregion
    


}
