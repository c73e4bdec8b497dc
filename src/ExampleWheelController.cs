/*
 * Spins a Rigidbody about its local X axis with the up and down arrow keys, capped at 100 rad/s,
 * and passes the spin to a material float.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour {
	public float acceleration;
	public Renderer motionVectorRenderer;
	private Rigidbody m_Rigidbody;

	private void Start() {
		m_Rigidbody = GetComponent<Rigidbody>();
		m_Rigidbody.maxAngularVelocity = 100f;
	}

	private void Update() {
		if (Input.GetKey(KeyCode.UpArrow)) {
			m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
		} else if (Input.GetKey(KeyCode.DownArrow)) {
			m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
		}

		// The up arrow drives x negative, which gives a positive amount here: an x of -20 gives
		// 0.2, and beyond ±25 the clamp below holds it at ±0.25.
		float motionAmount = -m_Rigidbody.angularVelocity.x / 100f;

		if (motionVectorRenderer)
			motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
	}

	private static class Uniforms {
		internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
	}
}
