// Stand-in for the car controller that Levels messages: it only switches whether the car can be driven.
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public bool can_drive = true;

	void disableCarControl ()
	{
		set_control (false);
	}

	void enableCarControl ()
	{
		set_control (true);
	}

	void set_control (bool value)
	{
		if (can_drive != value)
		{
			can_drive = value;
			Debug.Log (value ? "car control enabled" : "car control disabled");
		}
	}
}
