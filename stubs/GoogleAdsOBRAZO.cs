// Stand-in for the ads component: there is no ad network here, so it serves no ad and only keeps
// whether the banner is asked to show and how many pop-ups were asked for.
using UnityEngine;

public class GoogleAdsOBRAZO : MonoBehaviour
{
	public bool bannerShown = false;
	public int popUpsShown = 0;
	
	public void ShowAd()
	{
		bannerShown = true;
	}
	
	public void HideAd()
	{
		bannerShown = false;
	}
	
	public void ShowPopUp()
	{
		popUpsShown++;
	}
}
