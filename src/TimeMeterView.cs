/*
 * Raises a tick on its own dispatcher each time accumulated frame time reaches one second.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class TimeMeterView : View
{
	public const string OnOneSecondRunFinishEvent = "Time_Meter_OnOneSecondRunFinishEvent";

	public IEventDispatcher eventDispatcher { get; set; } = new EventDispatcher();

	float _time = 0.0f;

	void Update ()
	{
		_time += Time.deltaTime;
		if(_time >= 1.0f) {
			// Subtracting keeps the overshoot: 0.9 + 0.3 gives 1.2, one tick, then 0.2 carries
			// over. Each frame raises at most one tick, so a 2.5 s frame leaves 1.5 and ticks
			// again on the next frame.
			_time -= 1.0f;
			eventDispatcher.Dispatch(OnOneSecondRunFinishEvent);
		}
	}
}
