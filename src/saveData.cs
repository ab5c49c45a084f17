/*
 * Serializable save record converted to and from JSON in PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class saveData
{
	public int m_currentLevelNumber;

	public bool m_pistol;
	public bool m_rifle;

	public bool m_soundOff;

	public int m_headShot;
	public int m_legShot;
	public int m_bodyShot;
}
