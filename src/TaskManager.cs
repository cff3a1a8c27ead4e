using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs tasks level by level, lowest level key first. Within a level, all tasks with the current
/// priority run together, and the next priority starts only when none of the current one remain.
/// </summary>
public class TaskManager : MonoBehaviour
{
	private int _currentQueueLevel;
	private int _currentPriority;
	private bool _isRunning;
	
	/// <summary>
	/// Keyed by level. Each list is kept sorted by ascending priority.
	/// </summary>
	private Dictionary<int,List<TaskWrapper>> _levels 		= new Dictionary<int,List<TaskWrapper>>();
	/// <summary>
	/// Keyed by the task's hash code, so adding a second task with an equal hash code makes
	/// Dictionary.Add throw.
	/// </summary>
	private Dictionary<int,TaskWrapper> 	_hashToWrapper 	= new Dictionary<int,TaskWrapper>();
		
	public struct TaskWrapper
	{
		public int priority;
		public ITask task;
	}
	public class SortTasks : IComparer<TaskWrapper> {
		public int Compare(TaskWrapper one , TaskWrapper two) {
			if (one.priority > two.priority) return 1;
			if (one.priority < two.priority) return -1;
			return 0;
		}
	}
	
	public int QueueLevel {
		get{ return _currentQueueLevel;}
	}
	
	public void StartTasks(){
		if (_isRunning) 
			return;
		List<TaskWrapper> tasks;
		if (_levels.TryGetValue(_currentQueueLevel, out tasks) == false) 
			return;
		_isRunning = true;
		nextPriority(tasks);
	}
	
	public void PauseTasks(){
		if (_isRunning == false) 
			return;
		_isRunning = false;
	}
	
	public void ResumeTasks(){
	}
	
	/// <summary>
	/// Adds the task to level. If priority set 0, the task will be added at the end of the list 
	/// </summary>
	/// <param name="task">Task.</param>
	/// <param name="priority">Priority.</param>
	/// <param name="level">Level.</param>
	public void AddTask(ITask task, int priority = 0 , int level = -1){
		if(task == null) throw new UnityException("Task is not defined");				
		// A negative level means the current level.
		var queueLevel 		= level < 0 ? _currentQueueLevel:level;
		priority 		= Mathf.Max(priority , 0);// negative converted in 0
		TaskWrapper wrapper;
		List<TaskWrapper> tasks;
		if (_levels.TryGetValue(queueLevel, out tasks) == false)
		{
			tasks = new List<TaskWrapper>();
			_levels.Add(queueLevel, tasks);
		}
		
		wrapper.priority = priority;
		wrapper.task = task;
		_hashToWrapper.Add(task.GetHashCode() , wrapper);
		
		task.complete 	+= onTaskComplete;
		task.fail 		+= onTaskFail;
		
		tasks.Add(wrapper);			
		tasks.Sort(new SortTasks());		
	}
	
	public void RemoveTask(ITask task){
		
	}
	
	private void onTaskComplete(ITask task)
	{
		task.complete 	-= onTaskComplete;
		task.fail 		-= onTaskFail;
		
		List<TaskWrapper> tasks;
		if (_levels.TryGetValue(_currentQueueLevel, out tasks))
		{
			tasks.Remove(_hashToWrapper[task.GetHashCode()]);
			_hashToWrapper.Remove(task.GetHashCode());
			
			// The list is sorted, so its first remaining item shows whether the current priority
			// group is finished. The loop always returns after that item, so nextLevel runs only
			// once the list is empty.
			foreach(TaskWrapper item in tasks)
			{
				if (item.priority != _currentPriority) 
				{
					_currentPriority = item.priority;
					nextPriority(tasks);
				}
				return;
			}
			
			nextLevel();
		}
		else
		{
			_isRunning = false;
		}
	}
	
	private int nextPriority(List<TaskWrapper> tasks)
	{
		// Lower priorities have already run and are passed over. -1 means no higher priority
		// follows. Priorities are clamped to 0 or more, so -1 never matches a real one.
		var nextPriority = -1;
		for (int i = 0; i < tasks.Count; i++ )
		{
			TaskWrapper item = tasks[i];
			if (item.priority == _currentPriority) {
				item.task.Execute();
			} else if (item.priority > _currentPriority) {
				nextPriority = item.priority;
				break;
			}
		}
		return nextPriority;
	}
	
	private void nextLevel()
	{
		_currentPriority = 0;
		
		_levels.Remove(_currentQueueLevel);	
		
		if (_levels.Count == 0)
		{
			_currentQueueLevel = 0;
			_isRunning = false;
			return;
		}
		
		// Takes the smallest remaining key. For example, keys {5, 2, 9} make 2 the next level.
		ArrayList queueLevels=new ArrayList(_levels.Keys);
		queueLevels.Sort();		
		_currentQueueLevel=(int)queueLevels[0];
		
		var levelTasks = _levels[_currentQueueLevel];
		var nextPriority = -1;
		
		// Each pass executes one priority group and returns the next priority. So this loop
		// executes every group of the new level at once and stops at -1.
		while ((nextPriority = this.nextPriority(levelTasks)) != -1)
		{
			_currentPriority = nextPriority;
		}
	}
	
	private void onTaskFail(ITask task)
	{
		task.complete 	-= onTaskComplete;
		task.fail 		-= onTaskFail;
		
		if(Debug.isDebugBuild) Debug.Log("DEBUG - task fails: " + task);
		// A failed task leaves the queue as a completed one does, so the queue moves on.
		onTaskComplete(task);
	}
}
