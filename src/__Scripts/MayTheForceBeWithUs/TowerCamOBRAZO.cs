/// <summary>
/// Marks the tower view, last in CameraSwitch's cycle before the cockpit.
/// </summary>
public class TowerCamOBRAZO : CamViewOBRAZO
{
}
