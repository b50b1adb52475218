using UnityEngine;

public class Trajactory : MonoBehaviour
{
	public Vector3 StartPos;

	private void Start()
	{
	}

	private void Update()
	{
		UpdateTrajectory(base.transform.position, base.transform.forward, new Vector3(0f, -1f, 0f));
	}

	private void UpdateTrajectory(Vector3 initialPosition, Vector3 initialVelocity, Vector3 gravity)
	{
		int num = 20;
		// transform.forward has unit length, so the step is 1. The 20 points then cover 20 time
		// steps.
		float num2 = 1f / initialVelocity.magnitude;
		LineRenderer component = GetComponent<LineRenderer>();
		component.SetVertexCount(num);
		Vector3 vector = initialPosition;
		Vector3 vector2 = initialVelocity;
		for (int i = 0; i < num; i++)
		{
			component.SetPosition(i, vector);
			// Constant-acceleration update. Position is advanced before velocity, so it uses the
			// velocity from the start of the step.
			vector += vector2 * num2 + 0.5f * gravity * num2 * num2;
			vector2 += gravity * num2;
		}
	}
}
