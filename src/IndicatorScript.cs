/*
 * Drives the car controller's turn signals. Pressing one side clears the other side's On flag and
 * toggle state. Each call with flag true flips that side's toggle, so every second press sets its
 * Off flag; with flag false, the call only clears its On flag.
 */
using UnityEngine;

public class IndicatorScript : MonoBehaviour {

	public RCC_CarControllerV3 carController;
	bool IndicatorStatus,IndicatorStatusRight;
	
	public void LeftIndicator(bool flag)
	{
		carController.rightIndicatorOn = false;
		IndicatorStatusRight = false;
		if (flag) {
            
			if (IndicatorStatus == false) {

				IndicatorStatus = true;
				carController.leftIndicatorOff = false;
			} else if (IndicatorStatus == true) {
				IndicatorStatus = false;
				carController.leftIndicatorOff = true;
			}
		}
		carController.leftIndicatorOn = flag;
	}
	public void RightIndicator(bool flag)
	{
		carController.leftIndicatorOn = false;
		IndicatorStatus = false;
         if(flag)
         {
            
			if (IndicatorStatusRight == false) {
				
				IndicatorStatusRight = true;
				carController.rightIndicatorOff = false;
			} else if (IndicatorStatusRight == true) {
				IndicatorStatusRight = false;
				carController.rightIndicatorOff = true;
			}
		}
        carController.rightIndicatorOn = flag;
    }

	



		
		
		
}
