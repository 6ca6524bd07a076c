/*
 * Holds a serializable array of vertex positions named permaVerts.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class VertexData
{
	public Vector3[] permaVerts;
	public VertexData()
	{
	}
}
