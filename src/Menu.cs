using UnityEngine;

public class Menu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Debug button that loads the scene named "Demo" by name.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(10, 70, 200, 200), "Click"))
        {
            Application.LoadLevel("Demo");
        }
    }
}
