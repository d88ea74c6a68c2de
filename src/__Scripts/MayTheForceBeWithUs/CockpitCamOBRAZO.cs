/// <summary>
/// Marks the cockpit view, first in InputMobile.CameraSwitch's cycle.
/// </summary>
public class CockpitCamOBRAZO : CamViewOBRAZO
{
}
