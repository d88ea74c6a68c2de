/*
 * Moves the jet along its forward direction at speed units a second unless the game is on hold; at
 * 60 and 30 frames a second, that is 2 units a frame. Reset restores the pose Start recorded.
 */
using UnityEngine;

public class JetAutoMove : MonoBehaviour
{
	public float speed = 60f;
	private Vector3 startPosition;
	private Quaternion startRotation;
	
	void Start()
	{
		startPosition = transform.position;
		startRotation = transform.rotation;
	}
	
	void Update()
	{
		if (!GameUIManager.IsGameOnHold())
		{
			transform.position = transform.position + transform.forward * speed * Time.deltaTime;
		}
	}
	
	public void Reset()
	{
		transform.position = startPosition;
		transform.rotation = startRotation;
	}
}
