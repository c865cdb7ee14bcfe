using Assets.Code.Camaras;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CameraTests
    {
        static DefaultCam1 Camara(int i) { return Partida.Datos.controlDeCamaras.gameCameras[i].GetComponent<DefaultCam1>(); }

        /// <summary>True when the main camera is camera i, looking at its character's centre from the camera's distance.</summary>
        static void Sigue(int i, GameObject personaje)
        {
            DefaultCam1 cam = Camara(i);
            Assert.Same(cam.GetComponent<Camera>(), Camera.main);
            Vector3 centro = personaje.transform.position + cam.targetCenterOffset;
            Assert.Equal(cam.distance, Vector3.Distance(cam.transform.position, centro), 2);
            Assert.True(Vector3.Angle(cam.transform.forward, centro - cam.transform.position) < 1f);
        }

        [Fact]
        public void Level1StartsOnCamera1AndKeysSwitchCamerasThatFollow()
        {
            Partida.Nivel1();
            Assert.Equal("PlayStateScene1_1", Juego.Estado());
            Sigue(1, Partida.Datos.player1);

            Juego.Tecla("2");
            Sigue(2, Partida.Datos.player2);
            Partida.Datos.player2.transform.position += new Vector3(4f, 0f, 3f);
            Juego.Frames(1);
            Sigue(2, Partida.Datos.player2);

            Juego.Tecla("3");
            Sigue(3, Partida.Datos.player3);
            Assert.False(Camara(1).gameObject.activeSelf || Camara(2).gameObject.activeSelf);
        }

        [Fact]
        public void TheWheelZoomsWithinTheLevelsLimits()
        {
            Partida.Nivel1();
            DefaultCam1 cam = Camara(1);
            Juego.Ejecutar("wheel -5", out _);
            Assert.Equal(8f, cam.getDistancia());
            Juego.Ejecutar("wheel 0.2", out _);
            Assert.Equal(6f, cam.getDistancia());
            Juego.Ejecutar("wheel 5", out _);
            Assert.Equal(1.5f, cam.getDistancia());
            Juego.Frames(200);
            Assert.Equal(1.5f, cam.distance, 2);
            Sigue(1, Partida.Datos.player1);
        }

        [Fact]
        public void SceneryBetweenCharacterAndCameraPullsItInUntilItClears()
        {
            Partida.Nivel1();
            DefaultCam1 cam = Camara(1);
            Vector3 muro = GameObject.Find("Decorado Muro").transform.position;

            // Sasha walks south up to the wall, behind it as her camera looks: it pulls in.
            Andar(muro + new Vector3(0f, 0f, 3.5f), 200);
            Assert.False(cam.getZoomAutomatico());
            Andar(muro + new Vector3(0f, 0f, 1.5f), 100);
            Assert.True(cam.getZoomAutomatico());
            Assert.Equal(6f, cam.getDistanciaAnterior());
            Assert.True(cam.distance < 3.5f);

            // Out from behind it, the camera goes back to where it was.
            Andar(muro + new Vector3(0f, 0f, 3.5f), 400);
            Assert.False(cam.getZoomAutomatico());
            Assert.Equal(6f, cam.distance, 1);
        }

        /// <summary>A click on the ground there, and frames for the selected character to walk.</summary>
        static void Andar(Vector3 punto, int frames)
        {
            Juego.Apuntar(punto);
            Juego.Click(0);
            Juego.Frames(frames);
        }
    }
}
