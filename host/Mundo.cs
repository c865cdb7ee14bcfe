using UnityEngine;

namespace Host
{
    // The level builders' part for enemies, boss, traps and world objects.
    public static partial class Escenas
    {
        static void Mundo1() {  }
        static void Mundo2() {  }
        static void MundoTutorial() {  }
    }
}
