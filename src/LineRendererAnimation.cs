/*
 * Scrolls a mesh texture sideways by moving its UVs. Every 0.05 s the offset moves 0.002 against
 * speedDirection, which is 0.04 units per second, and DiskThrower flips speedDirection to reverse
 * the scroll. The original UVs are kept, so each step offsets them afresh.
 */
using UnityEngine;
 
public class LineRendererAnimation : MonoBehaviour
{
	float loopInterval = 0.05f;
	float xOffset;
	Mesh mesh;
	Vector2[] uvs;
	Vector2[] uvsOffset;
	public float speedDirection = 1f;
 
 
    // Use this for initialization
    void Start ()
    {
    	InvokeRepeating ("LoopThrough", loopInterval, loopInterval);
        SetUVs();
        Change();
    }
 
    void LoopThrough ()
    {
    	xOffset -= 0.002f * speedDirection;		
		Change();
	}
	
	void SetUVs(){
		mesh = GetComponent<MeshFilter>().mesh;
		uvs = new Vector2[mesh.vertices.Length];
		uvsOffset = new Vector2[mesh.vertices.Length];

		uvs = mesh.uv;
	}
	
	void Change()
	{
		for (int i=0;i<uvs.Length;i++)
		{ 
			//SlowScroll
			
			uvsOffset[i] = new Vector2(uvs[i].x+xOffset, uvs[i].y); 

		}
		mesh.uv = uvsOffset; 
	}
}
