using UnityEngine;

/// <summary>
/// Marks the queen Panthea among the Munculus enemies: PlayerManager charges double for flying into
/// her, and a run lost while she holds the heroine on levelJ ends with her game over.
/// </summary>
public class PantheaController : MonoBehaviour {
}
