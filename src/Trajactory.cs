/*
 * Each frame, redraws a 20-point predicted arc on this object's LineRenderer, starting at its
 * position and heading along its forward direction.
 */
using UnityEngine;

public class Trajactory : MonoBehaviour
{
	public Vector3 StartPos;

	private void Start()
	{
	}

	private void Update()
	{
		UpdateTrajectory(transform.position, transform.forward, new Vector3(0f, -1f, 0f));
	}

	private void UpdateTrajectory(Vector3 initialPosition, Vector3 initialVelocity, Vector3 gravity)
	{
		int numSteps = 20;
		// Forward is unit length, so timeDelta is 1 and the points fall 0.5, 2, 4.5 units below
		// the start.
		float timeDelta = 1f / initialVelocity.magnitude;
		LineRenderer lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.SetVertexCount(numSteps);
		Vector3 position = initialPosition;
		Vector3 velocity = initialVelocity;
		for (int i = 0; i < numSteps; i++)
		{
			lineRenderer.SetPosition(i, position);
			position += velocity * timeDelta + 0.5f * gravity * timeDelta * timeDelta;
			velocity += gravity * timeDelta;
		}
	}
}
