/*
 * Gives a vehicle rigidbody a forward nitro boost while a button is held and its speed is below
 * maxVelocity. In Acceleration mode the force is applied in FixedUpdate and drains the nitro bar;
 * in Impulse mode a velocity change is applied in Update. Entering a "nitro"-tagged trigger
 * refills the bar and shows the button. NitroButtonClickedDown1 and NitroButtonClickedUp1 set the
 * held state and the afterburner objects, and the camera widens toward EndLook while boosting.
 */
using System;
using System.Xml.Serialization;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class VehicleNitro : MonoBehaviour {
	public Mode mode;
	public enum Mode {
		Acceleration,
		Impulse
	}

	public float startLook;
	public float EndLook;
	private bool NitroClicked;
	public Image nitrobar;
	private bool isNitroRefilling;
	public GameObject Car1AfterBurner1;
	public GameObject Car1AfterBurner2;
	private EVP.VehicleCameraController MainCameraController;
	public float value = 10f;
	public float maxVelocity = 50f;
	private Rigidbody m_rigidbody;
	private bool isNitro;
	private int Selectedmode;
    void Awake()
    {
	    MainCameraController = GameObject.Find("Main Camera").GetComponent<EVP.VehicleCameraController>();
    }

    void Start () {
	    Selectedmode = PlayerPrefs.GetInt("SelectedMode");

    }
	private void OnEnable () {
		m_rigidbody = GetComponent<Rigidbody>();
	}
	void Update () {

		// Adds value units of speed once per rendered frame while held, until speed reaches
		// maxVelocity.
		if (mode == Mode.Impulse && NitroClicked) {
			if (m_rigidbody.velocity.magnitude < maxVelocity) {
				m_rigidbody.AddRelativeForce(Vector3.forward * value, ForceMode.VelocityChange);
			}
		}
		if (isNitroRefilling && nitrobar.fillAmount < 1)
		{
			// Image.fillAmount runs from 0 to 1, so a rate of 35 per second refills an empty bar
			// in about 0.03 s.
			nitrobar.fillAmount += 35*Time.deltaTime;
		}

		if (nitrobar.fillAmount == 0)
		{
			// Mode 1 keeps the button visible; mode 2 hides it and forces a release.
			if (Selectedmode == 1)
			{
				FindObjectOfType<GameplayScript>().nitrobutton.SetActive(true);
			}
			else if (Selectedmode == 2)
			{
				FindObjectOfType<GameplayScript>().nitrobutton.SetActive(false);

				NitroButtonClickedUp1();
			}
		}



	}


	void FixedUpdate () {
		if (mode == Mode.Acceleration) {
			if (NitroClicked) {
				if (m_rigidbody.velocity.magnitude < maxVelocity) {
					
					// At 0.2 per second, a full bar empties after 5 seconds of boosting below
					// maxVelocity.
					nitrobar.fillAmount -= .2f * Time.deltaTime;
					isNitro = true;
					m_rigidbody.AddRelativeForce(Vector3.forward * value, ForceMode.Acceleration);
					if (Camera.main.fieldOfView < EndLook) {
						Camera.main.fieldOfView += 40 * Time.deltaTime;
					}
					if (Camera.main.fieldOfView > EndLook) {
						Camera.main.fieldOfView = EndLook;
					}
				}
			}
			// isNitro stays true while held even above maxVelocity, so the field of view is not
			// eased back then.
			if (!NitroClicked) {
				isNitro = false;
			}
		}
		if (Camera.main.fieldOfView > startLook && !isNitro) {
			Camera.main.fieldOfView -= 60 * Time.deltaTime;
		}
		if (Camera.main.fieldOfView < startLook && !isNitro) {
			Camera.main.fieldOfView = startLook;
		}
	}


	public void NitroButtonClickedDown1()
	{
		NitroClicked = true;
		Car1AfterBurner1.SetActive(true);
		Car1AfterBurner2.SetActive(true);
	}
	public void NitroButtonClickedUp1()
	{
		NitroClicked = false;
		Car1AfterBurner1.SetActive(false);
		Car1AfterBurner2.SetActive(false);
	}


	private void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<Collider>().tag.Equals("nitro"))
		{
			isNitroRefilling = true;
			nitrobar.enabled = true;
			FindObjectOfType<GameplayScript>().nitrobutton.SetActive(true);
			if (other.gameObject.tag.Equals("nitro"))
			{
				// Only the pickup's visuals are hidden here; the object stays active until exit.
				other.gameObject.GetComponent<MeshRenderer>().enabled = false;
				other.gameObject.transform.Find("FireMobile").gameObject.SetActive(false);
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag.Equals("nitro"))
		{
			isNitroRefilling = false;
			// Deactivating the pickup ends refilling and stops it from triggering again.
			other.gameObject.SetActive(false);
		}
	}
	

	
}
