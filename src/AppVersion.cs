using UnityEngine;
using UnityEngine.UI;

public class AppVersion : MonoBehaviour {
    public Text txtVersion;
	// Use this for initialization
	void Awake () {
        // Set in Awake so the label shows the build's version before any Start runs.
        txtVersion.text = Application.version;
	}
	
}
