/*
 * Pools hit effects, blood, barrel explosions and bullet tracers, and plays weapon and zombie
 * sounds on AudioSources that callers pass in. Awake creates each pool by instantiating its prefab
 * as many times as the matching count field says, and it deactivates every copy. The effect
 * methods then reuse the first inactive copy in a pool by placing and activating it. When every
 * copy is active they do nothing, and a copy becomes available again only once something
 * deactivates it. Apart from ShotPistol, every sound method checks m_soundOffFlag first, so one
 * flag silences them.
 */
using UnityEngine;
using System.Collections.Generic;


public class bulletManager : MonoBehaviour {

    /// <summary>
    /// Tracer pool, filled in Awake from m_tracer; tracerInstantiate walks it by index up to
    /// m_tracerCount rather than by the list's Count.
    /// </summary>
    private List<GameObject> m_bulletTracers = new List<GameObject>();
    public GameObject m_tracer;
    /// <summary>
    /// Number of tracer copies made in Awake. It is read only there, so changing it later does not
    /// resize the pool.
    /// </summary>
    public int m_tracerCount = 0;
    /// <summary>
    /// Speed in units per second given to a tracer's Rigidbody along the caller's forward axis;
    /// with the default 60 a tracer leaves at 60 units per second.
    /// </summary>
    public float m_forceBulletPower = 60.0f;
    /// <summary>
    /// When true, the sound methods return without playing anything; set through setSoundOffFlag.
    /// </summary>
    public bool m_soundOffFlag = false;
    public GameObject m_blood1;
    public GameObject m_blood2;
    public GameObject m_blood3;

    /// <summary>
    /// Pools for the three blood prefabs; their sizes come from the matching count fields below.
    /// </summary>
    private List<GameObject> m_blood1List = new List<GameObject>();
    private List<GameObject> m_blood2List = new List<GameObject>();
    private List<GameObject> m_blood3List = new List<GameObject>();

    /// <summary>
    /// Copies made per blood prefab in Awake. Zero leaves that pool empty, and the matching blood
    /// method then does nothing.
    /// </summary>
    public int m_blood1ListCount = 0;
    public int m_blood2ListCount = 0;
    public int m_blood3ListCount = 0;

    public GameObject m_barelExplosion;
    public int m_barelListCount = 0;
    private List<GameObject> m_barelExplosionsList = new List<GameObject>();

    public GameObject m_metallHitEffect;
    public int m_metallEffectListCount = 0;
    private List<GameObject> m_metallEffectList = new List<GameObject>();

    public GameObject m_sandHitEffect;
    public int m_sandEffectListCount = 0;
    private List<GameObject> m_sandEffectList = new List<GameObject>();

    public GameObject m_woodHitEffect;
    public int m_woodEffectListCount = 0;
    private List<GameObject> m_woodEffectList = new List<GameObject>();

    public GameObject m_stoneHitEffect;
    public int m_stoneEffectListCount = 0;
    private List<GameObject> m_stoneEffectList = new List<GameObject>();

    /// <summary>
    /// Candidate prefabs for meat hits. Awake picks one of them at random for each pooled copy, so
    /// the mix of variants is fixed once the pool is built.
    /// </summary>
    public GameObject[] m_meatHitEffect;
    public int m_meatEffectCount = 0;
    private List<GameObject> m_meatEffectList = new List<GameObject>();

    public AudioClip m_rifleShotAudio;
    public AudioClip m_pistolShotAudio;

    public AudioClip m_pistoSlideAudio;
    public AudioClip m_rifleSlideAudio;
    public AudioClip m_axeSlideAudio;

    /// <summary>
    /// Clip arrays from which axeAtackSound and axeHitSound each pick one clip at random.
    /// </summary>
    public AudioClip[] m_axeAtack;
    public AudioClip[] m_axeHit;

    public AudioClip m_audioPistolReload;
    public AudioClip m_audioPistolReloadMidle;
    public AudioClip m_audioPistolReloadEnd;


    public AudioClip m_audioRifleReload;
    public AudioClip m_audioRifleReloadMidle;
    public AudioClip m_audioRifleReloadEnd;

    /// <summary>
    /// Clip arrays from which the death, damage and hit-reaction methods pick one at random; if an
    /// array is null or empty, that method plays nothing.
    /// </summary>
    public AudioClip[] m_deathSounds;
    public AudioClip[] m_addDamage;
    public AudioClip[] m_hitZombieReactionSounds;

    /// <summary>
    /// Random pools for the zombie scream and grunt methods; the butcher has a single clip instead.
    /// </summary>
    public AudioClip[] m_screamZombie;
    public AudioClip[] m_gruntZombie;
    public AudioClip m_butcherScream;

    public void setSoundOffFlag(bool soundOffFlag)
    {
        m_soundOffFlag = soundOffFlag;
    }
    /// <summary>
    /// Guards run in order: the flag, then the source, then a non-empty array, then an idle source,
    /// so a grunt is dropped rather than started over a sound the source reports as playing.
    /// Random.Range with int bounds excludes the upper bound, so with 4 clips the index is 0 to 3.
    /// </summary>
    public void soundGruntZombie(AudioSource audiosource)
    {
        if (!m_soundOffFlag)
            if (audiosource != null)
                if (m_gruntZombie != null && m_gruntZombie.Length > 0)
                    if(!audiosource.isPlaying)
                audiosource.PlayOneShot(m_gruntZombie[Random.Range(0, m_gruntZombie.Length)]);
    }
    /// <summary>
    /// Unlike the other zombie sounds, the hit reaction interrupts: the source is stopped first, so
    /// the reaction clip starts right away instead of being skipped.
    /// </summary>
    public void soundHitReactionZombie(AudioSource audiosource)
    {
        if (!m_soundOffFlag)
            if (audiosource != null && m_hitZombieReactionSounds != null)
                if (m_hitZombieReactionSounds.Length > 0)
                {
                    if (audiosource.isPlaying)
                        audiosource.Stop();

                    if (!audiosource.isPlaying)
                        audiosource.PlayOneShot(m_hitZombieReactionSounds[Random.Range(0, m_hitZombieReactionSounds.Length)]);
                }
    }
    
    /// <summary>
    /// Uses one fixed clip, and like the grunt it is skipped while the source is playing.
    /// </summary>
    public void soundScreamButcher(AudioSource audiosource)
    { 
        if(!m_soundOffFlag)
            if(audiosource != null && m_butcherScream != null)
                if(!audiosource.isPlaying)
        audiosource.PlayOneShot(m_butcherScream);
    }
    /// <summary>
    /// Same guard chain as soundGruntZombie, drawing from the scream clips.
    /// </summary>
    public void soundScreamZombie(AudioSource audiosource)
    {
        if (!m_soundOffFlag)
            if (audiosource != null)
                if (m_screamZombie != null && m_screamZombie.Length > 0)
                    if(!audiosource.isPlaying)
                audiosource.PlayOneShot(m_screamZombie[Random.Range(0, m_screamZombie.Length)]);
    }

    public void addDamageSounds(AudioSource audiosource)
    {
        if (!m_soundOffFlag)
            if (audiosource != null)
                if (m_addDamage != null && m_addDamage.Length > 0)
                    if(!audiosource.isPlaying)
                    audiosource.PlayOneShot(m_addDamage[Random.Range(0, m_addDamage.Length)]);
    }
    /// <summary>
    /// Same guard chain as addDamageSounds: the flag, the source, a non-empty array and an idle
    /// source, then one random death clip.
    /// </summary>
    public void deathSounds(AudioSource audiosource)
    {
        if(!m_soundOffFlag)
            if (audiosource != null)
                if (m_deathSounds != null && m_deathSounds.Length>0)
                    if(!audiosource.isPlaying)
        audiosource.PlayOneShot(m_deathSounds[Random.Range(0, m_deathSounds.Length)]);
    }

    /// <summary>
    /// Stops the source and then plays a random axe-hit clip, so each new hit replaces the previous
    /// one instead of layering on top of it.
    /// </summary>
    public void axeHitSound(AudioSource audiosource)
    { 
        if(!m_soundOffFlag)
            if (audiosource != null)
            {
                if(audiosource.isPlaying)
                    audiosource.Stop();
                audiosource.PlayOneShot(m_axeHit[Random.Range(0, m_axeHit.Length)]);
            }
    }

    /// <summary>
    /// Weapon codes: 1 plays the pistol slide, 2 the rifle slide and 3 the axe slide; any other
    /// value plays nothing. Each branch method checks the flag and the source again.
    /// </summary>
    public void slideAudioPlay(AudioSource audiosource, int modelWeapon)
    {
        if(!m_soundOffFlag)
            if(audiosource != null)
            {
                if (modelWeapon == 2)
                    RifleSlide(audiosource);

                if (modelWeapon == 1)
                    PistoSlide(audiosource);

                if (modelWeapon == 3)
                    AxeSlide(audiosource);
            }
    }



    /// <summary>
    /// Pistol reload is split into start, middle and end clips, each with its own entry point, so
    /// each stage can be triggered on its own; each is skipped if its clip is unassigned.
    /// </summary>
    public void audioPistolReloadStart(AudioSource audiosource)
    {
        if (!m_soundOffFlag)
            if (audiosource != null)
                if (m_audioPistolReload != null)
                    audiosource.PlayOneShot(m_audioPistolReload);
    }
    public void audioPistolReloadMidle(AudioSource audiosource)
    { 
        if (!m_soundOffFlag)
            if (audiosource != null)
                if (m_audioPistolReloadMidle != null)
                    audiosource.PlayOneShot(m_audioPistolReloadMidle);
    }
    public void audioPistolReloadEnd(AudioSource audiosource)
    { 
        if (!m_soundOffFlag)
            if (audiosource != null)
                if (m_audioPistolReloadEnd != null)
                    audiosource.PlayOneShot(m_audioPistolReloadEnd);
    }




    /// <summary>
    /// Rifle counterparts of the pistol reload start, middle and end methods.
    /// </summary>
    public void audioRifleReloadStart(AudioSource audiosource)
    {
        if (!m_soundOffFlag)
        if (audiosource != null)
            audiosource.PlayOneShot(m_audioRifleReload);
    }
    public void audioRifleReloadMidle(AudioSource audiosource)
    {
        if (!m_soundOffFlag)
        if (audiosource != null)
            audiosource.PlayOneShot(m_audioRifleReloadMidle);
    }
    public void audioRifleReloadEnd(AudioSource audiosource)
    {
        if (!m_soundOffFlag)
        if (audiosource != null)
            audiosource.PlayOneShot(m_audioRifleReloadEnd);
    }


    /// <summary>
    /// The three slide methods play their clip on top of whatever the source is doing, with no idle
    /// check and no stop.
    /// </summary>
    public void AxeSlide(AudioSource audiosource)
    {
        if (!m_soundOffFlag)
            if (audiosource != null)
                audiosource.PlayOneShot(m_axeSlideAudio);
    }

    public void PistoSlide(AudioSource audiosurce)
    {
        if(!m_soundOffFlag)
        if(audiosurce != null)
            audiosurce.PlayOneShot(m_pistoSlideAudio);
    }

    public void RifleSlide(AudioSource audiosource)
    {
        if (!m_soundOffFlag)
            if(audiosource != null)
            audiosource.PlayOneShot(m_rifleSlideAudio);
    }

    /// <summary>
    /// Plays a random axe swing clip without stopping the source or waiting for it to go idle.
    /// </summary>
    public void axeAtackSound(AudioSource audiosource)
    {
        if (!m_soundOffFlag)
            if (audiosource != null)
                audiosource.PlayOneShot(m_axeAtack[Random.Range(0, m_axeAtack.Length)]);
    }

    /// <summary>
    /// Shot codes: 2 is the rifle and 1 the pistol; any other value, including the axe code 3 that
    /// slideAudioPlay accepts, gives no shot sound.
    /// </summary>
    public void ShootSound(AudioSource audiosource, int modelWeapon)
    {
        if (!m_soundOffFlag)
            if (audiosource != null)
            {
                if (modelWeapon == 2)
                {
                    ShotRifle(audiosource);
                }
                if (modelWeapon == 1)
                {
                    ShotPistol(audiosource);
                }
            }
    }

    public void ShotRifle(AudioSource audiosource)
    {
        if (!m_soundOffFlag)
            if (audiosource != null)
                audiosource.PlayOneShot(m_rifleShotAudio);

    }

    /// <summary>
    /// Stops the source before playing, so rapid pistol shots restart the sound instead of
    /// stacking. It has no m_soundOffFlag check of its own; ShootSound checks the flag before
    /// calling it.
    /// </summary>
    public void ShotPistol(AudioSource audiosource)
    {
            if(audiosource != null)
                if(m_pistolShotAudio != null)
                {
                    if(audiosource.isPlaying)
                        audiosource.Stop();
                    audiosource.PlayOneShot(m_pistolShotAudio);
                }
    }

	// Use this for initialization
	void Awake () {
        // Each copy is instantiated at the prefab's own transform with no parent, then deactivated
        // at once, so it stays hidden and counts as free for the effect methods.
        for(int a = 0; a < m_metallEffectListCount; a++)
        { 
            GameObject spawnedEffect = Instantiate(m_metallHitEffect);
            spawnedEffect.SetActive(false);
            m_metallEffectList.Add(spawnedEffect);
        }
        for(int a = 0; a < m_sandEffectListCount; a++)
        {
            GameObject SpawnedSandEffect = Instantiate(m_sandHitEffect);
            SpawnedSandEffect.SetActive(false);
            m_sandEffectList.Add(SpawnedSandEffect);
        }
        for(int a = 0; a < m_woodEffectListCount; a++)
        {
            GameObject SpawnedWoodEffect = Instantiate(m_woodHitEffect);
            SpawnedWoodEffect.SetActive(false);
            m_woodEffectList.Add(SpawnedWoodEffect);
        }
        for(int a = 0; a < m_stoneEffectListCount; a++)
        {
            GameObject SpawnedStoneEffect = Instantiate(m_stoneHitEffect);
            SpawnedStoneEffect.SetActive(false);
            m_stoneEffectList.Add(SpawnedStoneEffect);
        }
        for(int a = 0; a< m_meatEffectCount;a++)
        {
            // Each copy draws its own prefab: with 3 prefabs and m_meatEffectCount 10, each of the
            // 10 copies gets index 0, 1 or 2 independently.
            GameObject SpawnedMeatHit = Instantiate(m_meatHitEffect[Random.Range(0,m_meatHitEffect.Length)]);
            SpawnedMeatHit.SetActive(false);
            m_meatEffectList.Add(SpawnedMeatHit);
        }
        for(int a = 0; a < m_barelListCount; a++)
        {
            GameObject spawnedBarel = Instantiate(m_barelExplosion);
            spawnedBarel.SetActive(false);
            m_barelExplosionsList.Add(spawnedBarel);
        }
        for (int a = 0; a < m_blood1ListCount; a++)
        {
            GameObject spawnedBlood1 = Instantiate(m_blood1);
            spawnedBlood1.SetActive(false);
            m_blood1List.Add(spawnedBlood1);
        }
        for(int a = 0; a < m_blood2ListCount; a ++)
        {
            GameObject spawnedBlood2 = Instantiate(m_blood2);
            spawnedBlood2.SetActive(false);
            m_blood2List.Add(spawnedBlood2);
        }
        for(int a = 0; a < m_blood3ListCount; a ++)
        {
            GameObject spawnedBlood3 = Instantiate(m_blood3);
            spawnedBlood3.SetActive(false);
            m_blood3List.Add(spawnedBlood3);
        }
        for (int a = 0; a < m_tracerCount; a++)
        {
            GameObject spawnedTracer = Instantiate(m_tracer);
            spawnedTracer.SetActive(false);
            m_bulletTracers.Add(spawnedTracer);
        }
	}

    /// <summary>
    /// Scans from index 0 for the first copy that is inactive and has a ParticleSystem, and uses
    /// only that one, so each call fires at most one effect.
    /// </summary>
    public void meatEffectInstance(RaycastHit hit)
    {
            if(m_meatEffectList != null)
                for (int a = 0; a < m_meatEffectList.Count; a++)
                {
                    // activeInHierarchy serves as the free marker: a copy counts as in use from
                    // SetActive(true) until something deactivates it.
                    if (m_meatEffectList[a] != null && !m_meatEffectList[a].gameObject.activeInHierarchy)
                    {
                        ParticleSystem ps = m_meatEffectList[a].GetComponent<ParticleSystem>();
                        if (ps != null)
                        {
                            m_meatEffectList[a].transform.position = hit.point;
                            // LookRotation(hit.normal) turns the effect's forward axis to point
                            // out of the hit surface along its normal.
                            m_meatEffectList[a].transform.eulerAngles = Quaternion.LookRotation(hit.normal).eulerAngles;
                            // Parenting to the hit collider makes the effect follow that object if
                            // it moves. SetParent keeps the world position just set, and the
                            // parent stays until the copy is reused for another hit.
                            m_meatEffectList[a].transform.SetParent(hit.collider.transform);
                            m_meatEffectList[a].SetActive(true);
                            break;
                        }
                }
            }
    }

    /// <summary>
    /// Same placement as meatEffectInstance: it puts a copy at the hit point, facing along the
    /// normal and parented to the hit collider, but draws from the stone pool.
    /// </summary>
    public void stoneEffectInstance(RaycastHit hit)
    {    
            if(m_stoneEffectList != null)
                for (int a = 0; a < m_stoneEffectList.Count; a++)
                {
                    if (m_stoneEffectList[a] != null && !m_stoneEffectList[a].gameObject.activeInHierarchy)
                    {
                        ParticleSystem ps = m_stoneEffectList[a].GetComponent<ParticleSystem>();
                        if (ps != null)
                        {
                            m_stoneEffectList[a].transform.position = hit.point;
                            m_stoneEffectList[a].transform.eulerAngles = Quaternion.LookRotation(hit.normal).eulerAngles;
                            m_stoneEffectList[a].transform.SetParent(hit.collider.transform);
                            m_stoneEffectList[a].SetActive(true);
                            break;
                        }
                    }
                }
    }

    /// <summary>
    /// Same placement as the other hit effects, drawing from the wood pool.
    /// </summary>
    public void woodEffectInstance(RaycastHit hit)
    {
            if(m_woodEffectList != null)
                for (int a = 0; a < m_woodEffectList.Count; a++)
                {
                    if (m_woodEffectList[a] != null && !m_woodEffectList[a].gameObject.activeInHierarchy)
                    {
                        ParticleSystem ps = m_woodEffectList[a].GetComponent<ParticleSystem>();
                        if (ps != null)
                        {
                            m_woodEffectList[a].transform.position = hit.point;
                            m_woodEffectList[a].transform.eulerAngles = Quaternion.LookRotation(hit.normal).eulerAngles;
                            m_woodEffectList[a].transform.SetParent(hit.collider.transform);
                            m_woodEffectList[a].SetActive(true);
                            break;
                        }
                    }
                }
    }

    /// <summary>
    /// Same placement as the other hit effects, drawing from the sand pool.
    /// </summary>
    public void sandEffectInstance(RaycastHit hit)
    {
            if(m_sandEffectList != null)
                for (int a = 0; a < m_sandEffectList.Count; a++)
                {
                    if (m_sandEffectList[a] != null && !m_sandEffectList[a].gameObject.activeInHierarchy)
                    {
                        ParticleSystem ps = m_sandEffectList[a].GetComponent<ParticleSystem>();
                        if (ps != null)
                        {
                            m_sandEffectList[a].transform.position = hit.point;
                            m_sandEffectList[a].transform.eulerAngles = Quaternion.LookRotation(hit.normal).eulerAngles;
                            m_sandEffectList[a].transform.SetParent(hit.collider.transform);
                            m_sandEffectList[a].SetActive(true);
                            break;
                        }
                    }
                }
    }
    /// <summary>
    /// Same placement as the other hit effects, drawing from the metal pool.
    /// </summary>
    public void metallEffectInstance(RaycastHit hit)
    {
            if(m_metallEffectList != null)
                for (int a = 0; a < m_metallEffectList.Count; a++ )
                { 
                    if(m_metallEffectList[a] != null && !m_metallEffectList[a].gameObject.activeInHierarchy)
                    {
                            ParticleSystem ps = m_metallEffectList[a].GetComponent<ParticleSystem>();
                            if (ps != null)
                            {
                                m_metallEffectList[a].transform.position = hit.point;
                                m_metallEffectList[a].transform.eulerAngles = Quaternion.LookRotation(hit.normal).eulerAngles;
                                m_metallEffectList[a].transform.SetParent(hit.collider.transform);
                                m_metallEffectList[a].SetActive(true);
                                break;
                            }
                    }
                }
    }
    /// <summary>
    /// Explosion copies take the caller's position and rotation. Unlike the hit effects they are
    /// not parented and need no ParticleSystem component.
    /// </summary>
    public void explosionBarelInstantiate(Transform transformFromCaller)
    { 
        if(m_barelExplosionsList != null)
            if(transformFromCaller != null)
                for (int a = 0; a < m_barelExplosionsList.Count; a++)
                {
                    if (m_barelExplosionsList[a] != null && !m_barelExplosionsList[a].gameObject.activeInHierarchy)
                    {
                        m_barelExplosionsList[a].transform.eulerAngles = transformFromCaller.eulerAngles;
                        m_barelExplosionsList[a].transform.position = transformFromCaller.position;
                        m_barelExplosionsList[a].SetActive(true);
                        break;
                    }
                }
    }
    /// <summary>
    /// Takes its rotation from qt and its position from the caller. There is no component check, so
    /// the first inactive copy is used.
    /// </summary>
    public void blood3Instantiate(Transform transformFromCaller, Quaternion qt)
    {
        if (m_blood3List != null)
            if (transformFromCaller != null)
                for (int a = 0; a < m_blood3List.Count; a++)
                {
                    if(m_blood3List[a] != null && !m_blood3List[a].gameObject.activeInHierarchy)
                    {
                        m_blood3List[a].transform.eulerAngles = qt.eulerAngles;
                        m_blood3List[a].transform.position = transformFromCaller.position;
                        m_blood3List[a].SetActive(true);
                        break;
                    }
                }
    }
    public void blood2Instantiate(Transform transformFromCaller, Quaternion qt)
    {
        if (m_blood2List != null)
            if (transformFromCaller != null)
                for(int a = 0; a < m_blood2List.Count;a++)
                {
                    if (m_blood2List[a] != null && !m_blood2List[a].gameObject.activeInHierarchy)
                    {
                       // includeInactive true is needed because the pooled copy is still inactive
                       // here; the default overload finds components only on active objects, so it
                       // would return nothing.
                       ParticleSystem ps = m_blood2List[a].GetComponentInChildren<ParticleSystem>(true);
                       if (ps != null)
                        {
                            m_blood2List[a].transform.eulerAngles = qt.eulerAngles;
                            m_blood2List[a].transform.position = transformFromCaller.position;
                            m_blood2List[a].SetActive(true);
                            break;
                        }
                    }

                }
    }
    /// <summary>
    /// Same search and placement as blood2Instantiate, drawing from the blood1 pool.
    /// </summary>
    public void blood1Instantiate(Transform transformFromCaller, Quaternion qt)
    {
            if(m_blood1List != null)
                if(transformFromCaller != null)
                    for(int a = 0; a < m_blood1List.Count; a++)
                    {
                        if (m_blood1List[a] != null && !m_blood1List[a].gameObject.activeInHierarchy)
                        {
                            ParticleSystem ps = m_blood1List[a].GetComponentInChildren<ParticleSystem>(true);
                            if (ps != null)
                            {
                                m_blood1List[a].transform.eulerAngles = qt.eulerAngles;
                                m_blood1List[a].transform.position = transformFromCaller.position;
                                m_blood1List[a].SetActive(true);
                                break;
                            }
                        }
                    }
    }
    /// <summary>
    /// Takes the first inactive tracer at indices 0 to m_tracerCount-1 that has a Rigidbody, places
    /// it on the caller and launches it.
    /// </summary>
    public void tracerInstantiate(Transform transformFromCaller)
    {
            if(m_bulletTracers != null)
                for (int a = 0; a < m_tracerCount; a++)
                {
                    if (m_bulletTracers[a] != null)
                        if (!m_bulletTracers[a].activeInHierarchy)
                        {
                            // Copies without a Rigidbody are passed over, since the launch is
                            // given through its velocity.
                            Rigidbody rb = m_bulletTracers[a].GetComponent<Rigidbody>();
                            if (rb != null)
                            {
                                m_bulletTracers[a].SetActive(true);
                                m_bulletTracers[a].transform.eulerAngles = transformFromCaller.eulerAngles;
                                m_bulletTracers[a].transform.position = transformFromCaller.position;
                                // TransformDirection turns the scaled local forward vector into
                                // world space without applying the caller's scale. The tracer
                                // therefore moves at m_forceBulletPower along the caller's forward
                                // axis.
                                rb.velocity = transformFromCaller.TransformDirection(Vector3.forward * m_forceBulletPower);
                                break;
                            }
                        
                    }
                }
    }

	/// <summary>
	/// Start and Update are empty; all of the work happens in Awake and in the public methods
	/// above.
	/// </summary>
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
