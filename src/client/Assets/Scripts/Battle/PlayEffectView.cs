/*
 * Spawns effect prefabs by id, using EnemyEffectSheet.EffectSheet to map each id to a Resources
 * path. An unknown id spawns nothing, and the overloads that return a GameObject return null in
 * that case. Each overload loads the prefab, instantiates it, then places and orients the copy in
 * its own way. The overloads that take detime pass the instance to TimerUtil.In, which later hands
 * it to Destroy.
 */
using UnityEngine;

internal class PlayEffectView
{
	public PlayEffectView()
	{
	}

	public static void Play(string id, float detime, Transform trans, Quaternion rot)
	{
		string path;
		// An id missing from the sheet is skipped without any error.
		if (EnemyEffectSheet.EffectSheet.TryGetValue(id, out path))
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<UnityEngine.Object>(Resources.Load<UnityEngine.Object>(path)) as GameObject;
			gameObject.transform.position = trans.position;
			gameObject.transform.rotation = rot;
			gameObject.transform.forward = trans.forward;
			// TimerUtil.In receives the instance as the callback argument, so Destroy removes it
			// after detime.
			TimerUtil.In(detime, new TimerUtil.ArgCallback(PlayEffectView.Destroy), gameObject);
		}
	}

	public static GameObject Play(string id, float detime, Vector3 pos, Quaternion rot, Transform parent)
	{
		string path;
		if (EnemyEffectSheet.EffectSheet.TryGetValue(id, out path))
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<UnityEngine.Object>(Resources.Load<UnityEngine.Object>(path)) as GameObject;
			// The local position and rotation are set after parenting, so pos and rot are taken
			// relative to parent.
			gameObject.transform.SetParent(parent);
			gameObject.transform.localPosition = pos;
			gameObject.transform.localRotation = rot;
			TimerUtil.In(detime, new TimerUtil.ArgCallback(PlayEffectView.Destroy), gameObject);
			return gameObject;
		}
		return null;
	}

	/// <summary>
	/// This overload schedules no timer, so the caller must destroy the returned object.
	/// </summary>
	public static GameObject Play(string id, Vector3 pos, Quaternion rot, Transform parent)
	{
		string path;
		if (EnemyEffectSheet.EffectSheet.TryGetValue(id, out path))
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<UnityEngine.Object>(Resources.Load<UnityEngine.Object>(path)) as GameObject;
			gameObject.transform.SetParent(parent);
			gameObject.transform.localPosition = pos;
			gameObject.transform.localRotation = rot;
			return gameObject;
		}
		return null;
	}

	public static void Play(string id, float detime, Vector3 position, Transform t)
	{
		string path;
		if (EnemyEffectSheet.EffectSheet.TryGetValue(id, out path))
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<UnityEngine.Object>(Resources.Load<UnityEngine.Object>(path)) as GameObject;
			gameObject.transform.position = position;
			// LookAt turns the effect's forward axis toward the target transform's position.
			gameObject.transform.LookAt(t);
			TimerUtil.In(detime, new TimerUtil.ArgCallback(PlayEffectView.Destroy), gameObject);
		}
	}

	public static void Play(string id, float detime, Vector3 position, Vector3 t)
	{
		string path;
		if (EnemyEffectSheet.EffectSheet.TryGetValue(id, out path))
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<UnityEngine.Object>(Resources.Load<UnityEngine.Object>(path)) as GameObject;
			gameObject.transform.position = position;
			gameObject.transform.LookAt(t);
			TimerUtil.In(detime, new TimerUtil.ArgCallback(PlayEffectView.Destroy), gameObject);
		}
	}

	public static void PlayDirectly(string id, float detime, Vector3 pos, Vector3 t)
	{
		string path;
		if (EnemyEffectSheet.EffectSheet.TryGetValue(id, out path))
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<UnityEngine.Object>(Resources.Load<UnityEngine.Object>(path)) as GameObject;
			// The target is moved to pos's height so the effect faces level. For example, pos
			// (0,1,0) and t (3,5,4) give the direction (3,0,4).
			Vector3 y = t;
			y.y = pos.y;
			Vector3 forward = y - pos;
			gameObject.transform.forward = forward;
			gameObject.transform.position = pos;
			TimerUtil.In(detime, new TimerUtil.ArgCallback(PlayEffectView.Destroy), gameObject);
		}
	}

	/// <summary>
	/// The cast back to GameObject assumes the timer passes the object that was scheduled.
	/// </summary>
	private static void Destroy(object obj)
	{
		UnityEngine.Object.Destroy((GameObject)obj);
	}
}
