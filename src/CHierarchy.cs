using UnityEngine;

/// <summary>
/// The match scene's hierarchy: scene objects that code reaches through Instance.
/// </summary>
public class CHierarchy : CSingletonMono<CHierarchy>
{
	/// <summary>
	/// Holds the match's audio sources as children, each keyed by its object name; set in the scene.
	/// </summary>
	public GameObject obSoundRoot;
}
