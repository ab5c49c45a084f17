/*
 * Tracks player health and shows it on a slider. Each hit flashes a full-screen damage image that
 * then fades out. At zero health the player is replaced by a ragdoll and the continue UI is shown.
 * addDamage is the entry point; it does nothing until Start has set health to full, and it plays
 * hurt or death sounds through the scene's bulletManager when one is present.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerHealth : MonoBehaviour
{
	public float fullHealth;
	public float currentHealth;
	public Image damageScreen;
	private bool damaged;
	private Color flashColor = new Color(255f, 255f, 255f, 1f);
	private float flashSpeed = 5f;
	public Slider m_healthSlider;
	public GameObject m_ragDoll;
	public AudioSource m_audioSource;
	private bulletManager m_bulletManager;
	private bool m_initialize;
	private buttonAnimationUI m_buttonAnimationUI;

	/// <summary>
	/// m_ragDoll starts as a prefab and is replaced by a hidden scene copy, which makeDead later
	/// moves to the player and shows.
	/// </summary>
	private void Awake()
    {
		
		if (m_ragDoll != null)
		{
			m_ragDoll = Instantiate(m_ragDoll, transform.position, transform.rotation);
			m_ragDoll.SetActive(false);
		}
	}
	private void activeImageDamage(bool active)
    {
		damageScreen.enabled = active;
		damageScreen.gameObject.active = active;
	}
    void Start()
    {
		m_bulletManager = FindObjectOfType<bulletManager>();
		m_audioSource = GetComponent<AudioSource>();
		activeImageDamage(false);
		currentHealth = fullHealth;
		m_healthSlider.maxValue = fullHealth;
		m_healthSlider.value = currentHealth;
		m_initialize = true;
	}

    /// <summary>
    /// A frame with damage sets the image to flashColor. Later frames lerp its color toward clear
    /// by flashSpeed × deltaTime and hide it once alpha is 0.1 or less. damaged is reset every
    /// frame, so only hits since the last frame flash.
    /// </summary>
    private void Update()
    {
		if(m_audioSource == null)
        {
			m_audioSource = GetComponent<AudioSource>();
		}
		if(m_bulletManager == null)
        {
			m_bulletManager = FindObjectOfType<bulletManager>();
		}
		if (damaged)
		{
			activeImageDamage(true);
			damageScreen.color = flashColor;
		}
		else
		{
			damageScreen.color = Color.Lerp(damageScreen.color, Color.clear, flashSpeed * Time.deltaTime);
		}
		if (damageScreen.color.a <= 0.1)
		{
			activeImageDamage(false);
		}
		damaged = false;
	}

	private void deathAudio()
	{
		if(m_bulletManager != null && m_audioSource != null)
        {
			m_bulletManager.deathSounds(m_audioSource);
        }
	}
	private void damageAudio()
	{
		if (m_bulletManager != null && m_audioSource != null)
		{
			m_bulletManager.addDamageSounds(m_audioSource);
		}
	}
	/// <summary>
	/// Health can drop below zero. A hit that reaches 0 or less calls makeDead; any other hit plays
	/// a hurt sound.
	/// </summary>
	public void addDamage(float damage)
	{
		if (m_initialize)
		{
			currentHealth -= damage;
			m_healthSlider.value = currentHealth;
			damaged = true;
			if (currentHealth <= 0)
			{
				makeDead();

			}
			else
			{
				damageAudio();
			}
		}
	}
	/// <summary>
	/// Hides the damage image and the whole buttonAnimationUI object.
	/// </summary>
	public void NextLevel()
	{
		activeImageDamage(false);
		if(m_buttonAnimationUI == null)
        {
			m_buttonAnimationUI = FindObjectOfType<buttonAnimationUI>();
        }
		if (m_buttonAnimationUI != null)
		{
			m_buttonAnimationUI.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Deactivates the player object, which stops its Update. The ragdoll copy and damage image
	/// stay visible, the touch controls are hidden, and the continue block is shown.
	/// </summary>
	public void makeDead()
    {
		deathAudio();
		damageScreen.color = flashColor;
		m_ragDoll.transform.position = transform.position;
		m_ragDoll.transform.eulerAngles = transform.eulerAngles;
		m_ragDoll.SetActive(true);
		activeImageDamage(true);
		m_healthSlider.value = 0;
		m_healthSlider.gameObject.SetActive(false);
		this.gameObject.SetActive(false);
		if (m_buttonAnimationUI == null)
		{
			m_buttonAnimationUI = FindObjectOfType<buttonAnimationUI>();
		}
		if (m_buttonAnimationUI != null)
		{
			m_buttonAnimationUI.m_jumpButton.gameObject.SetActive(false);
			m_buttonAnimationUI.m_moveLeft.gameObject.SetActive(false);
			m_buttonAnimationUI.m_moveRight.gameObject.SetActive(false);
			m_buttonAnimationUI.m_nextWeapon.gameObject.SetActive(false);
			m_buttonAnimationUI.m_previousWeapon.gameObject.SetActive(false);
			m_buttonAnimationUI.m_joystick.gameObject.SetActive(false);
			m_buttonAnimationUI.m_sliderWeapon.gameObject.SetActive(false);
			m_buttonAnimationUI.m_continueBlock.gameObject.SetActive(true);
		}
	}
}
