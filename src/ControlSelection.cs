/*
 * Sets the shared RCC_Settings steering mode to steering wheel, arrow buttons or tilt, and swaps
 * which of two buttons is shown. Start picks steering-wheel mode first.
 */
using UnityEngine;
using UnityEngine.UI;


public class ControlSelection : MonoBehaviour
{
	public Button Arrow;
	public Button Steer;

	void Start( )
	{
		SteerSelect( );
	}

	public void SteerSelect( )
	{
		print( "In Steer Select" );
		RCC_Settings.instance.useSteeringWheelForSteering = true;
		RCC_Settings.instance.useAccelerometerForSteering = false;
		// The visible button always offers the mode not in use: Arrow while the wheel is active.
		Arrow.gameObject.SetActive( true );
		Steer.gameObject.SetActive( false );

	}

	public void ArrowSelect( )
	{
		
		print( "In Arrow Select" );
		RCC_Settings.instance.useAccelerometerForSteering = false;
		RCC_Settings.instance.useSteeringWheelForSteering = false;
		Arrow.gameObject.SetActive( false );
		Steer.gameObject.SetActive( true );

	}

	public void TiltSelect( )
	{
		
		// Unlike the other two modes, tilt leaves both buttons as they were.
		RCC_Settings.instance.useAccelerometerForSteering = true;
		RCC_Settings.instance.useSteeringWheelForSteering = false;

	}

}
