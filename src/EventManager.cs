/*
 * Queues events by name and delivers them from Update to the delegates registered for that name,
 * with several handlers per name combined into one multicast delegate. DispatchEvent drops an
 * event at once if no handler is registered at that moment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EventManager : Singleton<EventManager> {

	public bool isLimitQueueProcesing;
	public float queueProcessTime;

	private Queue _eventsQueue = new Queue(); 
	private Dictionary<string, Action<IEvent>> _events = new Dictionary<string, Action<IEvent>>();

	public bool AddHandler(string eventName, Action<IEvent> handler){
		if(eventName == null || handler == null) {
			return false;
		}

		if (!_events.ContainsKey(eventName)) {
			_events.Add(eventName, null);
		}

		_events[eventName] += handler;		

		return true;
	}
	
	public bool RemoveHandler(string eventName, Action<IEvent> handler){
		if (_events.ContainsKey(eventName)) {
			_events[eventName] -= handler;
			
			if(_events[eventName] == null) {
				_events.Remove(eventName);
			}
		}
		return false;
	}

	public void DispatchEvent(IEvent evt){
		string evtName = evt.GetName();
		if (_events.ContainsKey(evtName)) {
			_eventsQueue.Enqueue(evt);
		}
	}

	void Update() {
		float queueElapsedTime = 0;

		while(_eventsQueue.Count>0) {
			// With limiting on, each handled event adds this frame's deltaTime. At 0.02 s per
			// frame and a queueProcessTime of 0.05, three events run (0.06 > 0.05) and the rest
			// wait for later frames.
			if(isLimitQueueProcesing && queueElapsedTime>queueProcessTime) {
				return;
			}

			IEvent _event = _eventsQueue.Dequeue() as IEvent;
			
			string evtName = _event.GetName();
			
			if (_events.ContainsKey(evtName)) {
				_events[evtName].Invoke(_event);
			}

			if(isLimitQueueProcesing) {
				queueElapsedTime += Time.deltaTime;
			}
		}
	}

	public void OnApplicationQuit() {
		_eventsQueue.Clear();
	}

}
