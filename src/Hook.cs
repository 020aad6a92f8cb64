using UnityEngine;

public class Hook : MonoBehaviour 
{


	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (gameObject.transform.childCount == 0)
		{ 
			// Called every frame until the object is gone, once it has no children left.
			Destroy(gameObject, 1);
		}
		
	}
}
