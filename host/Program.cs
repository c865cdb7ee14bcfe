using System;

namespace Host
{
    /// <summary>The start: Scene0 with StateManager on GameManager, then one typed line at a time.</summary>
    public static class Program
    {
        public static void Main()
        {
            Juego.Iniciar();
            // The loading splash stays 2 s; the first prompt comes once the intro plays.
            Juego.Frames(Juego.FramesArranque);
            Console.WriteLine(Juego.Informe());
            string linea;
            while ((linea = Console.ReadLine()) != null)
            {
                string respuesta;
                bool seguir = Juego.Ejecutar(linea, out respuesta);
                Console.WriteLine(respuesta);
                if (!seguir) break;
            }
        }
    }
}
