/*
 * Shifts a mesh's UVs to show a button's normal or clicked state; Set applies a new offset.
 */
using UnityEngine;

public class UVShifting : MonoBehaviour {

	
	private float xOffset = 0;
	private float yOffset = 0;

	public float xOffsetNormal = 0;
	public float yOffsetNormal = 0;	
	
	public float xOffsetClicked = 0;
	public float yOffsetClicked = 0;	
	
	Mesh mesh;
	Vector2[] uvs;
	Vector2[] uvsOffset;
	void Start()
	{
		SetUVs();
		xOffset = xOffsetNormal;
		yOffset = yOffsetNormal;
		Change();
	}
	
	public void Set(float x,float y)
	{
		xOffset = x;
		yOffset = y;

		Change();
	}
		
	private void SetUVs()
	{
		mesh  = GetComponent<MeshFilter>().mesh;
				
		uvs = new Vector2[mesh.vertices.Length];
		// uvsOffset keeps the new array while uvs holds the original UVs, so offsets never
		// accumulate.
		uvsOffset = uvs;
		uvs = mesh.uv;
	}
	
	
	private void Change()
	{
	for(int i =0;i<uvs.Length;i++)
	{
		uvsOffset[i] = new Vector2(uvs[i].x + xOffset,uvs[i].y + yOffset);
	}
	
	mesh.uv = uvsOffset;
	}
}
