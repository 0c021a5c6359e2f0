using UnityEngine;

public class CallbackExample : MonoBehaviour {

	void PlaySound (string volume) {
		Debug.Log("called back");
		// float.Parse throws on text that is not a number; a dot marks the decimals in any culture.
		GetComponent<AudioSource> ().volume = float.Parse (volume, System.Globalization.CultureInfo.InvariantCulture);
		GetComponent<AudioSource> ().Play ();
	}

	void ChangeToYellow () {
		renderer.material.color = Color.yellow;
	}
}
