using UnityEngine;

public class clear_button_script : MonoBehaviour {
	
	/// <summary>
	/// Empty component with no behaviour.
	/// </summary>
	public clear_button_script()
	{
		
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
