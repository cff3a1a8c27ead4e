/// <summary>
/// Handler type for ITask's complete and fail events; it receives an ITask.
/// </summary>
public delegate void OnTaskDelegate(ITask task);
