/// <summary>
/// Parameterless handler type for ITransition's finishInHandler and finishOutHandler events.
/// </summary>
public delegate void OnTrasitionDelegate();
