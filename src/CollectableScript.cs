/*
 * When the object named "Hakumen" first enters this collectible's trigger, it hides and destroys
 * the collectible, then calls the DaruStates method "Collectible" plus CollectibleNumber, such as
 * Collectible3, and triggers the attached particle's spawn and self-destruct.
 */
using UnityEngine;
	
public class CollectableScript : MonoBehaviour 
{
	
	
	public particleKiller attachedParticle;
	public int CollectibleNumber;
	public bool amICollected;
	public DaruStates DaruScriptReference;
	string functionName;
	
	
	// Use this for initialization
	void Start () 
	{
		functionName="Collectible"+CollectibleNumber.ToString();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		if(other.name == "Hakumen" && !amICollected)
		{
			renderer.enabled=false;
			// Guards against a second trigger before Destroy takes effect.
			amICollected=true;
			DaruScriptReference.Invoke(functionName.ToString(),.001f);
			Destroy(gameObject);
			attachedParticle.Invoke("DestroySelf",1);
			attachedParticle.Invoke("CollectSpawner",.001f);
			
			
		}
	}
}
