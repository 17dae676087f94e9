/*
 * Animates an enemy by shifting its mesh UVs every loopInterval seconds: the horizontal offset
 * steps through 0 to 7 and wraps to 0, and yOffset is added throughout. SetUVs keeps the original
 * UVs, so each shift starts from them rather than from the last result.
 */
using UnityEngine;
 
public class EnemyAnimation : MonoBehaviour
{
	public float loopInterval = 0.3f;
	public float loopOffset = 1f;
	float xOffset;
	public float yOffset;
	Mesh mesh;
	Vector2[] uvs;
	Vector2[] uvsOffset;
 
 
    // Use this for initialization
    void Start ()
    {
    	InvokeRepeating ("LoopThrough", loopInterval, loopInterval);
        SetUVs();
        Change();
    }
 
    void LoopThrough()
    {
        if(xOffset == 7){
			xOffset = 0;
		}else{
			xOffset += 1;
		}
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
			uvsOffset[i] = new Vector2(uvs[i].x+xOffset, uvs[i].y+yOffset); 

		}
		mesh.uv = uvsOffset; 
	}
}
