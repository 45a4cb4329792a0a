using UnityEngine;

/// Geographical location sources
public enum MoPubLocationAwareness
{
	/// <summary>
	/// Values are explicit so stored or passed integers keep their meaning.
	/// </summary>
	TRUNCATED = 0,
	DISABLED = 1, 			// Ignored location.
	NORMAL = 2,
}
