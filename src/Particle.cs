/*
 * Returns a pooled particle object to the Scene.m_ObjectManager pool that matches m_ParticleType
 * once 1.3 s have passed since Awake or the last Init. An object whose type has no pool is
 * destroyed instead.
 */
using UnityEngine;

public class Particle : MonoBehaviour
{
    public eParticleType m_ParticleType;
    private float m_Time;

    void Awake()
    {
        m_Time = 0.0f;
    }

    /// <summary>
    /// Pooled instances must call this on reuse. Otherwise m_Time is already past 1.3, and the
    /// object is handed back on its first frame.
    /// </summary>
    public void Init ()
    {
        m_Time = 0.0f;
    }
	
	// Update is called once per frame
	void Update ()
    {
        m_Time += Time.deltaTime;
		if(m_Time > 1.3f)
        {
            switch(m_ParticleType)
            {
                case eParticleType.SelectParticle:  Scene.m_ObjectManager.PutSelectParticleObj(gameObject);
                                                    break;
                              
                case eParticleType.ClearParticle:   Scene.m_ObjectManager.PutClearParticleObj(gameObject);
                                                    break;
   
                case eParticleType.DustParticle:    Scene.m_ObjectManager.PutDustParticleObj(gameObject);
                                                    break;

                case eParticleType.ItemClearParticle: Scene.m_ObjectManager.PutItemClearParticleObj(gameObject);
                                                    break;

                case eParticleType.BonusClearParticle: Scene.m_ObjectManager.PutBonusClearParticleObj(gameObject);
                                                    break;

                default:                            Destroy(gameObject);
                                                    break;
            }

        }
	}
    
    public void Play(string sAniName)
    {
        // Plays a named clip on the object's legacy Animation component.
        gameObject.animation.Play(sAniName);
    }
}
