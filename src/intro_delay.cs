using UnityEngine;

public class intro_delay : MonoBehaviour {


	private int introdelay;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Counts frames, not seconds: it prints 0 to 99, then asks for Menu.
		if(introdelay < 100)
		{
			print("loading" + introdelay);
			introdelay ++;
		}
		else
		{
			Application.LoadLevel("Menu");
		}

	}

    
}
