// Builds each game's scene in code, as its Unity scene and inspector would: one method per game, in the
// files beside this one. Sprites are blank; clickable objects have a collider; prefabs sit under an inactive holder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	private static Transform prefabs;

	// The games by name, each building its scene in an empty one.
	public static readonly Dictionary<string, Func<MainGameScript>> Games = typeof(Scenes)
		.GetMethods(BindingFlags.Public | BindingFlags.Static)
		.Where(m => typeof(MainGameScript).IsAssignableFrom(m.ReturnType))
		.OrderBy(m => m.Name)
		.ToDictionary(m => m.Name, m => (Func<MainGameScript>)(() => (MainGameScript)m.Invoke(null, null)));

	private static T Game<T>() where T : MainGameScript, new() => new GameObject(typeof(T).Name).AddComponent<T>();

	// A blank picture.
	private static GameObject Picture(string name, float x = 0, float y = 0, Transform parent = null)
	{
		var picture = new GameObject(name);
		picture.AddComponent<SpriteRenderer>();
		picture.transform.parent = parent;
		picture.transform.localPosition = new Vector3(x, y, 0);
		return picture;
	}

	private static GameObject Button(string name, float x = 0, float y = 0, Transform parent = null) =>
		Clickable(Picture(name, x, y, parent));

	private static T Clickable<T>(T target) where T : UnityEngine.Object
	{
		((target as Component)?.gameObject ?? target as GameObject).AddComponent<CircleCollider2D>();
		return target;
	}

	private static Transform Point(string name, float x, float y)
	{
		var point = new GameObject(name);
		point.transform.position = new Vector3(x, y, 0);
		return point.transform;
	}

	// A sequence of blank pictures, showing its first.
	private static ObjectSequence Sequence(string name, float x, float y, IEnumerable<string> children, Transform parent = null)
	{
		var sequence = new GameObject(name);
		sequence.transform.parent = parent;
		sequence.transform.localPosition = new Vector3(x, y, 0);
		foreach (string child in children)
		{
			Picture(child, 0, 0, sequence.transform);
		}
		ObjectSequence result = sequence.AddComponent<ObjectSequence>();
		result.setCurrentChildIndex(0);
		return result;
	}

	private static AudioClip Clip(string name, float length = 1) => new AudioClip(name, length);

	private static AudioClip[] Clips(params string[] names) => names.Select(n => Clip(n)).ToArray();

	// Kept out of the running scene under an inactive holder, as Unity keeps a prefab.
	private static T Prefab<T>(T prefab) where T : Component
	{
		if (prefabs == null)
		{
			prefabs = new GameObject("prefabs").transform;
			prefabs.gameObject.SetActive(false);
		}
		prefab.transform.parent = prefabs;
		return prefab;
	}

	private static ParticleSystemCleaner Effect(string name)
	{
		var effect = new GameObject(name);
		effect.AddComponent<ParticleSystem>();
		return Prefab(effect.AddComponent<ParticleSystemCleaner>());
	}

	private static LifeHUD Lives(int count = 3)
	{
		var hud = new GameObject("lives");
		hud.transform.position = new Vector3(-8, 4.5f, 0);
		for (int i = 0; i < count; i++)
		{
			Picture("life" + (i + 1), i, 0, hud.transform);
		}
		return hud.AddComponent<LifeHUD>();
	}
}
