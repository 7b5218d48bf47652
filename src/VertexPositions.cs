/*
 * Returns the world position of the listed transform at an index; an index outside the list
 * throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class VertexPositions : MonoBehaviour 
{
	public List<Transform> vertexPosList;
	
	public Vector3 getPosition(int _pos)
	{
		return vertexPosList[_pos].position;
	}
}
