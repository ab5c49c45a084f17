using UnityEngine;

/// <summary>
/// Serializable so its fields can be edited in the inspector.
/// </summary>
[System.Serializable]
public class ParticleExamples
{
	public string title;													// The effect name
	[TextArea]
    public string description;												// The effect description
	public bool isWeaponEffect;
	
	public GameObject particleSystemGO;										// The particle effect
	public Vector3 particlePosition;										// The position of the particle to instantiate
	public Vector3 particleRotation;										// The rotation of the particle when he is generate
}
