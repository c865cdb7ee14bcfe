using UnityEngine;

namespace Host
{
    // The level builders' part for the levels flow (tutorial, level 1, level 2).
    public static partial class Escenas
    {
        static void Nivel1() { Suelo("Suelo", Vector3.zero, 400f); }
        static void Nivel2() { Suelo("Suelo", Vector3.zero, 400f); }
        static void NivelTutorial() { Suelo("Suelo", Vector3.zero, 400f); }
    }
}
