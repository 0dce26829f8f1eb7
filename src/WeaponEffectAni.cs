/*
 * Flies a weapon sprite along a curve to a target and applies the hit on contact. Fire stores the
 * damage data and fixes the start and bend points. Update then advances the curve each frame while
 * m_Start is set, and on contact the object returns itself to the weapon pool.
 */
using UnityEngine;

public class WeaponEffectAni : MonoBehaviour {

	// Update is called once per frame
	void Update ()
	{
				if (m_Start) {
						UpdatePosition ();
				
				}
	}
	
	private float m_Time;
	
	/// <summary>
	/// Fraction of the path covered per second; at the default of 0.01 a full flight takes 100
	/// seconds.
	/// </summary>
	public float m_Speed = 0.01f;
	
	public Vector3 m_From = Vector3.zero;
	public Vector3 m_Middle = Vector3.zero;
	public Vector3 m_To = Vector3.zero;
	
	private NSprite m_Self;
	private NSpriteAnimator m_Target;
	private GameObject m_TargetObj;
	
	private bool m_Start;
	
	private WeaponOperation m_Operation;
	
	public void Fire (Rect tPos, GameObject TargetObj, eWeaponCondition Condition, int iDamage, bool bLast)
	{
		m_Time = 0.0f;
		m_Start = true;
		
		m_Operation.m_Conditon = Condition;
		m_Operation.m_Damage = iDamage;
		m_Operation.m_Last = bLast;
		
		m_Self = gameObject.transform.GetComponent< NSprite > ();
		m_Self.position = tPos;
		
		m_TargetObj = TargetObj;
		m_Target = m_TargetObj.GetComponent< NSpriteAnimator > ();
		
		
		int sx = (int)m_Target.guiRect.x;
		int sy = (int)m_Target.guiRect.y;
		
		// The bend point lies 100 units beyond the start, on the side away from the target's left
		// edge, and halfway between them vertically, so the path bows outward.
		if (m_Self.position.x > sx) {
				m_From.x = m_Self.position.x;
				m_From.y = m_Self.position.y;

				m_Middle.x = m_Self.position.x + 100.0f;
				m_Middle.y = (m_Self.position.y + sy) * 0.5f;
		} else {
				m_From.x = m_Self.position.x;
				m_From.y = m_Self.position.y;

				m_Middle.x = m_Self.position.x - 100.0f;
				m_Middle.y = (m_Self.position.y + sy) * 0.5f;
		}
	}
	
	private void InstantiateDamageEffect(int iDamage)
	{
		GameObject DamageObj = Scene.m_ObjectManager.GetDamageObj ();
		Number scr_damage = DamageObj.GetComponent<Number> ();
		
		Rect rt = m_Target.guiRect;
		rt.x -= 10.0f;
		rt.y = rt.y + rt.height + 30.0f;
		scr_damage.position = rt;
		
		scr_damage.SetValue(iDamage);
		scr_damage.GetComponent<MoveAni> ().Move ();
	}
	
	private void UpdatePosition ()
	{
		if (m_Target == null) {
			return;
		}

		Rect rt = m_Target.guiRect;
	
		// Recomputed every frame so that the path follows a moving target's centre.
		m_To.x = rt.x + rt.width * 0.5f;
		m_To.y = rt.y + rt.height * 0.5f;
	
		m_Time += Time.deltaTime * m_Speed;
	
		float fMaxTime = 1.0f;
	
		if (m_Time > fMaxTime) {
				m_Time = fMaxTime;
				m_Start = false;
		}
	
		float t = m_Time;
	
		if (t > fMaxTime) {
				t = fMaxTime;
		}
	
		// Quadratic Bezier weights. At t = 0.5 they are 0.25, 0.5 and 0.25, so with From.x 100,
		// Middle.x 200 and To.x 50 the x position is 25 + 100 + 12.5 = 137.5.
		float fPow = t * t;
	
		float fTime = (fMaxTime - t);
		float fPow2Time = fTime * fTime;
	
		Vector3 npos = Vector3.zero;
	
		npos.x = (m_From.x) * fPow2Time + 2.0f * (m_Middle.x) * fTime * t + (m_To.x) * fPow;
		npos.y = (m_From.y) * fPow2Time + 2.0f * (m_Middle.y) * fTime * t + (m_To.y) * fPow;
		npos.z = (m_From.z) * fPow2Time + 2.0f * (m_Middle.z) * fTime * t + (m_To.z) * fPow;
	
		Rect rt2 = new Rect(m_Self.position);
		rt2.x = npos.x;
		rt2.y = npos.y;
	
		m_Self.position = rt2;
	
		Vector2 posTarget = Vector2.zero;
	
		posTarget.x = rt2.x + rt2.width * 0.5f;
		posTarget.y = rt2.y + rt2.height * 0.5f;
	
		// A hit is the sprite's centre inside the target's m_GUIRect. Clearing m_Target makes any
		// later UpdatePosition call return at once, so each shot applies its damage only once.
		if (m_Target.m_GUIRect.Contains (posTarget)) {
			m_TargetObj.GetComponent<BossCharAni>().Damage();
			
			Scene.m_PlayWnd.AddHp(m_Operation.m_Damage);
			
			if (m_Operation.m_Last) {
				Scene.m_PlayWnd.OnLastDamage(m_Operation);
			}

			InstantiateDamageEffect(m_Operation.m_Damage);
			
			m_Target = null;
			
			Scene.m_ObjectManager.PutWeaponObj (gameObject);
		}
	}
}
