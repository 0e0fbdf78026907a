/*
 * Returns a particle effect object to ResourceManager once its system stops playing. Without a
 * ParticleSystem component the object is never returned.
 */
using UnityEngine;
public class Effect : MonoBehaviour
{
	public ParticleSystem ParticleSystem_;
	public ParticleSystem ParticleSystem
	{
		get
		{
			if(ParticleSystem_==null)
			{
				ParticleSystem_=GetComponent<ParticleSystem>();
			}
			return ParticleSystem_;
		}
		set
		{
			ParticleSystem_=value;
		}
	}
	void Update()
	{
		if(ParticleSystem!=null&&!ParticleSystem.isPlaying)
		{
			ResourceManager.Save(gameObject,false);
		}
	}
}
