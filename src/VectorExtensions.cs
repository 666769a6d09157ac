/*
 * Extension methods that build a new Vector3 from chosen components. The one-argument forms keep
 * the named axes and set the rest to zero. The replacement forms keep the named axes and take the
 * others from the replacement vector.
 */
using UnityEngine;

public static class VectorExtensions
{


	/// <summary>
	/// For example (1,2,3).X() returns (1,0,0).
	/// </summary>
	public static Vector3 X(this Vector3 vec)
	{
		return new Vector3 (vec.x, 0, 0);
	}

	public static Vector3 Y(this Vector3 vec)
	{
		return new Vector3 (0, vec.y, 0);
	}

	public static Vector3 Z(this Vector3 vec)
	{
		return new Vector3 (0, 0, vec.z);
	}


	public static Vector3 XY(this Vector3 vec)
	{
		return new Vector3 (vec.x, vec.y, 0);
	}

	public static Vector3 XZ(this Vector3 vec)
	{
		return new Vector3 (vec.x, 0, vec.z);
	}

	public static Vector3 YZ(this Vector3 vec)
	{
		return new Vector3 (0, vec.y, vec.z);
	}



	/// <summary>
	/// For example (1,2,3).X((7,8,9)) returns (1,8,9).
	/// </summary>
	public static Vector3 X(this Vector3 vec, Vector3 replacement)
	{
		return new Vector3 (vec.x, replacement.y, replacement.z);
	}
	
	public static Vector3 Y(this Vector3 vec, Vector3 replacement)
	{
		return new Vector3 (replacement.x, vec.y, replacement.z);
	}
	
	public static Vector3 Z(this Vector3 vec, Vector3 replacement)
	{
		return new Vector3 (replacement.x, replacement.y, vec.z);
	}


	public static Vector3 XY(this Vector3 vec, Vector3 replacement)
	{
		return new Vector3 (vec.x, vec.y, replacement.z);
	}
	
	public static Vector3 XZ(this Vector3 vec, Vector3 replacement)
	{
		return new Vector3 (vec.x, replacement.y, vec.z);
	}
	
	public static Vector3 YZ(this Vector3 vec, Vector3 replacement)
	{
		return new Vector3 (replacement.x, vec.y, vec.z); 
	}

	//returns all elements of vec
	public static Vector3 XYZ(this Vector3 vec)
	{
		return new Vector3 (vec.x, vec.y, vec.z);
	}



	/// <summary>
	/// Each component is Random.value, between 0 and 1, so the vector lies in the positive unit
	/// cube.
	/// </summary>
	public static Vector3 RandomVector()
	{
		return new Vector3 (Random.value, Random.value, Random.value);
	}
}
