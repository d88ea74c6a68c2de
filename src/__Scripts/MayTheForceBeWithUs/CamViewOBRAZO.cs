using UnityEngine;

// What the cockpit, orbit and tower cameras share: their view can be put back as it started.
public class CamViewOBRAZO : MonoBehaviour
{
	private Quaternion startRotation;
	
	protected void Start()
	{
		startRotation = transform.rotation;
	}
	
	public void ResetView()
	{
		transform.rotation = startRotation;
	}
}
