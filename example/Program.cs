// The start: lays out a scene as the Unity editor would and plays one frame per line of standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Any name other than "bola" or "escena1", including the default "menu", lays out the
		// button scene.
		Montar(args.Length > 0 ? args[0] : "menu");
		// Holds the last printed description of each object, so only changed lines print. Objects
		// of a freshly laid scene are new keys, so each of them prints once.
		var vistos = new Dictionary<GameObject, string>();
		string linea;
		while (!Motor.salir && (linea = Console.ReadLine()) != null)
		{
			var palabras = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Every word of the line is held as a key for this frame, command words included. The
			// frame runs before any mouse message or hit report below.
			Motor.Fotograma(palabras);
			var boton = Motor.objetos.FirstOrDefault(o => o.name == "boton");
			switch (palabras.FirstOrDefault())
			{
				case "hover": Motor.Enviar(boton, "OnMouseEnter"); break;
				case "leave": Motor.Enviar(boton, "OnMouseExit"); break;
				case "click": Motor.Enviar(boton, "OnMouseDown"); break;
				case "acierto": TableroS.actualizarEstadoTerminacion(int.Parse(palabras[1])); break;
			}
			foreach (var o in Motor.objetos)
			{
				var texto = Describir(o);
				if (!vistos.TryGetValue(o, out var antes) || antes != texto)
				{
					Console.WriteLine(texto);
				}
				vistos[o] = texto;
			}
			// A quit takes precedence over a scene request, and the new scene laid out here is
			// first printed after the next line's frame.
			if (Motor.salir)
			{
				Console.WriteLine("salir");
			}
			else if (Motor.escenaPedida != null)
			{
				Console.WriteLine("escena " + Motor.escenaPedida);
				Montar(Motor.escenaPedida);
			}
		}
	}

	static string Describir(GameObject o)
	{
		var texto = $"{o.name} {o.transform.position} giro {o.transform.rotation.eulerAngles}";
		texto += o.activeSelf ? "" : " inactivo";
		// Material and smoke state are added only when the object has those components. Text is
		// compared rather than values, so changes hidden by the two decimals of Vector3's text do
		// not print.
		texto += o.GetComponent<Renderer>() is Renderer r ? " material " + r.material.name : "";
		texto += o.GetComponent<ParticleSystem>() is ParticleSystem p ? " humo " + p.isPlaying : "";
		return o.GetComponent<TableroS>() == null ? texto : texto + $" movimiento {TableroS.getMovimiento()}"
			+ $" horizontal {TableroS.cogerEjeDesp()} izquierda {TableroS.cogerDireccionH()} arriba {TableroS.cogerDireccionV()}";
	}

	/// <summary>Lays out a scene afresh; statics stay, as in Unity.</summary>
	public static void Montar(string escena)
	{
		Motor.Vaciar();
		if (escena == "bola")
		{
			var bola = Nuevo("bola", new Vector3(0, 0, 0));
			bola.AddComponent<Rigidbody>();
			bola.AddComponent<Controlador>().fSpeed = 10;
			Nuevo("camara", new Vector3(0, 10, -10)).AddComponent<ControlCamara>().p1 = bola;
			var punto = Nuevo("punto", new Vector3(3, 0, 0));
			punto.tag = "Punto";
			punto.AddComponent<Collider>();
			punto.AddComponent<Rotacion>();
		}
		else if (escena == "escena1")
		{
			var tablero = Nuevo("tablero", new Vector3(0, 0, 0)).AddComponent<TableroS>();
			// These two are made without Nuevo, so they stay out of Motor.objetos: they get no
			// frames or messages and are never printed.
			tablero.player = new GameObject("player");
			tablero.tocon = new GameObject("tocon");
			tablero.humo = Nuevo("humo", new Vector3(1.5f, 0, 3.39f));
			tablero.humo.AddComponent<ParticleSystem>();
			tablero.totem = Nuevo("totem", new Vector3(1.5f, -5, 3.39f));
		}
		else
		{
			var boton = Nuevo("boton", new Vector3(0, 0, 0));
			var mats = new[] { new Material { name = "normal" }, new Material { name = "hover" } };
			boton.AddComponent<Renderer>().material = mats[0];
			boton.AddComponent<Collider>();
			boton.AddComponent<Inicio>().mats = mats;
		}
	}

	/// <summary>
	/// Registering the object in Motor.objetos is what makes it receive frames and appear in the
	/// printed output.
	/// </summary>
	static GameObject Nuevo(string nombre, Vector3 posicion)
	{
		var o = new GameObject(nombre);
		o.transform.position = posicion;
		Motor.objetos.Add(o);
		return o;
	}
}
