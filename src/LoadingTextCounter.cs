using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the counter value, which other code changes while this object is enabled.
/// </summary>
public class LoadingTextCounter : MonoBehaviour {

	public Text LoadingText;
	public int counter;

	void OnEnable () {
		LoadingText.text = counter + " ";
		// Starts after 1 s, then copies counter into the text every 0.01 s. The timer of an earlier
		// enable is dropped first, so only one runs.
		CancelInvoke ("Repeat");
		InvokeRepeating ("Repeat", 1F, 0.01F);
	}
	
	void Repeat () {
		LoadingText.text = counter + " ";
	}
}
