// Stand-in for the Unity engine (UnityEngine), which cannot run here: objects, components and
// behaviours with the members the games call. Not Unity's code; the frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		// Unity's rule: a destroyed object equals null.
		public static bool operator ==(Object a, Object b) =>
			a is null ? b is null || b.destroyed : b is null ? a.destroyed : ReferenceEquals(a, b);

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => base.Equals(other);

		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj) => Engine.toDestroy.Add(obj);

		// Copies the whole tree of the original, pointing the copies' references inside the tree at their copies.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, copies);
			copy.name = source.name + "(Clone)";
			foreach (Component component in copies.Values.OfType<Component>())
			{
				for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(component);
						if (value is Object reference && copies.TryGetValue(reference, out Object mapped))
						{
							field.SetValue(component, mapped);
						}
						else if (value is Object[] references)
						{
							var array = (Object[])references.Clone();
							for (int i = 0; i < array.Length; i++)
							{
								if (array[i] is not null && copies.TryGetValue(array[i], out mapped)) array[i] = mapped;
							}
							field.SetValue(component, array);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Awaken();
			return (T)copies[original];
		}

		private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(source.name);
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.activeSelf = source.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			foreach (Component component in source.components.Skip(1))
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
				copy.components.Add(clone);
				copies[component] = clone;
			}
			foreach (Transform child in source.transform.children)
			{
				Copy(child.gameObject, copy.transform, copies);
			}
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; }

		public GameObject gameObject => this;

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Unlike Unity, switching the object on or off calls no OnEnable or OnDisable here; it
		/// stores the flag and runs Awake on behaviours not yet awoken.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			Awaken();
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			Awaken();
			return component;
		}

		// Unity's Awake: once, when a behaviour's object is first active.
		internal void Awaken()
		{
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				if (behaviour.awoken) continue;
				behaviour.awoken = true;
				Engine.Send(behaviour, "Awake");
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Awaken();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain flag in this stub: setting it sends no OnEnable or OnDisable, which Unity does.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(coroutine);
			coroutine.Resume();
			return coroutine;
		}

		public void StopCoroutine(Coroutine coroutine) => coroutine.done = true;

		public void StopAllCoroutines() => Engine.coroutines.FindAll(c => c.owner == this).ForEach(c => c.done = true);

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeatRate = repeatRate });

		public void CancelInvoke() => Engine.invokes.FindAll(i => i.owner == this).ForEach(i => i.done = true);
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		// Plain: a child's position is its parent's plus its own; rotations and scales do not compose.
		public Vector3 position
		{
			get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform is null ? value : value - parentTransform.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 keep = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = keep;
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void Rotate(Vector3 eulers) => rotation = Quaternion.Euler(rotation.eulerAngles + eulers);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wakeAt;
		internal bool done;

		internal void Resume()
		{
			// Any yielded value other than WaitForSeconds counts as a zero wait here, so yielding
			// another coroutine does not wait for it to finish as it would in Unity.
			if (!routine.MoveNext()) done = true;
			else wakeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
