using UnityEngine;

public class PauseAirplane : MonoBehaviour
{
	private bool onHold = false;
	private Vector3 heldVelocity;
	
	// Holds the plane still while the game is on hold, then gives it back the velocity it had.
	void Update()
	{
		if (GameUIManager.IsGameOnHold() && !onHold)
		{
			onHold = true;
			heldVelocity = rigidbody.velocity;
			rigidbody.velocity = Vector3.zero;
			rigidbody.isKinematic = true;
		}
		else if (!GameUIManager.IsGameOnHold() && onHold)
		{
			onHold = false;
			rigidbody.isKinematic = false;
			rigidbody.velocity = heldVelocity;
		}
	}
	
	public void Reset()
	{
		heldVelocity = Vector3.zero;
	}
}
