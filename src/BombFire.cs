/*
 * A short-lived blast whose sphere trigger damages each Enemy-tagged object it touches through
 * that object's BattleValue. It destroys itself after half a second. SetBombState must run before
 * any hit, because it fetches the collider and emitter and sizes them.
 */
using UnityEngine;

public class BombFire : MonoBehaviour {
	
	private const float Max_LifeTime = 0.5f;
	
	private float LifeTime;
	private float BombRange;
	private float speed;
	private SphereCollider SphCollider;
	private GameObject PS_BombFire;
	private ParticleEmitter mParticleEmitter;
	public int attackPower;
	public GameObject Owner;
	
    void Start()
    {

    }
	
	public void SetBombState(float Range)
	{
        SphCollider = gameObject.GetComponent<SphereCollider>();
        mParticleEmitter = gameObject.GetComponentInChildren<ParticleEmitter>();
		
		// Particles are sized 1.5 times the range, so a range of 4 gives a size of 6.
		float m_Range = Range/2;
		LifeTime = Max_LifeTime;
		SphCollider.radius = Range;
		mParticleEmitter.minSize = Range+m_Range;
		mParticleEmitter.maxSize = Range+m_Range;
		mParticleEmitter.rndVelocity = Vector3.one*(Range+m_Range);
	}
	
    void Update()
    {
		//time
		LifeTime -= Time.deltaTime;
		if(LifeTime<=0.0f)
			Destroy(gameObject);
    }

	void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.tag == "Enemy")
        {
			BattleValue aBattleValue = other.gameObject.GetComponent<BattleValue>();
			
			aBattleValue.BeDamage(gameObject);
        }
	}
}
