/*
 * Component holding one configurable float, lifeTime, which defaults to 5.
 */
using UnityEngine;

public class DecalDestroyer : MonoBehaviour
{
	public float lifeTime = 5.0f;
}
