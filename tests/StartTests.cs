using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void Scene0BootsIntoTheIntroAndEscapeReachesTheMenu()
        {
            Juego.Iniciar();
            Juego.Frames(5);
            Assert.Equal("VideoInicialState", Juego.Estado());
            Assert.NotNull(GameObject.Find("GameManager"));
            Juego.Frames(110);
            Juego.Tecla("Escape");
            Assert.Equal("BeginState", Juego.Estado());
            Assert.StartsWith("Menu", Juego.Musica());
            Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
        }
    }
}
