/*
 * A small event hub for once-per-second callbacks that defers listener changes. AddListener and
 * RemoveListener only queue requests. Dispatch first applies all queued adds, then all queued
 * removes, then fires the event on a private EventDispatcher. A listener added between two
 * dispatches runs first on the next Dispatch, and one both added and removed before that dispatch
 * does not run.
 */
using System.Collections;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine;

public class TimeMeter
{
	#region Event
	public const string TimeMeterSetup = "TimeMeterSetup";
	public const string AddSecondFinishCallBack = "Time_Meter_AddSecondFinishCallBack";
	public const string RemoveSecondFinishCallBack = "Time_Meter_RemoveSecondFinishCallBack";

	public const string OnOneSecondRunComplete = "OnOneSecondRunComplete";
	#endregion
	#region Public Funcs
	public void AddOneSecondListener(EmptyCallback callback)
	{
		AddListener(OnOneSecondRunComplete, callback);
	}

	public void AddListener(object eventType, EmptyCallback callback)
	{
		// Because requests are only queued, a callback can add or remove listeners while a
		// dispatch is running without changing that dispatch.
		_addRequests.Enqueue(new ModifyListenerRequest { eventType = eventType, callback = callback });
	}

	public void RemoveListener(object eventType, EmptyCallback callback)
	{
		_removeRequests.Enqueue(new ModifyListenerRequest { eventType = eventType, callback = callback });
	}


	public void Dispatch(object eventType)
	{
		while (_addRequests.Count > 0) {
			ModifyListenerRequest request = _addRequests.Dequeue();
			// The callback is stored as object, so its delegate type is checked again here; a
			// callback of neither type is dropped.
			if (request.callback is EmptyCallback) {
				_eventDispatcher.AddListener(request.eventType, (EmptyCallback)request.callback);
			} else if (request.callback is EventCallback) {
				_eventDispatcher.AddListener(request.eventType, (EventCallback)request.callback);
			}
		}

		while (_removeRequests.Count > 0) {
			ModifyListenerRequest request = _removeRequests.Dequeue();
			EmptyCallback emptyCallback = request.callback as EmptyCallback;
			if (emptyCallback != null) {
				_eventDispatcher.RemoveListener(request.eventType, emptyCallback);
			} else {
				EventCallback eventCallback = request.callback as EventCallback;
				if (eventCallback != null) {
					_eventDispatcher.RemoveListener(request.eventType, eventCallback);
				}
			}
		}
		_eventDispatcher.Dispatch (eventType);
	}
	#endregion

	#region impl
	class ModifyListenerRequest
	{
		public object eventType { get; set; }

		public object callback { get; set; }
	}

	readonly IEventDispatcher _eventDispatcher = new EventDispatcher();

	readonly Queue<ModifyListenerRequest> _addRequests = new Queue<ModifyListenerRequest>();
	readonly Queue<ModifyListenerRequest> _removeRequests = new Queue<ModifyListenerRequest>();
	#endregion
}
