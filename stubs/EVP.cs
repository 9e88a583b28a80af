// Stand-in for the vehicle-physics asset (namespace EVP), outside code that can't be had here:
// only the members that src/ and example/ call; it drives nothing.
using UnityEngine;

namespace EVP
{
	public class VehicleCameraController : MonoBehaviour
	{
		public Transform target;
	}

	public class VehicleStandardInput : MonoBehaviour
	{
		public float steerInput;

		public void SetSteerInput (float value) => steerInput = value;
	}
}
