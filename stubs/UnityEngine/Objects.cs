// Stand-in for the Unity engine (no registry serves it): game objects, components, the
// transform hierarchy and the assets the scripts use. Only the members that the scripts, the
// example and the tests call, under Unity's names. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// As in Unity, "if (obj)" tests that the object exists.
		public static implicit operator bool(Object exists)
		{
			return !ReferenceEquals(exists, null);
		}
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Color color { get; set; } = Color.white;

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			textures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			return textures.TryGetValue(propertyName, out Texture texture) ? texture : null;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			return offsets.TryGetValue(propertyName, out Vector2 offset) ? offset : new Vector2(0f, 0f);
		}
	}

	public sealed class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
		}

		public Transform transform
		{
			get { return GetComponent<Transform>(); }
		}

		public bool activeSelf { get; private set; } = true;

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the method of that name, public or not, on every component that has one.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(component, null);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		// Unity 4's shorthands for the game object's active flag and its components.
		public bool active
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		public Renderer renderer
		{
			get { return gameObject.GetComponent<Renderer>(); }
		}

		public AudioSource audio
		{
			get { return gameObject.GetComponent<AudioSource>(); }
		}
	}

	public class MonoBehaviour : Component { }

	public class Renderer : Component
	{
		public Material material { get; set; }
	}

	public class AudioSource : Component
	{
		public bool mute { get; set; }
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position { get; set; }

		public Vector3 eulerAngles { get; set; }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			eulerAngles = new Vector3(Wrap(eulerAngles.x + xAngle), Wrap(eulerAngles.y + yAngle), Wrap(eulerAngles.z + zAngle));
		}

		static float Wrap(float angle)
		{
			angle %= 360f;
			return angle < 0f ? angle + 360f : angle;
		}

		/// <summary>
		/// The direct child with that name, or null.
		/// </summary>
		public Transform FindChild(string childName)
		{
			return children.Find(child => child.name == childName);
		}

		/// <summary>
		/// The children in sibling order.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
