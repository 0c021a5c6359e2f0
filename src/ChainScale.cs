/*
 * Draws a chain with a LineRenderer from a point 10 units above Daru to the linked enemy, driven
 * by static flags that other scripts set and read. Once startChain is set, the chain end extends
 * toward the enemy over several frames and publishes its tip position in placementForTip, which
 * ChainTip copies each frame. On arrival it sets chainActive and chainDestinationReached, then
 * schedules chainEraser 0.3 s later to hide the chain and send the tip away. While chainActive,
 * the end tracks the enemy directly.
 */
using UnityEngine;

public class ChainScale : MonoBehaviour 
{
	public Vector3 direction= Vector3.zero;
	private Vector3 daruChainOrigin= new Vector3(0,10,0);
	private Vector3 enemyChainDestination = new Vector3(0,5,0);
	
	public ChainTip chainTipScript;
	private Vector3 cachedDestination;
	private bool randomized;
	
	public Bounds currentChainSize;
	private float scaleX;
	private float scaleY;
	
	public static Vector3 placementForTip;
	
	public static Vector3 daruRotationVector;
	public static Vector3 chainRotation;
	public Transform rotationEndPoint;
	
	public static bool startChain;
	public static bool chainActive;
	public static float chainT;
	public static Vector3 chainProgress;
	public static bool chainDestinationReached=false;
	
	private LineRenderer lineRenderer;
	private Vector3 chainCenter;
	// Use this for initialization
	
	void Start () 
	{
		lineRenderer= GetComponent<LineRenderer>();
		// Hidden until the first extension frame turns it on.
		renderer.enabled=false;
	}
	
	// Update is called once per frame
	void Update () 
	{

		if(startChain){
			if(!randomized){
				randomized=true;
			}
		
			if(!chainDestinationReached){
				renderer.enabled=true;
				chainActive=false;
				if(DaruStates.enemyOnLeftLink){
					chainCenter = DaruStates.linkedDude.transform.position - DaruStates.linkSide + enemyChainDestination;
				}
				
				if(DaruStates.enemyOnRightLink){
					chainCenter = DaruStates.linkedDude.transform.position + DaruStates.linkSide + enemyChainDestination;
				}
				
				
				Vector3 chainDistance = (Daru.playersCurrentPosition+daruChainOrigin) - DaruStates.linkedDude.transform.position ;
				lineRenderer.SetPosition(0,Daru.playersCurrentPosition+daruChainOrigin); //offset it to above Daru
				// The end slides from Daru's feet toward the enemy; chainT 0.5 puts it at the
				// midpoint.
				lineRenderer.SetPosition(1,Vector3.Lerp(Daru.playersCurrentPosition,DaruStates.linkedDude.transform.position,chainT));
				placementForTip = Vector3.Lerp(Daru.playersCurrentPosition,DaruStates.linkedDude.transform.position,chainT);
				
				// Tiles the texture by length so links keep one size; a 20-unit chain repeats it 4
				// times.
				scaleX = chainDistance.magnitude / 5f;
				scaleY = 1f;
				renderer.material.mainTextureScale= new Vector2(scaleX,scaleY);
				
				// Full extension takes 0.25 s, about 15 frames at 60 fps.
				chainT+=Time.deltaTime*4f;
				
				if(chainT>=1f){
					Debug.Log("CHAIN AT DESTINATION");
					chainActive=true;
					chainDestinationReached=true;
					chainT=0;
					cachedDestination = DaruStates.linkDestination;
					// Clears any pending erase so only one is queued per arrival.
					CancelInvoke("chainEraser");
					Invoke("chainEraser",.3f);
		
				}
			}
			
			//Chain starts having scale when he gets to destination. That's because the first, non active Update, must keep length.
			
			if(chainActive){
				placementForTip=DaruStates.linkedDude.transform.position;
				
				//lets do a distance calc, yarr?
				
				Vector3 chainDistance = (Daru.playersCurrentPosition+daruChainOrigin) - DaruStates.linkedDude.transform.position ;
				lineRenderer.SetPosition(0,Daru.playersCurrentPosition+daruChainOrigin); //offset it to above Daru
				lineRenderer.SetPosition(1,DaruStates.linkedDude.transform.position);
				scaleX = chainDistance.magnitude / 5f;
				scaleY = 1f;
				renderer.material.mainTextureScale= new Vector2(scaleX,scaleY);
				
			}
		}
	}
	
	void chainEraser(){
		randomized=false;
		// Moves the tip off and hides it before the chain itself is hidden.
		chainTipScript.Destination();
	
		Debug.Log(DaruStates.linkDestination);
		renderer.enabled=false;
	}
}
