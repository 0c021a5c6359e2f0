/*
 * Draws the HUD with immediate-mode GUI while Daru.playerStatus is not "Dead": background, charge
 * and health bars, outline, score panel, a flashing special icon once the final-attack meter is
 * full, and score and collectible text. Update eases lerpHealth and lerpCharge toward
 * DaruStates.UIpercentage and DaruStates.finalAttackMeter, and OnGUI scales the bar widths by
 * those values. A repeating invoke cycles the special icon through four textures.
 */
using UnityEngine;

public class healthBarUIScript: MonoBehaviour {

	//Textures
	public Texture chargeBar;
	public Texture UIoutline;
	public Texture UIbg;
	public Texture healthBar;
	public Texture healthBarBG;
	public Texture Special1;
	public Texture Special2;
	public Texture Special3;
	public Texture Special4;
	public Texture Score;
	Texture CycleSpecial;

	//scales
	/// <summary>
	/// UIScale divides every drawn size and position, so 2 draws the HUD at half size.
	/// </summary>
	public float UIScale = 1;
	public float UIScaleC = 1.29f;

	public GUIStyle style;
	public GUIStyle style2;

	public float offsetX;
	public float offSetY;
	public float Top;
	public float Left;

	public bool FullyCharged;

	//others
	public float lerpHealth;
	public float lerpCharge;
	public int CycleCounter = 1;
	public float chargeStatus = 1;

	// Use this for initialization
	void Start () {
		CycleSpecial = Special1;
		// The first swap comes after 0.5 s and then every 0.1 s, so all four frames pass in 0.4 s.
		InvokeRepeating ("SpecialAnim", .5f, .1f);// Makes the special texture flash
	}
		
	// Update is called once per frame
	void Update () {

		//Final Attack meter to UI script
		if (DaruStates.finalAttackMeter >= 1) {
			// A meter of 1 or more counts as full.
			FullyCharged = true;
		} else
			FullyCharged = false;

		// Lerp with Time.deltaTime closes that fraction of the gap each frame, about 0.016 at 60
		// fps, so the bar slides rather than jumps; both directions use the same step.
		if (DaruStates.UIpercentage > lerpHealth) {
			lerpHealth = Mathf.Lerp (lerpHealth, DaruStates.UIpercentage, Time.deltaTime);
		} else if (DaruStates.UIpercentage < lerpHealth) {
			lerpHealth = Mathf.Lerp (lerpHealth, DaruStates.UIpercentage, Time.deltaTime);
		}

		if (DaruStates.finalAttackMeter > lerpCharge) {
			lerpCharge = Mathf.Lerp (lerpCharge, DaruStates.finalAttackMeter, Time.deltaTime);
		}
		if (DaruStates.finalAttackMeter < lerpCharge) {
			lerpCharge = Mathf.Lerp (lerpCharge, DaruStates.finalAttackMeter, Time.deltaTime);
		}
	}
		void SpecialAnim(){
		// Counts 2, 3, 4, then wraps to 1; the first call shows Special2, since Start already set
		// Special1.
		CycleCounter++;
		if (CycleCounter > 4){
			CycleCounter = 1;
		}
		switch(CycleCounter){
		case(1):
			CycleSpecial = Special1;
			break;
		case(2):
			CycleSpecial = Special2;
			break;
		case(3):
			CycleSpecial = Special3;
			break;
		case(4):
			CycleSpecial = Special4;
			break;
		}
	}
	/// <summary>
	/// Sizes and positions divide by UIScale, while the score panel and score boxes anchor to the
	/// right screen edge; the score boxes keep a fixed 100 by 100 size.
	/// </summary>
	void OnGUI() {
		if(Daru.playerStatus != "Dead"){
		GUI.DrawTexture (new Rect (1/UIScale , 1/UIScale, 1024/UIScale, 270/UIScale), UIbg,ScaleMode.ScaleToFit, true, 0); 
		// Width is 900 scaled units times the eased value, so 0.5 draws 450 at UIScale 1.
		GUI.DrawTexture (new Rect (90/UIScale , 105/UIScale, (900/UIScale) * lerpCharge, 137/UIScale ), chargeBar, ScaleMode.StretchToFill, false, 0);
		GUI.DrawTexture (new Rect (102/UIScale, 18/UIScale , (900/UIScale) * lerpHealth, 108/UIScale ), healthBar, ScaleMode.StretchToFill, false, 0);
		
		
		// GUI calls paint in order, so drawing the outline after the bars puts it over them.
		GUI.DrawTexture (new Rect (1/UIScale , 1/UIScale, 1024/UIScale, 270/UIScale), UIoutline, ScaleMode.ScaleToFit, true, 0);
		GUI.DrawTexture (new Rect (Screen.width-524/UIScale , 1/UIScale, 524/UIScale, 327/UIScale), Score, ScaleMode.ScaleToFit, true, 0);

		//Special attack notify
		if(FullyCharged == true){
			
			GUI.DrawTexture (new Rect ((862)/UIScale, 55/UIScale, 350/UIScale, 150/UIScale), CycleSpecial, ScaleMode.ScaleToFit, true, 0);
		}
		// For Score
		GUI.Box(new Rect(Screen.width - (524/UIScale),1/UIScale,100,100),DaruStates.lerpyScore.ToString(),style);
		// Shows the collected count out of a fixed total of 6.
		GUI.Box(new Rect(Screen.width - (394/UIScale),155/UIScale,100,100),DaruStates.collectiblesCollected + " of 6",style);

	
		}
	}
}
