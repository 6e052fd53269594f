// A plain stand-in for Unity, not the engine: only the members src/ calls, and Motor, which plays the
// engine's part for the example and the tests (the scene's objects, a frame, a plain physics step).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public enum KeyCode { LeftControl }

	public enum ForceMode { Force, VelocityChange }

	public class Object
	{
		public string name;

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var modelo = (GameObject)(Object)original;
			// The copy keeps the original's name, where Unity appends "(Clone)".
			var copia = new GameObject(modelo.name) { tag = modelo.tag, activeSelf = modelo.activeSelf };
			copia.transform.position = position;
			copia.transform.rotation = rotation;
			copia.componentes.AddRange(modelo.componentes.Select(c => c.Copiar(copia)));
			Motor.objetos.Add(copia);
			return (T)(Object)copia;
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			// Inactive objects are searched too, while Unity's FindObjectOfType skips them.
			return Motor.objetos.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform = new Transform();
		internal List<Component> componentes = new();

		public GameObject(string name) { this.name = name; }
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			componentes.Add(c);
			return c;
		}
		public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();
		public bool CompareTag(string tag) => this.tag == tag;
		public void SetActive(bool value) => activeSelf = value;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Copiar(GameObject destino)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = destino;
			return c;
		}
	}

	public class MonoBehaviour : Component { }

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
		public void Rotate(Vector3 eulers) => rotation.eulerAngles = rotation.eulerAngles + eulers;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
			velocity = velocity + (mode == ForceMode.Force ? force * Time.deltaTime : force);
	}

	public class Collider : Component { }

	public class Renderer : Component
	{
		public Material material;
	}

	public class Material : Object { }

	public class Texture2D : Object { }

	public class ParticleSystem : Component
	{
		// Plays from the start, as Unity's "play on awake" does.
		public bool isPlaying { get; private set; } = true;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public static class Time
	{
		/// <summary>
		/// This is fixed at 0.02 for every frame and step, where Unity's Time.deltaTime varies from
		/// frame to frame.
		/// </summary>
		public const float deltaTime = 0.02f;
	}

	public static class Input
	{
		internal static string[] pulsadas = { }, anteriores = { };
		public static bool GetKey(KeyCode key) => pulsadas.Contains(key.ToString());
		public static bool GetKeyDown(string name) => pulsadas.Contains(name) && !anteriores.Contains(name);
		/// <summary>
		/// This jumps straight to -1, 0 or 1, without the smoothing Unity applies to keyboard axes.
		/// </summary>
		public static float GetAxis(string axisName) => axisName == "Horizontal"
			? Valor("right") - Valor("left") : Valor("up") - Valor("down");
		static float Valor(string name) => pulsadas.Contains(name) ? 1 : 0;
	}

	public static class Application
	{
		public static void Quit() => Motor.salir = true;
		public static void LoadLevel(string name) => Motor.escenaPedida = name;
	}

	/// <summary>
	/// The engine's part: the scene's objects, a requested scene and a quit, and one frame at a time.
	/// </summary>
	public static class Motor
	{
		public static List<GameObject> objetos = new();
		public static string escenaPedida;
		public static bool salir;
		static HashSet<MonoBehaviour> iniciados = new();

		public static void Vaciar()
		{
			objetos.Clear();
			iniciados.Clear();
			escenaPedida = null;
			salir = false;
			Input.pulsadas = Input.anteriores = new string[0];
		}

		/// <summary>Plays one frame holding the named keys.</summary>
		public static void Fotograma(params string[] teclas)
		{
			Input.anteriores = Input.pulsadas;
			Input.pulsadas = teclas;
			foreach (var b in Activos().SelectMany(o => o.componentes.OfType<MonoBehaviour>()).ToList())
			{
				if (iniciados.Add(b))
				{
					Llamar(b, "Start", null);
				}
			}
			// FixedUpdate and the physics step run exactly once per frame, before Update, where
			// Unity may run them zero or several times in a frame.
			Difundir("FixedUpdate");
			foreach (var rb in Activos().SelectMany(o => o.componentes.OfType<Rigidbody>()).ToList())
			{
				Fisica(rb);
			}
			Difundir("Update");
			Difundir("LateUpdate");
		}

		/// <summary>Calls the message by name on each behaviour of the object, private ones included.</summary>
		public static void Enviar(GameObject o, string mensaje, object arg = null)
		{
			foreach (var b in o.componentes.OfType<MonoBehaviour>().ToList())
			{
				Llamar(b, mensaje, arg);
			}
		}

		static void Llamar(MonoBehaviour b, string mensaje, object arg)
		{
			var m = b.GetType().GetMethod(mensaje, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		static List<GameObject> Activos() => objetos.Where(o => o.activeSelf).ToList();

		static void Difundir(string mensaje)
		{
			foreach (var o in Activos())
			{
				Enviar(o, mensaje);
			}
		}

		// Gravity, a floor at y = 0, and a trigger on coming within 1 unit of an active object with a Collider.
		static void Fisica(Rigidbody rb)
		{
			var t = rb.transform;
			var antes = t.position;
			rb.velocity.y -= 9.81f * Time.deltaTime;
			t.position = t.position + rb.velocity * Time.deltaTime;
			if (t.position.y <= 0)
			{
				t.position.y = 0;
				rb.velocity.y = Math.Max(rb.velocity.y, 0);
				Enviar(rb.gameObject, "OnCollisionStay");
			}
			foreach (var o in Activos())
			{
				var c = o.GetComponent<Collider>();
				if (o != rb.gameObject && c != null && Distancia(o, t.position) < 1 && Distancia(o, antes) >= 1)
				{
					Enviar(rb.gameObject, "OnTriggerEnter", c);
				}
			}
		}

		static float Distancia(GameObject o, Vector3 p)
		{
			var d = o.transform.position - p;
			return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Motor.escenaPedida = sceneName;
	}
}
