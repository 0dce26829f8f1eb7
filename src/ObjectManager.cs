/*
 * Keeps reusable pools of GameObjects for each kind of weapon, item, effect and particle, so that
 * callers get an instance from a Get method and give it back through the matching Put method
 * instead of destroying it. GetObj and PutObj switch visibility through NComponent.show and track
 * handed-out objects in active dictionaries, which OnGUI walks to draw them. Get3DObj and Put3DObj
 * switch objects with SetActive and keep only a free list. The select animation keeps its free
 * objects in a dictionary. Each wrapper binds one pool to its prefab from GameResources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectManager : MonoBehaviour {

	/// <summary>
	/// Each NComponent-based kind has a free list of hidden instances and an active dictionary of
	/// handed-out ones, keyed by each object's hash code.
	/// </summary>
	public ArrayList m_FreeWeaponArray = new ArrayList ();
	public Dictionary<int,GameObject> m_ActiveWeaponObjects = new Dictionary<int,GameObject> ();

	public ArrayList m_FreeItemArray = new ArrayList ();
	public Dictionary<int,GameObject> m_ActiveItemObjects = new Dictionary<int,GameObject> ();

	public ArrayList m_FreeEffectComboArray = new ArrayList ();
	public Dictionary<int,GameObject> m_ActiveEffectComboObjects = new Dictionary<int,GameObject> ();

	public ArrayList m_FreeEffectSleepArray = new ArrayList ();
	public Dictionary<int,GameObject> m_ActiveEffectSleepObjects = new Dictionary<int,GameObject> ();

	public ArrayList m_FreeEffectDamageArray = new ArrayList ();
	public Dictionary<int,GameObject> m_ActiveEffectDamageObjects = new Dictionary<int,GameObject> ();

	public ArrayList m_FreeEffectTextArray = new ArrayList ();
	public Dictionary<int,GameObject> m_ActiveEffectTextObjects = new Dictionary<int,GameObject> ();


	/// <summary>
	/// Takes the oldest free entry (index 0) and shows it. If the list is empty, or that entry is
	/// null or a destroyed object, a new copy of InstObj is made and placed under ParentObj. Only
	/// new instances are reparented, so a reused object keeps its old parent. A hash code that is
	/// already active is only logged, and the existing entry stays.
	/// </summary>
	public GameObject GetObj (ref ArrayList FreeList, ref Dictionary<int,GameObject> ActiveDictinary, Object InstObj, Transform ParentObj)
	{
		GameObject obj = null;
		
		if ( FreeList.Count > 0) {
			obj = (GameObject)FreeList [0];
			FreeList.RemoveAt (0);
			if( obj != null)
			{
				obj.GetComponent<NComponent>().show = true;
			}
		}
		
		if (obj == null) {
			obj = Instantiate (InstObj) as GameObject;
			obj.transform.parent = ParentObj;
		}
		
		if (!ActiveDictinary.ContainsKey (obj.GetHashCode ())) {
			ActiveDictinary.Add (obj.GetHashCode (), obj);
		} else {
			Util.Log("error) already object hash code {0}", obj.GetHashCode());
		}
		
		return obj;
	}

	/// <summary>
	/// Hides the object rather than deactivating it, appends it to the free list and drops it from
	/// the active dictionary. A null argument does nothing.
	/// </summary>
	public void PutObj (ref ArrayList FreeList, ref Dictionary<int,GameObject> ActiveDictinary, GameObject Obj)
	{
		if (Obj != null) {
			Obj.GetComponent<NComponent>().show = false;
			FreeList.Add (Obj);
			ActiveDictinary.Remove (Obj.GetHashCode ());
		}
	}

	/// <summary>
	/// Nothing is destroyed. Each non-null active object is hidden and moved to the free list, and
	/// null entries are discarded. The dictionary is cleared only after the loop, because removing
	/// entries while enumerating it would throw.
	/// </summary>
	public void DestroyAllObj(ref ArrayList FreeList, ref Dictionary<int, GameObject> ActiveDictinary)
	{
		foreach(KeyValuePair<int, GameObject> pair in ActiveDictinary)
		{
			if( pair.Value != null)
			{
				pair.Value.GetComponent<NComponent>().show = false;
				FreeList.Add(pair.Value);
			}
		}
		
		ActiveDictinary.Clear();
	}
	
	#region weapon
	
	public GameObject GetWeaponObj ()
	{
		GameObject obj = GetObj (ref m_FreeWeaponArray, ref m_ActiveWeaponObjects, GameResources.m_WeaponEffectObj, Scene.m_Scene.transform);
		obj.name = "weapon";
		return obj;
	}
	
	public void PutWeaponObj (GameObject Obj)
	{
		PutObj (ref m_FreeWeaponArray, ref m_ActiveWeaponObjects, Obj);
	}
	
	public void DestroyAllWeapon()
	{
		DestroyAllObj (ref m_FreeWeaponArray, ref m_ActiveWeaponObjects);
	}
	#endregion

	#region Item

	public GameObject GetItemObj ()
	{
		GameObject obj = GetObj (ref m_FreeItemArray, ref m_ActiveItemObjects, GameResources.m_ItemEffectObj, Scene.m_Scene.transform);
		return obj;
	}
	
	public void PutItemObj (GameObject Obj)
	{
		PutObj (ref m_FreeItemArray, ref m_ActiveItemObjects, Obj);
	}
	
	public void DestroyAllItem()
	{
		DestroyAllObj (ref m_FreeItemArray, ref m_ActiveItemObjects);
	}

	#endregion

	public GameObject GetComboObj ()
	{
		GameObject obj = GetObj (ref m_FreeEffectComboArray, ref m_ActiveEffectComboObjects, GameResources.m_ComboEffectObj, Scene.m_Scene.transform);
		obj.name = "effect_combo";
		return obj;
	}
	
	public void PutComboObj (GameObject Obj)
	{
		PutObj (ref m_FreeEffectComboArray, ref m_ActiveEffectComboObjects, Obj);
	}

	
	#region sleep effect
	
	public GameObject GetSleepObj ()
	{
		// The null parent leaves new sleep effects at the scene root rather than under
		// Scene.m_Scene.
		GameObject obj = GetObj (ref m_FreeEffectSleepArray, ref m_ActiveEffectSleepObjects, GameResources.m_BossSleepEffectObj, null);
		
		return obj;
	}
	
	public void PutSleepObj (GameObject Obj)
	{
		PutObj (ref m_FreeEffectSleepArray, ref m_ActiveEffectSleepObjects, Obj);
	}
	
	public void DestroyAllSleepObj()
	{
		DestroyAllObj (ref m_FreeEffectSleepArray, ref m_ActiveEffectSleepObjects);
	}
	
	#endregion

	#region damage

	public GameObject GetDamageObj ()
	{
		GameObject obj = GetObj (ref m_FreeEffectDamageArray, ref m_ActiveEffectDamageObjects, GameResources.m_DamageEffectObj, Scene.m_Scene.transform);
		obj.name = "effect_damage";
		return obj;
	}
	
	public void PutDamageObj (GameObject Obj)
	{
		PutObj (ref m_FreeEffectDamageArray, ref m_ActiveEffectDamageObjects, Obj);
	}
	
	#endregion

	#region text

	public GameObject GetTextObj ()
	{
		GameObject obj = GetObj (ref m_FreeEffectTextArray, ref m_ActiveEffectTextObjects, GameResources.m_TextEffectObj, Scene.m_Scene.transform);
		obj.name = "effect_text";
		return obj;
	}
	
	public void PutTextObj (GameObject Obj)
	{
		PutObj (ref m_FreeEffectTextArray, ref m_ActiveEffectTextObjects, Obj);
	}

	#endregion

	/// <summary>
	/// There is no active tracking here, so these objects are never drawn by OnGUI. A new instance
	/// is left unparented until Put3DObj moves it under Scene.m_Scene.
	/// </summary>
	public GameObject Get3DObj(ref ArrayList FreeList, Object InstObj)
	{
		GameObject obj = null;
		
		if (FreeList.Count > 0) {
			obj = (GameObject)FreeList [0];
			FreeList.RemoveAt (0);
			obj.SetActive(true);
		} else {
			obj = Instantiate (InstObj) as GameObject;
		}
		
		return obj;
	}
	
	/// <summary>
	/// Reparents before deactivating, so every stored object sits under Scene.m_Scene whatever it
	/// was attached to while in use.
	/// </summary>
	public void Put3DObj(ref ArrayList FreeList, GameObject Obj)
	{
		if (Obj != null) {
			Obj.transform.parent = Scene.m_Scene.transform;
			Obj.SetActive(false);
			FreeList.Add(Obj);
		}
	}

	#region particle

	public ArrayList m_FreeSelectParticleArray = new ArrayList ();
	public ArrayList m_FreeClearParticleArray = new ArrayList ();
	public ArrayList m_FreeBonusClearParticleArray = new ArrayList ();
	public ArrayList m_FreeItemClearParticleArray = new ArrayList ();
	public ArrayList m_FreeDustParticleArray = new ArrayList ();
	
	/// <summary>
	/// Each particle getter renames the object and calls Particle.Init on every fetch, so reused
	/// instances are reinitialised as well as new ones.
	/// </summary>
	public GameObject GetSelectParticleObj()
	{
		GameObject obj = Get3DObj (ref m_FreeSelectParticleArray, GameResources.m_SelectParticleObj);
		obj.name = "p_select";
		obj.GetComponent<Particle> ().Init ();
		return obj;
	}
	
	public void PutSelectParticleObj(GameObject Obj)
	{
		Put3DObj (ref m_FreeSelectParticleArray, Obj);
	}
	
	public GameObject GetClearParticleObj ()
	{
		GameObject obj = Get3DObj (ref m_FreeClearParticleArray, GameResources.m_ClearParticleObj);
		obj.name = "p_clear";
		obj.GetComponent<Particle> ().Init ();
		return obj;
	}
	
	public void PutClearParticleObj (GameObject Obj)
	{
		Put3DObj (ref m_FreeClearParticleArray, Obj);
	}
	
	public GameObject GetBonusClearParticleObj ()
	{
		GameObject obj = Get3DObj (ref m_FreeBonusClearParticleArray, GameResources.m_BonusClearParticleObj);
		obj.name = "p_bonus";
		obj.GetComponent<Particle> ().Init ();
		return obj;
	}
	
	public void PutBonusClearParticleObj (GameObject Obj)
	{
		Put3DObj (ref m_FreeBonusClearParticleArray, Obj);
	}
	
	public GameObject GetDustParticleObj ()
	{
		GameObject obj = Get3DObj (ref m_FreeDustParticleArray, GameResources.m_DustParticleObj);
		obj.name = "p_dust";
		obj.GetComponent<Particle> ().Init ();
		return obj;
	}
	
	public void PutDustParticleObj (GameObject Obj)
	{
		Put3DObj (ref m_FreeDustParticleArray, Obj);
	}
	
	public GameObject GetItemClearParticleObj ()
	{
		GameObject obj = Get3DObj (ref m_FreeItemClearParticleArray, GameResources.m_ItemClearParticleObj);
		obj.name = "p_item";
		obj.GetComponent<Particle> ().Init ();
		return obj;
	}
	
	public void PutItemClearParticleObj (GameObject Obj)
	{
		Put3DObj (ref m_FreeItemClearParticleArray, Obj);
	}

	#endregion

	#region select block ani
	
	/// <summary>
	/// Keyed by hash code, so returning the same object twice stores it only once.
	/// </summary>
	public Dictionary<int, GameObject> m_FreeSelectBlockAniObjects = new Dictionary<int, GameObject>();
	
	public GameObject GetSelectBlockAniObj()
	{
		GameObject obj = null;
		
		// Takes the first non-null entry. The break right after Remove is required, because
		// enumerating a dictionary after changing it throws. Null entries are skipped and left in
		// place.
		foreach( KeyValuePair<int,GameObject> pair in m_FreeSelectBlockAniObjects)
		{
			if( pair.Value != null) {
				obj = pair.Value;
				obj.SetActive(true);
				m_FreeSelectBlockAniObjects.Remove(pair.Key);
				break;
			}
		}
		
		if (obj == null) {
			obj = Instantiate (GameResources.m_SelectEffectAniObj) as GameObject;
		}
		
		obj.name = "ani_select";
		
		return obj;
	}
	
	public void PutSelectBlockAniObj(GameObject Obj)
	{
		if (Obj != null) {
			if( !m_FreeSelectBlockAniObjects.ContainsKey( Obj.GetHashCode()))
			{
				m_FreeSelectBlockAniObjects.Add(Obj.GetHashCode(), Obj);
			}
			
			Obj.SetActive(false);
			Obj.transform.parent = Scene.m_Scene.transform;
		}
	}

	#endregion

	
	#region on gui


	/// <summary>
	/// Draws the active item, weapon, combo, damage and text objects in that order. Sleep effects
	/// and the SetActive pools are not drawn here.
	/// </summary>
	void OnGUI()
	{
		foreach( KeyValuePair<int, GameObject> pair in m_ActiveItemObjects)
		{
			pair.Value.GetComponent<NComponent>().OnDrawGUI();
		}
		
		foreach( KeyValuePair<int, GameObject> pair in m_ActiveWeaponObjects)
		{
			pair.Value.GetComponent<NComponent>().OnDrawGUI();
		}
		
		foreach( KeyValuePair<int, GameObject> pair in m_ActiveEffectComboObjects)
		{
			pair.Value.GetComponent<NComponent>().OnDrawGUI();
		}

		foreach( KeyValuePair<int, GameObject> pair in m_ActiveEffectDamageObjects)
		{
			pair.Value.GetComponent<NComponent>().OnDrawGUI();
		}
		
		foreach( KeyValuePair<int, GameObject> pair in m_ActiveEffectTextObjects)
		{
			pair.Value.GetComponent<NComponent>().OnDrawGUI();
		}
	}
	#endregion
}
