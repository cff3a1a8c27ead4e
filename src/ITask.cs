/// <summary>
/// A job TaskManager runs: Execute starts it, and it raises complete (or fail) with itself when done.
/// </summary>
public interface ITask {
	event OnTaskDelegate complete;
	event OnTaskDelegate fail;
	void Execute();
}
