using UnityEngine;

public class ChainTile : MonoBehaviour 
{
	public Bounds currentChainSize;
	private float scaleX;
	private float scaleY;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Tiling follows world scale so texels keep their size as the tile is stretched.
		scaleX = transform.lossyScale.x;
		scaleY = transform.lossyScale.y;
		
		Debug.Log(scaleX+" "+scaleY);
		
		renderer.material.mainTextureScale= new Vector2(scaleX,scaleY);
	}
}
