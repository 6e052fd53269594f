/*
 * Drives the scripts through Program.Montar and Motor.Fotograma, holding key names per frame, and
 * checks positions through Vector3's two-decimal text. Montar clears the scene and input but keeps
 * the scripts' static fields, and all tests share Motor's static scene. For these reasons parallel
 * runs are disabled, and one test resets TableroS's instance by reflection.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Pruebas
{
	static GameObject Objeto(string nombre) => Motor.objetos.First(o => o.name == nombre);

	static void Fotogramas(int n, params string[] teclas)
	{
		for (int i = 0; i < n; i++)
		{
			Motor.Fotograma(teclas);
		}
	}

	[Fact]
	public void LaBolaRuedaYRecogeSoloElPunto()
	{
		Program.Montar("bola");
		// The obstacle lies between the ball and the point and is added by hand. Only the point,
		// tagged "Punto", is expected to be switched off.
		var obstaculo = new GameObject("obstaculo");
		obstaculo.transform.position = new Vector3(1.5f, 0, 0);
		obstaculo.AddComponent<Collider>();
		Motor.objetos.Add(obstaculo);
		// 40 frames at 0.02 s each hold the key for 0.8 s.
		Fotogramas(40, "right");
		Assert.True(Objeto("bola").transform.position.x > 3);
		Assert.True(obstaculo.activeSelf);
		Assert.False(Objeto("punto").activeSelf);
	}

	[Fact]
	public void LaBolaSaltaUnaVezHastaQueAterriza()
	{
		Program.Montar("bola");
		var rb = Objeto("bola").GetComponent<Rigidbody>();
		int saltos = 0;
		for (int i = 0; i < 60; i++)
		{
			Motor.Fotograma("LeftControl");
			// Counts frames whose upward speed exceeds 4.9; over 60 frames (1.2 s) of holding the
			// key, exactly two are expected.
			saltos += rb.velocity.y > 4.9f ? 1 : 0;
		}
		Assert.Equal(2, saltos);
	}

	[Fact]
	public void LaCamaraGuardaSuDistancia()
	{
		Program.Montar("bola");
		Fotogramas(20, "right", "up", "LeftControl");
		var distancia = Objeto("camara").transform.position - Objeto("bola").transform.position;
		Assert.Equal("(0.00, 10.00, -10.00)", distancia.ToString());
	}

	[Fact]
	public void ElPuntoGiraCadaSegundo()
	{
		Program.Montar("bola");
		Fotogramas(50);
		Assert.Equal("(10.00, 45.00, 35.00)", Objeto("punto").transform.rotation.eulerAngles.ToString());
	}

	[Fact]
	public void ElBotonCambiaDeMaterialYAbreElTablero()
	{
		Program.Montar("menu");
		Motor.Fotograma();
		var boton = Objeto("boton");
		var mats = boton.GetComponent<Inicio>().mats;
		Motor.Enviar(boton, "OnMouseEnter");
		Assert.Same(mats[1], boton.GetComponent<Renderer>().material);
		Motor.Enviar(boton, "OnMouseExit");
		Assert.Same(mats[0], boton.GetComponent<Renderer>().material);
		Motor.Enviar(boton, "OnMouseDown");
		Assert.Equal("escena1", Motor.escenaPedida);
	}

	[Fact]
	public void ElTableroMueveAlJugadorDentroDeLaRejilla()
	{
		Program.Montar("escena1");
		Motor.Fotograma();
		var jugador = Objeto("player").transform;
		Assert.Equal("(4.09, -1.00, 4.76)", jugador.position.ToString());
		Assert.False(Objeto("humo").GetComponent<ParticleSystem>().isPlaying);
		Motor.Fotograma("up");
		Assert.Equal("(4.09, -1.00, 4.76)", jugador.position.ToString());
		Motor.Fotograma("left");
		Assert.Equal("(2.59, -1.00, 4.76)", jugador.position.ToString());
		Assert.True(TableroS.getMovimiento() && TableroS.cogerEjeDesp() && TableroS.cogerDireccionH());
		Motor.Fotograma();
		Assert.False(TableroS.getMovimiento());
		// Only two of the three further steps move the player: 2.59 − 2 × 1.5 = −0.41.
		for (int i = 0; i < 3; i++)
		{
			Motor.Fotograma("left");
			Motor.Fotograma();
		}
		Assert.Equal("(-0.41, -1.00, 4.76)", jugador.position.ToString());
		Motor.Fotograma("escape");
		Assert.True(Motor.salir);
	}

	[Fact]
	public void ElTableroSeCompletaConQuinceAciertosYRecargaDeCero()
	{
		// Clears the static instance left by earlier tests, since Montar keeps statics.
		typeof(TableroS).GetField("instancia", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		Program.Montar("escena1");
		TableroS.actualizarEstadoTerminacion(15);
		Assert.Equal("(1.50, 0.31, 3.39)", Objeto("totem").transform.position.ToString());
		Program.Montar("escena1");
		Motor.Fotograma();
		// After a reload and a frame, 14 hits do not complete the board but a 15th does. After the
		// next reload a single hit requests nothing, so the count starts again from zero.
		TableroS.actualizarEstadoTerminacion(14);
		Assert.Null(Motor.escenaPedida);
		TableroS.actualizarEstadoTerminacion(1);
		Assert.True(Objeto("humo").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal("(1.50, 0.31, 3.39)", Objeto("totem").transform.position.ToString());
		Assert.Equal("escena1", Motor.escenaPedida);
		Program.Montar("escena1");
		Motor.Fotograma();
		TableroS.actualizarEstadoTerminacion(1);
		Assert.Null(Motor.escenaPedida);
	}

	[Fact]
	public void ElTableroPoneQuinceToconesEnCeldasLibres()
	{
		Program.Montar("escena1");
		Motor.Fotograma();
		var celdas = Motor.objetos.Where(o => o.name == "tocon").Select(o => o.transform.position.ToString());
		// These are cells c = 0 to 14 of a 4 × 4 grid spaced 1.5 apart at y = -1. For example, c =
		// 5 gives (1.50, -1.00, 1.50), and cell 15 at (4.50, -1.00, 4.50) is left out.
		var libres = Enumerable.Range(0, 15).Select(c => new Vector3(c % 4 * 1.5f, -1, c / 4 * 1.5f).ToString());
		Assert.Equal(libres.OrderBy(c => c), celdas.OrderBy(c => c));
	}
}
