/*
 * Holds the time-machine mode across scene loads; a static flag keeps the first instance and
 * destroys any later one.
 */
using UnityEngine;

public class TimeMachineController:Singleton<TimeMachineController>
{
	public TimeMachineMod  timeMachineModState = TimeMachineMod.None;
	
	static bool _started	= false;

	void Start ()
	{
		if(_started == false)
		{
			_started = true;
        	DontDestroyOnLoad(this.gameObject);
		}
		else
			Destroy(this.gameObject);
	}
}
