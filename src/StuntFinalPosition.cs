/*
 * Ends a stunt run once when this trigger meets a "stuntfinalposition" collider, freezing the
 * camera and controls, then showing the completion ad a second later.
 */
using UnityEngine;

public class StuntFinalPosition : MonoBehaviour {

	public GameObject completeText;

	public static bool isOver=false;

	void Start()
	{
		// Static fields outlive scene reloads, so the flag is cleared on each start.
		isOver = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Equals ("stuntfinalposition")) {
			// Later trigger contacts are ignored, so the ending runs only once.
			if (!isOver) {
				Camera.main.GetComponent<EVP.VehicleCameraController> ().target = null;
				FindObjectOfType<GameplayScript> ().HideGameButtons ();
				isOver = true;
				completeText.SetActive (true);
				FindObjectOfType<EVP.VehicleStandardInput> ().SetSteerInput (-1f);
				GameObject.Find ("stuntfailshow").GetComponent<BoxCollider> ().enabled = false;

				Invoke ("GameComplete", 1f);
			}
		}
	}

	public void GameComplete(){
		FindObjectOfType<GameplayScript> ().ShowAdGameComplete ();
	}
}
