/// <summary>
/// Marks the orbit view, second in CameraSwitch's cycle.
/// </summary>
public class OrbitCamOBRAZO : CamViewOBRAZO
{
}
