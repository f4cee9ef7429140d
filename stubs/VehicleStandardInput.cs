// Stand-in for the input component of Edy's Vehicle Physics, a paid Unity asset that no registry serves.
// It only keeps the four inputs that the buttons set; the car's physics belongs to the engine.
using UnityEngine;

namespace EVP
{
	public class VehicleStandardInput : MonoBehaviour
	{
		public float forwardInput;
		public float reverseInput;
		public float handbrakeInput;
		public float steerInput;
	}
}
