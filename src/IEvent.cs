/// <summary>
/// Something EventManager queues and hands to the handlers registered under its name.
/// </summary>
public interface IEvent {
	string GetName();
}
