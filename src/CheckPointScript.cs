/*
 * When this object's trigger touches a collider tagged "checkpoint", it hides the path object and
 * stores the checkpoint transform's position in static fields.
 */
using UnityEngine;

public class CheckPointScript : MonoBehaviour {
	public GameObject checkpointpath;
	public Transform checkpointpos;
	private Transform temppos;
	
	/// <summary>
	/// Static, so every instance shares one stored position; each stays zero until a checkpoint is
	/// entered.
	/// </summary>
	public static float x;
	public static float y;
	public static float z;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other){		
		if(other.gameObject.tag.Equals("checkpoint")){
			checkpointpath.SetActive(false);
			x = checkpointpos.transform.position.x;
			y = checkpointpos.transform.position.y;
			z = checkpointpos.transform.position.z;
		}
	}
}
